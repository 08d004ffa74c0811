// The engine's part of one scene (built as the editor would, then stepped frame by frame), and in place of the
// rest of the game, one round of its events. Prints after each step what the components did.
using System;
using UnityEngine;

public static class Program 
{
	/// <summary>
	/// These clip names are added to the player, and they are also the list that playing() checks
	/// for both Animations. When several could match, the first in this order is reported.
	/// </summary>
	private static readonly string[] playerClips = { "Run", "SlipSteam", "Hit", "Turbo", "TimeOut", "Dead" };
	private static GameObject player;
	private static Camera raceCam;
	private static Camera selectionCam;
	private static Animation playerAnim;
	private static Animation opponentAnim;
	private static Animator opponentAnimator;

	/// <summary>
	/// GameplayData's flags are set before each event is raised, so any listener that reads them
	/// inside its handler already sees the new state. Each step then runs the frames in which the
	/// components react.
	/// </summary>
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
		// Each opponent gets its own raise, naming its transform in MyTransform, and every
		// subscriber still receives both raises.
		EventManager.RaiseOpponentHit(null, new OpponentHitEventArgs { BackHit = true, MyTransform = opponentAnim.transform });
		EventManager.RaiseOpponentHit(null, new OpponentHitEventArgs { BackHit = true, MyTransform = opponentAnimator.transform });
		step("front hit on the player, back hits on both opponents", 10);
		step("hits over", 60);
		// A back hit whose MyTransform is the player's, which belongs to neither opponent.
		EventManager.RaiseOpponentHit(null, new OpponentHitEventArgs { BackHit = true, MyTransform = player.transform });
		step("back hit naming the player's transform", 1);

		EventManager.RaiseRaceTimeOut(null, EventArgs.Empty);
		step("time-out", 1);
		step("time-out slowing", 200);
		EventManager.RaiseAbortRaceTimeOut(null, EventArgs.Empty);
		step("time-out aborted", 1);
		EventManager.RaiseDeadEnd(null, EventArgs.Empty);
		// The label's value is read when this line runs, after the dead-end event has been
		// handled.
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
		// The player is moved before PlayerLoop.Step, so that frame's Start, FixedUpdate and
		// Update already see the new position.
		for(int i = 0; i < frames; i++) 
		{
			if(GameplayData.Playing && !GameplayData.Pause) 
			{
				// 0.2 per frame, so the 300 frames of the racing step carry the player 60 units
				// along z. It does not move while paused.
				player.transform.position = player.transform.position + Vector3.forward * 0.2f;
			}
			PlayerLoop.Step(1);
		}
		// Time advances 0.02 s per frame, so t counts every frame stepped so far: after the first
		// two steps, 300 + 150 frames give t=9.00.
		Console.WriteLine("== " + title + " (" + frames + " frames, t=" + Time.timeSinceLevelLoad.ToString("F2") + " s)");
		Console.WriteLine("selection camera: position " + selectionCam.transform.position + " rotation " + selectionCam.transform.rotation);
		Console.WriteLine("race camera: position " + raceCam.transform.position + " rotation " + raceCam.transform.rotation + " fov " + raceCam.fieldOfView.ToString("F2") + " far " + raceCam.farClipPlane + " (player at " + player.transform.position + ")");
		Console.WriteLine("player: " + playing(playerAnim, playerClips));
		Console.WriteLine("opponent (Animation): " + playing(opponentAnim, playerClips));
		// GetBool gives false for a bool that has not been set yet.
		Console.WriteLine("opponent (Animator): run " + opponentAnimator.GetBool("run") + ", hit " + opponentAnimator.GetBool("hit") + ", speed " + opponentAnimator.speed);
	}

	/// <summary>
	/// Returns the first name in clips that the Animation reports as playing, together with that
	/// clip's speed. Names never added to it, such as Turbo for the opponent, never match.
	/// </summary>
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

	/// <summary>
	/// Each object is built inactive, and its fields are set before SetActive(true), so the Awake
	/// and OnEnable that run on activation already find them filled.
	/// </summary>
	private static void buildScene() 
	{
		// Built first, so its Awake has set CoreConfig.Instance before any other script wakes.
		Scene.BuildConfig(GameEnvironment.Land);

		player = Scene.BuildInactive("Player");
		playerAnim = Scene.AddClips(player, playerClips);
		player.AddComponent<PlayerLegacyAnimation>().anim = playerAnim;
		// Set before the cameras are built, so it is already assigned when their Awake and
		// OnEnable run.
		GameplayData.Player = player;
		player.SetActive(true);

		raceCam = Scene.BuildRaceCamera();
		selectionCam = Scene.BuildSelectionCamera();

		GameObject opponent = Scene.BuildInactive("Opponent (Animation)");
		opponentAnim = Scene.AddClips(opponent, "Run", "Hit");
		opponent.AddComponent<OpponentLegacyAnimation>().anim = opponentAnim;
		opponent.SetActive(true);

		GameObject mecanim = Scene.BuildInactive("Opponent (Animator)");
		opponentAnimator = mecanim.AddComponent<Animator>();
		// State lengths in seconds; GetCurrentAnimatorStateInfo reports the length of the state
		// whose bool is on.
		opponentAnimator.AddState("run", 0.8f);
		opponentAnimator.AddState("hit", 0.6f);
		mecanim.AddComponent<OpponentMecanimAnimation>().anim = opponentAnimator;
		mecanim.SetActive(true);
	}
}
