/*
 * Checks the legacy and Mecanim opponent animation scripts. Each switches to its hit animation
 * only on a back hit aimed at its own transform, runs again later, and stops and restarts on Pause
 * and Resume.
 */
using UnityEngine;
using Xunit;

public class OpponentAnimationTests : SceneTest 
{
	private static void backHit(bool back, Transform target) 
	{
		EventManager.RaiseOpponentHit(null, new OpponentHitEventArgs { BackHit = back, MyTransform = target });
	}

	private Animation legacy() 
	{
		GameObject go = inactive("Opponent");
		Animation anim = Scene.AddClips(go, "Run", "Hit");
		// The anim field is set before activation, as in a loaded scene.
		go.AddComponent<OpponentLegacyAnimation>().anim = anim;
		go.SetActive(true);
		return anim;
	}

	[Fact]
	public void LegacyAnimationPlaysHitOnABackHitThenRunsAgain() 
	{
		Animation anim = legacy();
		Assert.Equal("Run", playing(anim));
		backHit(true, anim.transform);
		Assert.Equal("Hit", playing(anim));
		PlayerLoop.Step(50);
		Assert.Equal("Run", playing(anim));

		EventManager.RaisePause(null, System.EventArgs.Empty);
		Assert.Equal(0, anim["Run"].speed);
		EventManager.RaiseResume(null, System.EventArgs.Empty);
		Assert.Equal(1, anim["Run"].speed);
	}

	[Fact]
	public void LegacyAnimationIgnoresOtherOpponentsAndHitsThatAreNotBackHits() 
	{
		Animation anim = legacy();
		Animation other = legacy();
		// A back hit on another opponent's transform must leave this one running.
		backHit(true, other.transform);
		Assert.Equal("Run", playing(anim));
		backHit(false, anim.transform);
		Assert.Equal("Run", playing(anim));
	}

	[Fact]
	public void AnimatorSetsTheHitBoolThenRunsAgainAfterTheState() 
	{
		GameObject go = inactive("Opponent");
		Animator anim = go.AddComponent<Animator>();
		// In the stub Animator, the state info length is that of the state whose bool is on, so
		// the hit state reports 0.5 while hit is set.
		anim.AddState("run", 1f);
		anim.AddState("hit", 0.5f);
		go.AddComponent<OpponentMecanimAnimation>().anim = anim;
		go.SetActive(true);
		Assert.True(anim.GetBool("run"));

		backHit(true, go.transform);
		Assert.True(anim.GetBool("hit"));
		Assert.False(anim.GetBool("run"));
		PlayerLoop.Step(50);
		Assert.True(anim.GetBool("run"));
		Assert.False(anim.GetBool("hit"));

		EventManager.RaisePause(null, System.EventArgs.Empty);
		Assert.Equal(0, anim.speed);
		EventManager.RaiseResume(null, System.EventArgs.Empty);
		Assert.Equal(1, anim.speed);
	}
}
