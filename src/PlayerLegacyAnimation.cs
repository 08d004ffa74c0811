/*
 * Plays player states with a legacy Animation component, cross-fading between named clips. Hit,
 * slipstream and hit recovery only change while the gameplay state is Racing. A time-out plays its
 * clip in slow motion through a coroutine, and every state change cancels that coroutine first.
 */
using UnityEngine;
using System.Collections;

public class PlayerLegacyAnimation : PlayerAnimation 
{
	public Animation anim;
	
	/// <summary>
	/// Clip whose speed slowMotion, pause and resume change.
	/// </summary>
	private string currentAnim = string.Empty;
	private float resumeSpeed = 1;
	/// <summary>
	/// Running slow-motion coroutine, or null.
	/// </summary>
	private Coroutine coroutine;
	
	protected override void run(bool fade) 
	{	
		if(anim != null && !anim.IsPlaying("Run")) 
		{
			currentAnim = "Run";

			if( fade ) 
			{
				anim.CrossFade(currentAnim);
			} 
			else 
			{ 
				Debug.Log(transform.name);
				anim.Play(currentAnim);
			}
		}
	}

	private IEnumerator slowMotion(float iniSpeed, float endSpeed, float deltaSpeed) 
	{
		anim[currentAnim].speed = iniSpeed;

		// Lowers the speed by deltaSpeed each frame until it reaches endSpeed. From 3 to 0.5 in
		// steps of 0.02, this takes about 125 frames.
		while(anim[currentAnim].speed > endSpeed) 
		{
			anim[currentAnim].speed -= deltaSpeed;
			yield return 0;
		}
	}

	private void resetSlowMotion() 
	{
		// The field is not cleared when the coroutine ends by itself, so a later state change
		// still resets that clip's speed to 1.
		if(coroutine != null) 
		{
			StopCoroutine(coroutine);
			coroutine = null;
			// Runs before currentAnim is reassigned, so it restores the outgoing clip.
			anim[currentAnim].speed = 1;
		}
	}
	
	protected override void enableSlipSteam() 
	{
		if(anim != null && !anim.IsPlaying("SlipSteam")) 
		{
			resetSlowMotion();
			currentAnim = "SlipSteam";
			anim.CrossFade(currentAnim);
		}
	}
	
	protected override void disableSlipSteam() 
	{
		if(anim != null && !anim.IsPlaying("Run") && anim.IsPlaying("SlipSteam") && GameplayData.GameplayState == Gameplay.State.Racing) 		 
		{
			resetSlowMotion();
			currentAnim = "Run";
			anim.CrossFade(currentAnim);
		}
	}

	protected override void enableHit() 
	{
		if(anim != null && !anim.IsPlaying("Hit") && GameplayData.GameplayState == Gameplay.State.Racing) 
		{
			resetSlowMotion();
			currentAnim = "Hit";
			// Schedules disableHit by name after one hit clip length.
			Invoke("disableHit", anim.GetClip(currentAnim).length);
			anim.Play(currentAnim);
		}
	}

	protected override void disableHit() 
	{
		if(anim != null && !anim.IsPlaying("Run") && anim.IsPlaying("Hit") && GameplayData.GameplayState == Gameplay.State.Racing) 		 
		{
			resetSlowMotion();
			currentAnim = "Run";
			anim.CrossFade(currentAnim);
		}
	}

	protected override void enableTurbo() 
	{
		if(anim != null && !anim.IsPlaying("Turbo")) 
		{
			resetSlowMotion();
			currentAnim = "Turbo";
			anim.CrossFade(currentAnim);
			// The turbo clip plays at double speed.
			anim[currentAnim].speed = 2;
		}
	}

	protected override void disableTurbo() 
	{
		if(anim != null && !anim.IsPlaying("Run") && anim.IsPlaying("Turbo")) 
		{
			resetSlowMotion();
			currentAnim = "Run";
			anim.CrossFade(currentAnim);
		}
	}
	
	protected override void timeOut() 
	{
		if(anim != null && !anim.IsPlaying("TimeOut")) 
		{
			resetSlowMotion();
			currentAnim = "TimeOut";
			anim.CrossFade(currentAnim);
			// Starts at triple speed and slows down to half speed.
			coroutine = StartCoroutine(slowMotion(3, 0.5f, 0.02f));
		}
	}

	protected override void dead() 
	{
		if(anim != null && !anim.IsPlaying("Dead")) 
		{
			resetSlowMotion();
			currentAnim = "Dead";
			anim.CrossFade(currentAnim);
		}
	}

	protected override void pause() 
	{
		if(anim != null) 
		{
			// Stores the current speed so resume can restore it.
			resumeSpeed = anim[currentAnim].speed;
			anim[currentAnim].speed = 0;
		}
	}

	protected override void resume() 
	{
		if(anim != null) 
		{
			anim[currentAnim].speed = resumeSpeed;
		}
	}
}
