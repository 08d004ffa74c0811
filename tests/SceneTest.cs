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
			go.SetActive(false);
		}
	}

	protected GameObject inactive(string name) 
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		built.Add(go);
		return go;
	}

	protected CoreConfig config(GameEnvironment environment) 
	{
		GameObject go = inactive("CoreConfig");
		CoreConfig core = go.AddComponent<CoreConfig>();
		core.gameEnvironment = environment;
		core.players = new[] { selectable(-4), selectable(4) };
		go.SetActive(true);
		return core;
	}

	private static PlayerConfig selectable(float x) 
	{
		GameObject model = new GameObject("Selection model");
		model.transform.position = new Vector3(x, 0, 0);
		return new PlayerConfig { playerSelection = model };
	}

	protected Animation animation(GameObject go, params string[] clips) 
	{
		Animation anim = go.AddComponent<Animation>();

		foreach(string clip in clips) 
		{
			anim.AddClip(new AnimationClip { length = 0.5f }, clip);
		}
		return anim;
	}

	protected static string playing(Animation anim) 
	{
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
		Assert.True(Vector3.Distance(expected, actual) <= tolerance, "expected " + expected + ", was " + actual);
	}
}
