/*
 * Gives opponent animation backends one shared event layer. On enable it subscribes to opponent
 * hit, pause and resume events and starts the run animation without fading. Subclasses supply the
 * actual playback, and they schedule disableHit themselves.
 */
using UnityEngine;

public abstract class OpponentAnimation : MonoBehaviour 
{
	private void OnEnable()
	{
		EventManager.OpponentHit += opponentHitHandler;
		EventManager.Pause += pauseHandler;
		EventManager.Resume += resumeHandler;
		run(false);
	}
	
	private void OnDisable()
	{
		EventManager.OpponentHit -= opponentHitHandler;
		EventManager.Pause -= pauseHandler;
		EventManager.Resume -= resumeHandler;
	}

	private void opponentHitHandler(object sender, OpponentHitEventArgs e) 
	{
		// Reacts only to back hits on this same object, compared by instance ID.
		if(e.BackHit && e.MyTransform.GetInstanceID() == transform.GetInstanceID()) 
		{
			enableHit();
		}
	}

	private void pauseHandler(object sender, System.EventArgs e) 
	{
		pause();
	}
	
	private void resumeHandler(object sender, System.EventArgs e) 
	{
		resume();
	}

	protected abstract void run(bool fade);

	protected abstract void enableHit();
	
	protected abstract void disableHit();
	
	protected abstract void pause();
	
	protected abstract void resume();
}
