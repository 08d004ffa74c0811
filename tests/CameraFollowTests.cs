/*
 * Drives the race camera frame by frame with PlayerLoop, using the inspector values from
 * Scene.BuildRaceCamera, and checks its position, aim, field of view and shake. Every test calls
 * build first, which raises StartRace and runs one frame. The test then changes GameplayData or
 * raises an event, steps again and reads the camera.
 */
using UnityEngine;
using Xunit;

public class CameraFollowTests : SceneTest 
{
	private GameObject player;
	private Camera cam;

	private void build(GameEnvironment environment) 
	{
		// The config is built before the camera, so CoreConfig.Instance, set in its Awake, already
		// holds the chosen environment when the camera becomes active.
		keep(Scene.BuildConfig(environment).gameObject);
		player = inactive("Player");
		player.SetActive(true);
		GameplayData.Player = player;
		cam = Scene.BuildRaceCamera();
		keep(cam.gameObject);
		GameplayData.Playing = true;
		EventManager.RaiseStartRace(null, new StartRaceEventArgs());
		PlayerLoop.Step(1);
	}

	private int framesToDefaultFov() 
	{
		int frames = 0;

		// The 5000-frame cap ends the loop if the zoom never returns, and a capped count is still
		// compared.
		while(cam.fieldOfView != 60 && frames < 5000) 
		{
			PlayerLoop.Step(1);
			frames++;
		}
		return frames;
	}

	[Fact]
	public void FollowsThePlayerAndPullsBackUnderTurboOrCombo() 
	{
		build(GameEnvironment.Land);
		// With the player at the origin, distToPlayerIni 9 and heightToPlayerDefault 3 give (0, 3,
		// -9). The stub Camera starts with farClipPlane 1000, so the 200 here is a value set after
		// building.
		Assert.Equal(new Vector3(0, 3, -9), cam.transform.position);
		near(Quaternion.Euler(new Vector3(10, 0, 0)) * Vector3.forward, cam.transform.forward);
		Assert.Equal(60, cam.fieldOfView);
		Assert.Equal(200, cam.farClipPlane);

		player.transform.position = new Vector3(0, 0, 50);
		PlayerLoop.Step(400);
		// 50 minus distToPlayerDefault 6 gives z 44, at heightToPlayerDefault 3.
		near(new Vector3(0, 3, 44), cam.transform.position);

		GameplayData.ComboAmount = 1;
		PlayerLoop.Step(300);
		// A combo switches to the speed-up values: z 50 - 8 = 42, height 4, pitch 14 and fov 70.
		near(new Vector3(0, 4, 42), cam.transform.position);
		near(Quaternion.Euler(new Vector3(14, 0, 0)) * Vector3.forward, cam.transform.forward);
		Assert.Equal(70, cam.fieldOfView);

		GameplayData.ComboAmount = 0;
		EventManager.RaisePlayerHit(null, new PlayerHitEventArgs { FrontHit = true });
		PlayerLoop.Step(5);
		// The hit shake shows as a sideways move off x = 0.
		Assert.NotEqual(0, cam.transform.position.x);
		PlayerLoop.Step(1000);
		near(new Vector3(0, 3, 44), cam.transform.position);
		Assert.Equal(60, cam.fieldOfView);

		GameplayData.IsTurboEnabled = true;
		EventManager.RaiseEnableTurbo(null, System.EventArgs.Empty);
		PlayerLoop.Step(5);
		Assert.NotEqual(0, cam.transform.position.x);
	}

	/// <summary>
	/// The two cases are paused while playing, and not playing without pause. Either one must leave
	/// the camera where the first frame put it.
	/// </summary>
	[Theory]
	[InlineData(true, true)]
	[InlineData(false, false)]
	public void NothingMovesWhilePausedOrNotPlaying(bool playing, bool pause) 
	{
		build(GameEnvironment.Land);
		GameplayData.Playing = playing;
		GameplayData.Pause = pause;
		GameplayData.ComboAmount = 1;
		player.transform.position = new Vector3(0, 0, 50);
		PlayerLoop.Step(100);
		Assert.Equal(new Vector3(0, 3, -9), cam.transform.position);
		Assert.Equal(60, cam.fieldOfView);
	}

	[Fact]
	public void AFrontHitMakesTheZoomReturnFaster() 
	{
		build(GameEnvironment.Land);
		GameplayData.ComboAmount = 1;
		PlayerLoop.Step(300);
		GameplayData.ComboAmount = 0;
		int withoutHit = framesToDefaultFov();

		GameplayData.ComboAmount = 1;
		PlayerLoop.Step(300);
		GameplayData.ComboAmount = 0;
		EventManager.RaisePlayerHit(null, new PlayerHitEventArgs { FrontHit = true });
		int afterHit = framesToDefaultFov();
		Assert.True(afterHit < withoutHit, afterHit + " frames after a hit, " + withoutHit + " without");
	}

	[Fact]
	public void InTheAirPullsBackToTheAirHeightAndFov() 
	{
		build(GameEnvironment.Air);
		GameplayData.ComboAmount = 1;
		PlayerLoop.Step(400);
		Assert.Equal(75, cam.fieldOfView);
		Assert.Equal(5, cam.transform.position.y, 2);
	}
}
