/*
 * Checks the selection camera. After LoadingEnded while Offgame, it moves to the focused player's
 * model and bobs along its forward axis; it stops when the race starts and jumps back out on
 * EndRace. The models come from Scene.BuildConfig at x = -4 and x = 4.
 */
using UnityEngine;
using Xunit;

public class CameraSelectionTests : SceneTest 
{
	/// <summary>
	/// The same offset as the camera's posFromPlayerLand.
	/// </summary>
	private static readonly Vector3 posFromPlayer = new Vector3(0, 1.5f, 4);
	private Transform cam;

	private void build() 
	{
		keep(Scene.BuildConfig(GameEnvironment.Land).gameObject);
		cam = keep(Scene.BuildSelectionCamera().gameObject).transform;
	}

	private static void focus(int player) 
	{
		EventManager.RaiseFocusPlayer(null, new FocusPlayerEventArgs { FocusedPlayer = player });
	}

	// How far the camera stands from its place in front of the model, along its forward axis.
	private float zoom(float modelX) 
	{
		Vector3 offset = cam.position - new Vector3(modelX, 0, 0) - posFromPlayer;
		Vector3 forward = cam.forward;
		// This is the dot product of the offset with the unit forward vector, so 0 means the
		// camera is exactly at its resting place.
		return offset.x * forward.x + offset.y * forward.y + offset.z * forward.z;
	}

	[Fact]
	public void MovesToTheFocusedPlayerAndBobsUntilTheRace() 
	{
		build();
		GameplayData.Offgame = true;
		EventManager.RaiseLoadingEnded(null, System.EventArgs.Empty);
		focus(0);
		PlayerLoop.Step(300);
		// The 1.01 tolerance leaves room for the bobbing, whose swing
		// TheBobbingTurnsBackAtMaxDistZoom bounds to about 1.
		near(new Vector3(-4, 1.5f, 4), cam.position, 1.01f);
		near(Quaternion.Euler(new Vector3(10, 180, 0)) * Vector3.forward, cam.forward);
		float before = zoom(-4);
		PlayerLoop.Step(50);
		Assert.NotEqual(before, zoom(-4), 2);

		focus(1);
		PlayerLoop.Step(300);
		near(new Vector3(4, 1.5f, 4), cam.position, 1.01f);

		EventManager.RaiseStartRace(null, new StartRaceEventArgs());
		PlayerLoop.Step(100);
		Vector3 stopped = cam.position;
		PlayerLoop.Step(50);
		near(stopped, cam.position, 0.001f);

		EventManager.RaiseEndRace(null, System.EventArgs.Empty);
		PlayerLoop.Step(1);
		// One frame after EndRace, the camera stands at model x 4 plus iniPosFromPlayerLand (0, 4,
		// 10).
		Assert.Equal(new Vector3(4, 4, 10), cam.position);
		PlayerLoop.Step(300);
		before = zoom(4);
		PlayerLoop.Step(50);
		Assert.NotEqual(before, zoom(4), 2);
	}

	[Fact]
	public void NothingMovesBeforeLoadingEndedOrOffgame() 
	{
		build();
		GameplayData.Offgame = true;
		focus(0);
		PlayerLoop.Step(100);
		// Without LoadingEnded the camera keeps its starting place: model x -4 plus (0, 4, 10).
		Assert.Equal(new Vector3(-4, 4, 10), cam.position);

		GameplayData.Offgame = false;
		EventManager.RaiseLoadingEnded(null, System.EventArgs.Empty);
		PlayerLoop.Step(100);
		Assert.Equal(new Vector3(-4, 4, 10), cam.position);
	}

	[Fact]
	public void TheBobbingTurnsBackAtMaxDistZoom() 
	{
		build();
		GameplayData.Offgame = true;
		EventManager.RaiseLoadingEnded(null, System.EventArgs.Empty);
		focus(0);
		PlayerLoop.Step(300);
		// Both extremes start at 0. The assertions need the swing to reach past 0.9 on each side
		// and never go beyond 1.
		float min = 0;
		float max = 0;

		for(int i = 0; i < 1500; i++) 
		{
			PlayerLoop.Step(1);
			min = System.Math.Min(min, zoom(-4));
			max = System.Math.Max(max, zoom(-4));
		}
		Assert.InRange(max, 0.9f, 1f);
		Assert.InRange(min, -1f, -0.9f);
	}
}
