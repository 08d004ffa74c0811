// The engine's part of one scene (built as the editor would, then stepped frame by frame), and in place of the
// rest of the game, one round of its events. Prints after each step what the components did.
using System;
using UnityEngine;

public static class Program 
{
	private static readonly string[] playerClips = { "Run", "SlipSteam", "Hit", "Turbo", "TimeOut", "Dead" };
	private static GameObject player;
	private static Camera raceCam;
	private static Camera selectionCam;
	private static Animation playerAnim;
	private static Animation opponentAnim;
	private static Animator opponentAnimator;

	public static void Main() 
	{
		buildScene();
		GameplayData.Offgame = true;
		EventManager.RaiseLoadingEnded(null, EventArgs.Empty);
		EventManager.RaiseFocusPlayer(null, new FocusPlayerEventArgs { FocusedPlayer = 0 });
		step("focus player 0", 300);
		step("still on player 0, bobbing along its forward axis", 150);
		EventManager.RaiseFocusPlayer(null, new FocusPlayerEventArgs { FocusedPlayer = 1 });
		step("focus player 1", 300);
		EventManager.RaiseSelectToPlay(null, new SelectToPlayEventArgs());
		step("select to play", 10);

		GameplayData.Offgame = false;
		GameplayData.Playing = true;
		GameplayData.GameplayState = Gameplay.State.Racing;
		EventManager.RaiseStartRace(null, new StartRaceEventArgs());
		step("start race", 1);
		step("racing", 300);
		EventManager.RaiseEnableSlipSteam(null, EventArgs.Empty);
		step("slipstream on", 1);
		EventManager.RaiseDisableSlipSteam(null, EventArgs.Empty);
		step("slipstream off", 1);
		GameplayData.IsTurboEnabled = true;
		EventManager.RaiseEnableTurbo(null, EventArgs.Empty);
		step("turbo", 150);
		GameplayData.IsTurboEnabled = false;
		EventManager.RaiseDisableTurbo(null, EventArgs.Empty);
		step("turbo over", 400);
		EventManager.RaisePlayerHit(null, new PlayerHitEventArgs { FrontHit = true });
		EventManager.RaiseOpponentHit(null, new OpponentHitEventArgs { BackHit = true, MyTransform = opponentAnim.transform });
		EventManager.RaiseOpponentHit(null, new OpponentHitEventArgs { BackHit = true, MyTransform = opponentAnimator.transform });
		step("front hit on the player, back hits on both opponents", 10);
		step("hits over", 60);
		EventManager.RaiseOpponentHit(null, new OpponentHitEventArgs { BackHit = true, MyTransform = player.transform });
		step("back hit naming the player's transform", 1);

		EventManager.RaiseRaceTimeOut(null, EventArgs.Empty);
		step("time-out", 1);
		step("time-out slowing", 200);
		EventManager.RaiseAbortRaceTimeOut(null, EventArgs.Empty);
		step("time-out aborted", 1);
		EventManager.RaiseDeadEnd(null, EventArgs.Empty);
		step("dead end, no-ads not bought (Database.LoadNoAds: " + Database.LoadNoAds() + ")", 1);
		EventManager.RaiseRaceDead(null, EventArgs.Empty);
		step("dead", 1);
		EventManager.RaiseSaveMe(null, EventArgs.Empty);
		step("save me", 1);
		GameplayData.Pause = true;
		EventManager.RaisePause(null, EventArgs.Empty);
		step("pause", 50);
		GameplayData.Pause = false;
		EventManager.RaiseResume(null, EventArgs.Empty);
		step("resume", 1);

		GameplayData.Playing = false;
		GameplayData.Offgame = true;
		EventManager.RaiseEndRace(null, EventArgs.Empty);
		step("end race", 1);
		step("back on the selection screen", 300);
	}

	// The player runs forward at 10 m/s while the race is on.
	private static void step(string title, int frames) 
	{
		for(int i = 0; i < frames; i++) 
		{
			if(GameplayData.Playing && !GameplayData.Pause) 
			{
				player.transform.position = player.transform.position + Vector3.forward * 0.2f;
			}
			PlayerLoop.Step(1);
		}
		Console.WriteLine("== " + title + " (" + frames + " frames, t=" + Time.timeSinceLevelLoad.ToString("F2") + " s)");
		Console.WriteLine("selection camera: position " + selectionCam.transform.position + " rotation " + selectionCam.transform.rotation);
		Console.WriteLine("race camera: position " + raceCam.transform.position + " rotation " + raceCam.transform.rotation + " fov " + raceCam.fieldOfView.ToString("F2") + " far " + raceCam.farClipPlane + " (player at " + player.transform.position + ")");
		Console.WriteLine("player: " + playing(playerAnim, playerClips));
		Console.WriteLine("opponent (Animation): " + playing(opponentAnim, playerClips));
		Console.WriteLine("opponent (Animator): run " + opponentAnimator.GetBool("run") + ", hit " + opponentAnimator.GetBool("hit") + ", speed " + opponentAnimator.speed);
	}

	private static string playing(Animation anim, string[] clips) 
	{
		foreach(string clip in clips) 
		{
			if(anim.IsPlaying(clip)) 
			{
				return clip + " at speed " + anim[clip].speed.ToString("F2");
			}
		}
		return "nothing";
	}

	private static void buildScene() 
	{
		GameObject config = inactive("CoreConfig");
		CoreConfig core = config.AddComponent<CoreConfig>();
		core.gameEnvironment = GameEnvironment.Land;
		core.players = new[] { selectable("Selection model 0", -4), selectable("Selection model 1", 4) };
		config.SetActive(true);

		player = inactive("Player");
		playerAnim = animation(player, playerClips);
		player.AddComponent<PlayerLegacyAnimation>().anim = playerAnim;
		GameplayData.Player = player;
		player.SetActive(true);

		GameObject race = inactive("Race camera");
		raceCam = race.AddComponent<Camera>();
		CameraFollow follow = race.AddComponent<CameraFollow>();
		follow.distToPlayerIni = 9;
		follow.distToPlayerDefault = 6;
		follow.distToPlayerSpeedUp = 8;
		follow.heightToPlayerDefault = 3;
		follow.heightToPlayerSpeedUpLand = 4;
		follow.heightToPlayerSpeedUpAir = 5;
		follow.fovDefault = 60;
		follow.fovSpeedUpLand = 70;
		follow.fovSpeedUpAir = 75;
		follow.rotationDefault = 10;
		follow.rotationSpeedUp = 14;
		follow.shakeHitMaxDisplacement = 0.3f;
		follow.shakeHitSpeed = 0.05f;
		follow.shakeHitDuration = 0.5f;
		follow.shakeTurboMaxDisplacement = 0.15f;
		follow.shakeTurboSpeed = 0.03f;
		race.SetActive(true);

		GameObject selection = inactive("Selection camera");
		selectionCam = selection.AddComponent<Camera>();
		CameraSelection cameraSelection = selection.AddComponent<CameraSelection>();
		cameraSelection.iniRotation = new Vector3(25, 180, 0);
		cameraSelection.iniPosFromPlayerLand = new Vector3(0, 4, 10);
		cameraSelection.posFromPlayerLand = new Vector3(0, 1.5f, 4);
		cameraSelection.rotationLand = new Vector3(10, 180, 0);
		selection.SetActive(true);

		GameObject opponent = inactive("Opponent (Animation)");
		opponentAnim = animation(opponent, "Run", "Hit");
		opponent.AddComponent<OpponentLegacyAnimation>().anim = opponentAnim;
		opponent.SetActive(true);

		GameObject mecanim = inactive("Opponent (Animator)");
		opponentAnimator = mecanim.AddComponent<Animator>();
		opponentAnimator.AddState("run", 0.8f);
		opponentAnimator.AddState("hit", 0.6f);
		mecanim.AddComponent<OpponentMecanimAnimation>().anim = opponentAnimator;
		mecanim.SetActive(true);
	}

	// As a loaded scene does: components are added and set up before the object becomes active.
	private static GameObject inactive(string name) 
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	private static PlayerConfig selectable(string name, float x) 
	{
		GameObject model = new GameObject(name);
		model.transform.position = new Vector3(x, 0, 0);
		return new PlayerConfig { playerSelection = model };
	}

	private static Animation animation(GameObject go, params string[] clips) 
	{
		Animation anim = go.AddComponent<Animation>();

		foreach(string clip in clips) 
		{
			anim.AddClip(new AnimationClip { length = 0.8f }, clip);
		}
		return anim;
	}
}
