/*
 * Drives opponent animation through a legacy Animation component using the "Run" and "Hit" clips,
 * and returns to Run once the hit clip has had time to finish.
 */
using UnityEngine;

public class OpponentLegacyAnimation : OpponentAnimation 
{
	public Animation anim;
	
	/// <summary>
	/// Name of the clip whose speed pause and resume change.
	/// </summary>
	private string currentAnim = string.Empty;
	private float resumeSpeed = 1;
	
	protected override void run(bool fade) 
	{
		if (anim != null && !anim.IsPlaying("Run")) 
		{
			currentAnim = "Run";
			
			if(fade) 
			{
				anim.CrossFade(currentAnim);
			} 
			else 
			{
				anim.Play(currentAnim);
			}
		}
	}
	
	protected override void enableHit() 
	{
		if(anim != null && !anim.IsPlaying("Hit")) 
		{
			currentAnim = "Hit";
			// Schedules disableHit by name after one full hit clip.
			Invoke("disableHit", anim.GetClip(currentAnim).length);
			anim.Play(currentAnim);
		}
	}
	
	protected override void disableHit() 
	{
		// Cross-fades back only if the hit clip is still playing, so an interrupted hit does
		// nothing.
		if(anim != null && !anim.IsPlaying("Run") && anim.IsPlaying("Hit")) 		 
		{
			currentAnim = "Run";
			anim.CrossFade(currentAnim);
		}
	}

	protected override void pause() 
	{
		if(anim != null) 
		{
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
