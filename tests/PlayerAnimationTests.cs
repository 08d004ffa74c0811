/*
 * Checks which clip PlayerLegacyAnimation plays for each race event raised through EventManager.
 * It also checks the clip speeds set for turbo, the time-out slow motion and pause. Each test
 * starts from a fresh player in the Racing state, with the six clips from Scene.AddClips, each 0.8
 * s long.
 */
using UnityEngine;
using Xunit;

public class PlayerAnimationTests : SceneTest 
{
	private static readonly System.EventArgs none = System.EventArgs.Empty;
	private Animation anim;

	public PlayerAnimationTests() 
	{
		GameObject go = inactive("Player");
		anim = Scene.AddClips(go, "Run", "SlipSteam", "Hit", "Turbo", "TimeOut", "Dead");
		go.AddComponent<PlayerLegacyAnimation>().anim = anim;
		go.SetActive(true);
		// Racing is needed because hits and their ends wait for that state.
		GameplayData.GameplayState = Gameplay.State.Racing;
	}

	private static void frontHit(bool front) 
	{
		EventManager.RaisePlayerHit(null, new PlayerHitEventArgs { FrontHit = front });
	}

	[Fact]
	public void PlaysTheClipOfEachRaceEvent() 
	{
		Assert.Equal("Run", playing(anim));
		EventManager.RaiseEnableSlipSteam(null, none);
		Assert.Equal("SlipSteam", playing(anim));
		EventManager.RaiseDisableSlipSteam(null, none);
		Assert.Equal("Run", playing(anim));

		frontHit(true);
		Assert.Equal("Hit", playing(anim));
		PlayerLoop.Step(50);
		Assert.Equal("Run", playing(anim));

		EventManager.RaiseEnableTurbo(null, none);
		Assert.Equal("Turbo", playing(anim));
		Assert.Equal(2, anim["Turbo"].speed);
		EventManager.RaiseDisableTurbo(null, none);
		Assert.Equal("Run", playing(anim));

		EventManager.RaiseRaceTimeOut(null, none);
		Assert.Equal("TimeOut", playing(anim));
		PlayerLoop.Step(10);
		Assert.Equal(2.78f, anim["TimeOut"].speed, 2);

		// Each of the four events must bring a dead player back to Run, and Dead is raised again
		// before each one.
		foreach(System.Action revive in new System.Action[] {
			() => EventManager.RaiseSaveMe(null, none),
			() => EventManager.RaiseAbortRaceTimeOut(null, none),
			() => EventManager.RaiseStartRace(null, new StartRaceEventArgs()),
			() => EventManager.RaiseEndRace(null, none) }) 
		{
			EventManager.RaiseRaceDead(null, none);
			Assert.Equal("Dead", playing(anim));
			revive();
			Assert.Equal("Run", playing(anim));
		}

		EventManager.RaisePause(null, none);
		Assert.Equal(0, anim["Run"].speed);
		EventManager.RaiseResume(null, none);
		Assert.Equal(1, anim["Run"].speed);
		// Without the NoAds key, Database.LoadNoAds is false, so DeadEnd leaves Run playing.
		EventManager.RaiseDeadEnd(null, none);
		Assert.Equal("Run", playing(anim));
	}

	[Fact]
	public void AHitThatIsNotAFrontHitPlaysNothing() 
	{
		frontHit(false);
		Assert.Equal("Run", playing(anim));
	}

	[Fact]
	public void HitsAndTheirEndsWaitForTheRacingState() 
	{
		GameplayData.GameplayState = Gameplay.State.None;
		frontHit(true);
		Assert.Equal("Run", playing(anim));

		GameplayData.GameplayState = Gameplay.State.Racing;
		frontHit(true);
		// Leaving Racing after the hit makes the later PlayerHitEnded do nothing, so Hit stays on.
		GameplayData.GameplayState = Gameplay.State.None;
		PlayerLoop.Step(50);
		EventManager.RaisePlayerHitEnded(null, none);
		Assert.Equal("Hit", playing(anim));

		EventManager.RaiseEnableSlipSteam(null, none);
		// SlipSteam starts outside Racing, but its end is ignored there.
		EventManager.RaiseDisableSlipSteam(null, none);
		Assert.Equal("SlipSteam", playing(anim));
	}

	[Fact]
	public void TheTimeOutSlowMotionStopsAtHalfSpeedAndTheNextClipResetsIt() 
	{
		EventManager.RaiseRaceTimeOut(null, none);
		PlayerLoop.Step(200);
		// After the slowdown, the TimeOut speed settles just under 0.5, and playing Dead puts it
		// back to 1.
		Assert.InRange(anim["TimeOut"].speed, 0.48f, 0.5f);
		EventManager.RaiseRaceDead(null, none);
		Assert.Equal(1, anim["TimeOut"].speed);
	}

	[Fact]
	public void ResumeGivesBackTheSpeedBeforePause() 
	{
		EventManager.RaiseEnableTurbo(null, none);
		EventManager.RaisePause(null, none);
		Assert.Equal(0, anim["Turbo"].speed);
		EventManager.RaiseResume(null, none);
		// Resume restores 2, the turbo speed, rather than a fixed 1.
		Assert.Equal(2, anim["Turbo"].speed);
	}

	[Fact]
	public void DeadEndPlaysDeadOnlyOnceTheNoAdsPurchaseIsMade() 
	{
		EventManager.RaiseDeadEnd(null, none);
		Assert.Equal("Run", playing(anim));
		PlayerPrefs.SetInt("NoAds", 1);

		try 
		{
			EventManager.RaiseDeadEnd(null, none);
			Assert.Equal("Dead", playing(anim));
		}
		finally 
		{
			// PlayerPrefs keeps its values in static memory for the whole run, so the key is set
			// back even when an assertion fails.
			PlayerPrefs.SetInt("NoAds", 0);
		}
	}
}
