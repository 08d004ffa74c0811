/*
 * Keeps the camera a set distance behind and above the player and makes it feel faster during
 * speed-ups, shaking it sideways on hits and turbo. Event handlers registered in OnEnable reset
 * the camera one frame after StartRace and start shakes on front hits and turbo. Each unpaused
 * fixed step, updateZoom first steps distance, height, field of view and pitch toward speed-up or
 * default targets, then updateCam eases the transform toward them. The zoom fields and shake
 * fields are shared state between the handlers and the per-step code.
 */
using UnityEngine;
using System.Collections;

public sealed class CameraFollow : MonoBehaviour {

	// HEADER
	[Header("Zoom")]
	
	public float distToPlayerIni;
	public float distToPlayerDefault;
	public float distToPlayerSpeedUp;
	/// <summary>
	/// Live values for distance, height, field of view and pitch are changed only by the zoom step
	/// methods and initRace, and are read by updateCam.
	/// </summary>
	private float distToPlayer;

	[Space(10)]

	public float heightToPlayerDefault;
	public float heightToPlayerSpeedUpLand;
	public float heightToPlayerSpeedUpAir;
	/// <summary>
	/// Chosen in Start from the environment; it stays 0 if the environment is neither Land nor Air.
	/// </summary>
	private float heightToPlayerSpeedUp;
	private float heightToPlayer;
	
	[Space(10)]

	public float fovDefault;
	public float fovSpeedUpLand;
	public float fovSpeedUpAir;
	private float fovSpeedUp;
	private float fov;

	[Space(10)]

	public float rotationDefault;
	public float rotationSpeedUp;
	private float rotation;

	private float decRotationAfterHit;
	/// <summary>
	/// Set by a front hit so the return to defaults uses the faster AfterHit decrements; cleared
	/// once a speed-up resumes or all four values are back at default.
	/// </summary>
	private bool zoomAfterHit;
	private bool iniRace;
	/// <summary>
	/// Position easing rate that grows from 0 during race start, so the camera settles in gradually
	/// instead of jumping.
	/// </summary>
	private float speedDeltaPos;
	private Transform myTran;

	// HEADER
	[Space(10)]
	[Header("Hit")]

	public float shakeHitMaxDisplacement;
	public float shakeHitSpeed;
	public float shakeHitDuration;

	// HEADER
	[Space(10)]
	[Header("Turbo")]

	public float shakeTurboMaxDisplacement;
	public float shakeTurboSpeed;
	/// <summary>
	/// Shake parameters and phase, written by playShake and read by shakeX and shakingHit.
	/// </summary>
	private float shakeMaxDisplacement;
	private float shakeSpeed;
	private float shakeDuration;
	private float shakeTime;
	private int shakeDir;
	private Vector3 shakeInitPosition;
	private Camera cam;

	[Space(10)]

	[SerializeField]
	private float incDistToPlayer = 0.05f;
	[SerializeField]
	private float decDistToPlayer = 0.01f;
	[SerializeField]
	private float decDistToPlayerAfterHit = 0.05f;

	[SerializeField]
	private float incHeightToPlayer = 0.05f;
	[SerializeField]
	private float decHeightToPlayer = 0.01f;
	[SerializeField]
	private float decHeightToPlayerAfterHit = 0.05f;
	
	[SerializeField]
	private float incFov = 0.05f;
	[SerializeField]
	private float decFov = 0.01f;
	[SerializeField]
	private float decFovAfterHit = 0.05f;
	
	[SerializeField]
	private float incRotation = 0.05f;
	[SerializeField]
	private float decRotation = 0.01f;
	[SerializeField]
	private float decRotationAfterHitLand = 1f;
	[SerializeField]
	private float decRotationAfterHitAir = 0.8f;
	
	private void OnEnable() 
	{
		myTran = transform;
		cam = GetComponent<Camera>();
		addListeners();
	}
	
	private void Start() 
	{
		// Picks the environment-specific targets once; the values used after a hit for distance,
		// height and field of view are shared by both environments.
		if (CoreConfig.Instance.gameEnvironment == GameEnvironment.Land) 
		{
			heightToPlayerSpeedUp = heightToPlayerSpeedUpLand;
			fovSpeedUp = fovSpeedUpLand;
			decRotationAfterHit = decRotationAfterHitLand;
		} 
		else if (CoreConfig.Instance.gameEnvironment == GameEnvironment.Air) 
		{
			heightToPlayerSpeedUp = heightToPlayerSpeedUpAir;
			fovSpeedUp = fovSpeedUpAir;
			decRotationAfterHit = decRotationAfterHitAir;
		}
	}
	
	private void OnDisable() 
	{
		removeListeners();
	}
	
	private void addListeners() 
	{
		EventManager.StartRace += startRaceHandler;
		EventManager.PlayerHit += playerHitHandler;
		EventManager.EnableTurbo += enableTurboHandler;
	}
	
	private void removeListeners() 
	{
		EventManager.StartRace -= startRaceHandler;
		EventManager.PlayerHit -= playerHitHandler;
		EventManager.EnableTurbo -= enableTurboHandler;
	}
	
	private void initRace() 
	{
		iniRace = true;
		zoomAfterHit = false;
		speedDeltaPos = 0f;
		distToPlayer = distToPlayerIni;
		heightToPlayer = heightToPlayerDefault;
		fov = fovDefault;
		rotation = rotationDefault;
		cam.farClipPlane = 200f; 
	}
	
	private void iniPos() 
	{
		// Reads heightToPlayer, so it must run after initRace has reset that value to its default.
		myTran.position = GameplayData.Player.transform.position - Vector3.forward * distToPlayerIni + Vector3.up * heightToPlayer;
	}

	private void iniRot() 
	{
		myTran.rotation = Quaternion.Euler(new Vector3(rotationDefault, 0, 0));
	}

	private void iniFov() 
	{
		cam.fieldOfView = fovDefault;
	}

	private void FixedUpdate() 
	{
		if(GameplayData.Playing && !GameplayData.Pause) 
		{
			// Zoom values are updated before the camera so this step already uses them.
			updateZoom();
			updateCam();

			if(iniRace) 
			{
				updateIniRace();
			}
		}
	}
	
	private void updateIniRace() 
	{
		// Grows by 0.2 per fixed step, so it reaches 100 after 500 steps and then stays at 100.
		if(speedDeltaPos < 100) 
		{
			speedDeltaPos += 0.2f;
		}
		else 
		{
			iniRace = false;
		}
	}
	
	private void updateCam() 
	{
		updateCamPos();
		updateCamRot();
		updateCamFov();
	}
	
	private void updateCamPos() 
	{
		Vector3 finalPosition = GameplayData.Player.transform.position - Vector3.forward * distToPlayer + Vector3.up * heightToPlayer;
		// Pins the camera to x = 0, so it does not follow the player sideways.
		finalPosition.x = 0;

		if(shakeItBaby()) 
		{
			// While shaking, the target moves one shake step from the current x instead of
			// returning to 0.
			finalPosition.x = myTran.position.x + shakeX();
		}

		// Lerp clamps t to 1, so at a 0.02 s step the camera snaps to the target once
		// speedDeltaPos reaches 50. Before that, with speedDeltaPos at 10, it covers 20% of the
		// gap each step.
		myTran.position = Vector3.Lerp(myTran.position, finalPosition, speedDeltaPos * Time.fixedDeltaTime); 
	}
	
	private void updateCamRot() 
	{
		// With a 0.02 s step the factor is 2, which clamps to 1, so the pitch snaps to the target.
		myTran.rotation = Quaternion.Slerp(myTran.rotation, Quaternion.Euler(new Vector3(rotation, 0, 0)), 100 * Time.fixedDeltaTime);
	}
	
	private void updateCamFov() 
	{
		cam.fieldOfView = fov;
	}
	
	private void updateZoom() 
	{
		// && binds tighter than ||, so this is (turbo on and not ending) or any combo.
		if((GameplayData.IsTurboEnabled && !GameplayData.IsTurboEnding || GameplayData.ComboAmount > 0)) 
		{
			zoomAfterHit = false;
			updateDistToPlayer(true);
			updateHeightToPlayer(true);
			updateFovValue(true);
			updateRotationValue(true);
		}
		else 
		{
			updateDistToPlayer(false);
			updateHeightToPlayer(false);
			updateFovValue(false);
			updateRotationValue(false);
			
			if(isZoomDefault()) 
			{
				zoomAfterHit = false;
			}
		}
	}
	
	private bool isZoomDefault() 
	{
		// Exact float comparison holds because the decrease branches assign the default values
		// exactly once they are reached.
		return (distToPlayer == distToPlayerDefault 
			&& heightToPlayer == heightToPlayerDefault 
			&& fov == fovDefault 
			&& rotation == rotationDefault);
	}
	
	private void updateDistToPlayer(bool speedUp) 
	{
		if(speedUp) 
		{
			// Clamps instead of overshooting. At 9.98 with a step of 0.05 and a cap of 10, the
			// value becomes 10 rather than 10.03.
			if(distToPlayer + incDistToPlayer < distToPlayerSpeedUp)
			{
				distToPlayer += incDistToPlayer;
			}
			else 
			{
				distToPlayer = distToPlayerSpeedUp;
			}
		}
		else 
		{
			float dec = (zoomAfterHit) ? decDistToPlayerAfterHit : decDistToPlayer;
			
			// A value already below the default, such as a distToPlayerIni smaller than the
			// default, snaps to the default on the first step.
			if(distToPlayer - dec > distToPlayerDefault) 
			{
				distToPlayer -= dec;
			} 
			else 
			{
				distToPlayer = distToPlayerDefault;
			}
		}
	}
	
	private void updateHeightToPlayer(bool speedUp) 
	{
		if(speedUp) 
		{
			if(heightToPlayer + incHeightToPlayer < heightToPlayerSpeedUp) 
			{
				heightToPlayer += incHeightToPlayer;
			}
			else 
			{
				heightToPlayer = heightToPlayerSpeedUp;
			}
		}
		else 
		{
			float dec = (zoomAfterHit) ? decHeightToPlayerAfterHit : decHeightToPlayer;
			
			if(heightToPlayer - dec > heightToPlayerDefault) 
			{
				heightToPlayer -= dec;
			}
			else 
			{
				heightToPlayer = heightToPlayerDefault;
			}
		}
	}
	
	private void updateFovValue(bool speedUp) 
	{
		if(speedUp) 
		{
			if(fov + incFov < fovSpeedUp)
			{
				fov += incFov;
			}
			else 
			{
				fov = fovSpeedUp;
			}
		}
		else 
		{
			float dec = (zoomAfterHit) ? decFovAfterHit : decFov;
			
			if(fov - dec > fovDefault) 
			{
				fov -= dec;
			}
			else 
			{
				fov = fovDefault;
			}
		}
	}
	
	private void updateRotationValue(bool speedUp) 
	{
		if(speedUp) 
		{
			if(rotation + incRotation < rotationSpeedUp)
			{
				rotation += incRotation;
			}
			else 
			{
				rotation = rotationSpeedUp;
			}
		}
		else 
		{
			float dec = (zoomAfterHit) ? decRotationAfterHit : decRotation;
			
			if(rotation - dec > rotationDefault)
			{
				rotation -= dec;
			}
			else 
			{
				rotation = rotationDefault;
			}
		}
	}
	
	private void startRaceHandler(object sender, StartRaceEventArgs e) {
		StartCoroutine(startRace());
	}
	
	private IEnumerator startRace() {
		// Defers the reset by one frame before the player position is read.
		yield return 0;
		initRace();
		iniPos();
		iniRot();
		iniFov();
	}
	
	private void playerHitHandler(object sender, PlayerHitEventArgs e) 
	{
		if(e.FrontHit) 
		{
			zoomAfterHit = true;

			// A hit during turbo keeps the turbo shake instead of restarting it.
			if(!shakingTurbo()) 
			{
				playShake(shakeHitMaxDisplacement, shakeHitSpeed, shakeHitDuration);
			}
		}
	}
	
	private void enableTurboHandler(object sender, System.EventArgs e) 
	{
		playShake(shakeTurboMaxDisplacement, shakeTurboSpeed);
	}

	/// <summary>
	/// The default duration of 0 makes shakingHit false at once, so a turbo shake lasts only while
	/// turbo is enabled.
	/// </summary>
	private void playShake(float maxDisplacement, float speed, float duration = 0) 
	{
		shakeDir = 1;
		shakeInitPosition = myTran.position;
		shakeTime = Time.timeSinceLevelLoad;

		shakeMaxDisplacement = maxDisplacement;
		shakeSpeed = speed;
		shakeDuration = duration;
	}

	private float shakeX() 
	{
		// Moves in steps of shakeSpeed and reverses once x passes the start x plus or minus
		// shakeMaxDisplacement. With a maximum of 0.5 the camera swings between about x0 − 0.5 and
		// x0 + 0.5.
		if(shakeDir == 1) 
		{
			if(myTran.position.x >= shakeInitPosition.x + shakeMaxDisplacement) 
			{
				shakeDir *= -1;
			}
		}
		else 
		{
			if(myTran.position.x <= shakeInitPosition.x - shakeMaxDisplacement) 
			{
				shakeDir *= -1;
			}
		}

		return shakeSpeed * shakeDir;
	}

	private bool shakeItBaby() 
	{
		return (shakingHit() || shakingTurbo());
	}

	private bool shakingHit() 
	{
		// True for shakeDuration seconds after the last playShake call.
		return (Time.timeSinceLevelLoad < shakeTime + shakeDuration);
	}

	private bool shakingTurbo() 
	{
		return GameplayData.IsTurboEnabled;
	}
}
