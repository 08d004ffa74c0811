/*
 * A set of static events, each with one Raise method: the game calls a Raise method, which hands
 * its sender and arguments to every subscribed handler, or does nothing when none is subscribed.
 * Handlers run at once, in the order they subscribed, on the raiser's call stack, so a Raise call
 * returns only after all of them have run. A handler that throws stops the handlers after it and
 * passes the exception back to the raiser.
 */
using System;

// The game's events: the rest of the game raises them through the Raise methods, the scripts listen.
public static class EventManager 
{
	/// <summary>
	/// Events with data use EventHandler&lt;T&gt;; the others carry none, so callers pass
	/// EventArgs.Empty. Because the events are static, each keeps a reference to every subscribed
	/// handler's target until that handler is removed.
	/// </summary>
	public static event EventHandler<StartRaceEventArgs> StartRace;
	public static event EventHandler EndRace;
	public static event EventHandler<FocusPlayerEventArgs> FocusPlayer;
	public static event EventHandler<SelectToPlayEventArgs> SelectToPlay;
	public static event EventHandler LoadingEnded;
	public static event EventHandler<PlayerHitEventArgs> PlayerHit;
	public static event EventHandler PlayerHitEnded;
	public static event EventHandler<OpponentHitEventArgs> OpponentHit;
	public static event EventHandler EnableTurbo;
	public static event EventHandler DisableTurbo;
	public static event EventHandler EnableSlipSteam;
	public static event EventHandler DisableSlipSteam;
	public static event EventHandler RaceTimeOut;
	public static event EventHandler AbortRaceTimeOut;
	public static event EventHandler RaceDead;
	public static event EventHandler DeadEnd;
	public static event EventHandler SaveMe;
	public static event EventHandler Pause;
	public static event EventHandler Resume;

	public static void RaiseStartRace(object sender, StartRaceEventArgs e) 
	{
		// Invoking an event that has no subscribers would throw NullReferenceException, so each
		// Raise method checks for null first.
		if(StartRace != null) 
		{
			StartRace(sender, e);
		}
	}

	public static void RaiseEndRace(object sender, EventArgs e) 
	{
		if(EndRace != null) 
		{
			EndRace(sender, e);
		}
	}

	public static void RaiseFocusPlayer(object sender, FocusPlayerEventArgs e) 
	{
		if(FocusPlayer != null) 
		{
			FocusPlayer(sender, e);
		}
	}

	public static void RaiseSelectToPlay(object sender, SelectToPlayEventArgs e) 
	{
		if(SelectToPlay != null) 
		{
			SelectToPlay(sender, e);
		}
	}

	public static void RaiseLoadingEnded(object sender, EventArgs e) 
	{
		if(LoadingEnded != null) 
		{
			LoadingEnded(sender, e);
		}
	}

	public static void RaisePlayerHit(object sender, PlayerHitEventArgs e) 
	{
		if(PlayerHit != null) 
		{
			PlayerHit(sender, e);
		}
	}

	public static void RaisePlayerHitEnded(object sender, EventArgs e) 
	{
		if(PlayerHitEnded != null) 
		{
			PlayerHitEnded(sender, e);
		}
	}

	public static void RaiseOpponentHit(object sender, OpponentHitEventArgs e) 
	{
		if(OpponentHit != null) 
		{
			// Every OpponentHit subscriber receives each raise, whatever transform e.MyTransform
			// names; working out which object the hit concerns is left to the handler.
			OpponentHit(sender, e);
		}
	}

	public static void RaiseEnableTurbo(object sender, EventArgs e) 
	{
		if(EnableTurbo != null) 
		{
			EnableTurbo(sender, e);
		}
	}

	public static void RaiseDisableTurbo(object sender, EventArgs e) 
	{
		if(DisableTurbo != null) 
		{
			DisableTurbo(sender, e);
		}
	}

	public static void RaiseEnableSlipSteam(object sender, EventArgs e) 
	{
		if(EnableSlipSteam != null) 
		{
			EnableSlipSteam(sender, e);
		}
	}

	public static void RaiseDisableSlipSteam(object sender, EventArgs e) 
	{
		if(DisableSlipSteam != null) 
		{
			DisableSlipSteam(sender, e);
		}
	}

	public static void RaiseRaceTimeOut(object sender, EventArgs e) 
	{
		if(RaceTimeOut != null) 
		{
			RaceTimeOut(sender, e);
		}
	}

	public static void RaiseAbortRaceTimeOut(object sender, EventArgs e) 
	{
		if(AbortRaceTimeOut != null) 
		{
			AbortRaceTimeOut(sender, e);
		}
	}

	public static void RaiseRaceDead(object sender, EventArgs e) 
	{
		if(RaceDead != null) 
		{
			RaceDead(sender, e);
		}
	}

	public static void RaiseDeadEnd(object sender, EventArgs e) 
	{
		if(DeadEnd != null) 
		{
			DeadEnd(sender, e);
		}
	}

	public static void RaiseSaveMe(object sender, EventArgs e) 
	{
		if(SaveMe != null) 
		{
			SaveMe(sender, e);
		}
	}

	public static void RaisePause(object sender, EventArgs e) 
	{
		if(Pause != null) 
		{
			Pause(sender, e);
		}
	}

	public static void RaiseResume(object sender, EventArgs e) 
	{
		if(Resume != null) 
		{
			Resume(sender, e);
		}
	}
}
