// The scene's objects as the editor would load them, with their inspector values: the example and the tests build them here.
using UnityEngine;

public static class Scene 
{
	// As a loaded scene does: components are added and set up before the object becomes active.
	public static GameObject BuildInactive(string name) 
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	// Two selectable players, whose selection models stand at x = -4 and x = 4.
	public static CoreConfig BuildConfig(GameEnvironment environment) 
	{
		GameObject go = BuildInactive("CoreConfig");
		CoreConfig core = go.AddComponent<CoreConfig>();
		core.gameEnvironment = environment;
		core.players = new[] { selectable("Selection model 0", -4), selectable("Selection model 1", 4) };
		go.SetActive(true);
		return core;
	}

	private static PlayerConfig selectable(string name, float x) 
	{
		GameObject model = new GameObject(name);
		model.transform.position = new Vector3(x, 0, 0);
		return new PlayerConfig { playerSelection = model };
	}

	// Each clip lasts 0.8 s.
	public static Animation AddClips(GameObject go, params string[] clips) 
	{
		Animation anim = go.AddComponent<Animation>();

		foreach(string clip in clips) 
		{
			anim.AddClip(new AnimationClip { length = 0.8f }, clip);
		}
		return anim;
	}

	public static Camera BuildRaceCamera() 
	{
		GameObject go = BuildInactive("Race camera");
		Camera cam = go.AddComponent<Camera>();
		CameraFollow follow = go.AddComponent<CameraFollow>();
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
		go.SetActive(true);
		return cam;
	}

	public static Camera BuildSelectionCamera() 
	{
		GameObject go = BuildInactive("Selection camera");
		Camera cam = go.AddComponent<Camera>();
		CameraSelection selection = go.AddComponent<CameraSelection>();
		selection.iniRotation = new Vector3(25, 180, 0);
		selection.iniPosFromPlayerLand = new Vector3(0, 4, 10);
		selection.posFromPlayerLand = new Vector3(0, 1.5f, 4);
		selection.rotationLand = new Vector3(10, 180, 0);
		go.SetActive(true);
		return cam;
	}
}
