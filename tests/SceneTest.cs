using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The tests share EventManager's events, GameplayData and PlayerPrefs: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds objects as a loaded scene does, and deactivates them after the test so that no handler outlives it.
public abstract class SceneTest : IDisposable 
{
	private readonly List<GameObject> built = new List<GameObject>();

	/// <summary>
	/// Static state survives between tests, so every test starts from these defaults.
	/// </summary>
	protected SceneTest() 
	{
		GameplayData.Player = null;
		GameplayData.Playing = false;
		GameplayData.Pause = false;
		GameplayData.Offgame = false;
		GameplayData.IsTurboEnabled = false;
		GameplayData.IsTurboEnding = false;
		GameplayData.ComboAmount = 0;
		GameplayData.GameplayState = Gameplay.State.None;
	}

	public void Dispose() 
	{
		foreach(GameObject go in built) 
		{
			// Only objects passed to keep are deactivated. Any other object stays active and keeps
			// its handlers.
			go.SetActive(false);
		}
	}

	protected GameObject inactive(string name) 
	{
		return keep(Scene.BuildInactive(name));
	}

	protected GameObject keep(GameObject go) 
	{
		built.Add(go);
		return go;
	}

	protected static string playing(Animation anim) 
	{
		// Clips are checked in this order, so when two play, the first listed wins. Null means
		// none plays.
		foreach(string clip in new[] { "Run", "SlipSteam", "Hit", "Turbo", "TimeOut", "Dead" }) 
		{
			if(anim.IsPlaying(clip)) 
			{
				return clip;
			}
		}
		return null;
	}

	protected static void near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) 
	{
		// The tolerance is a straight-line distance, 0.01 unless given.
		Assert.True(Vector3.Distance(expected, actual) <= tolerance, "expected " + expected + ", was " + actual);
	}
}
