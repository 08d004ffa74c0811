/*
 * Runs a selection-screen camera that eases toward an offset from a target transform, but only
 * after loading has ended, while GameplayData.Offgame is true and a target is set. Start copies
 * the land or air offsets from the config, then begin snaps the camera to its initial offset one
 * frame later and enters Beginning. Each frame, Update advances the state, ramps speed, and eases
 * position and rotation. Event handlers change the target and state: focusing a player starts the
 * zoom sway, race start deactivates it, and race end calls begin again.
 */
using UnityEngine;
using System.Collections;

public sealed class CameraSelection : MonoBehaviour {

	/// <summary>
	/// In Ending and Inactive, updateStates does nothing, so distZoom freezes, but Update still
	/// eases position and rotation.
	/// </summary>
	private enum CamState {
		Inactive = 0,
		Beginning = 1,
		Selecting = 2,
		Ending = 3
	}

	private float speed = 1;
	private float maxDistZoom = 1;
	private float zoomInc = 0.003f;

	private Vector3 iniPosFromPlayer;
	private Vector3 posFromPlayer;
	public Vector3 iniRotation;
	private Vector3 rotation;

	// HEADER
	[Header("Game Environment - Land")]

	public Vector3 iniPosFromPlayerLand;
	public Vector3 posFromPlayerLand;
	public Vector3 rotationLand;
	
	[Header("Game Environment - Air")]

	public Vector3 iniPosFromPlayerAir;
	public Vector3 posFromPlayerAir;
	public Vector3 rotationAir;

	private CamState camState;
	private Transform myTran;
	private Transform target;
	private Camera myCam;
	private float distZoom;
	private bool closer;
	private bool loadingEnded;

	private void Start() 
	{
		myTran = transform;
		myCam = GetComponent<Camera>();

		init();
		begin();
	}
	
	private void OnEnable() 
	{
		addListeners();
	}
	
	private void OnDisable() 
	{
		removeListeners();
	}
	
	private void addListeners() {
		EventManager.FocusPlayer += focusPlayerHandler;
		EventManager.SelectToPlay += selectToPlayHandler;
		EventManager.StartRace += startRaceHandler;
		EventManager.EndRace += endRaceHandler;
		EventManager.LoadingEnded += loadingEndedHandler;
	}
	
	private void removeListeners() {
		EventManager.FocusPlayer -= focusPlayerHandler;
		EventManager.SelectToPlay -= selectToPlayHandler;
		EventManager.StartRace -= startRaceHandler;
		EventManager.EndRace -= endRaceHandler;
		EventManager.LoadingEnded -= loadingEndedHandler;
	}

	/// <summary>
	/// If the environment is neither Land nor Air, the working offsets keep their zero defaults.
	/// </summary>
	private void init() 
	{
		if (CoreConfig.Instance.gameEnvironment == GameEnvironment.Land) 
		{
			iniPosFromPlayer = iniPosFromPlayerLand;
			posFromPlayer = posFromPlayerLand;
			rotation = rotationLand;
		}
		else if (CoreConfig.Instance.gameEnvironment == GameEnvironment.Air) 
		{ 
			iniPosFromPlayer = iniPosFromPlayerAir;
			posFromPlayer = posFromPlayerAir;
			rotation = rotationAir;
		}
	}

	private void begin() 
	{
		setBeginningState();
		StartCoroutine(setPosIni());
		setRotIni();
		setFar(); 
	}

	/// <summary>
	/// Waits one frame before reading target.position.
	/// </summary>
	private IEnumerator setPosIni() 
	{
		yield return 0;
		myTran.position = target.position + iniPosFromPlayer;
	}

	private void setRotIni() 
	{
		myTran.rotation = Quaternion.Euler(iniRotation);
	}

	private void setFar() 
	{
		myCam.farClipPlane = 300;
	}

	private void setBeginningState() 
	{
		camState = CamState.Beginning;
	}

	private void setSelectingState() 
	{
		distZoom = 0;
		closer = true;
		camState = CamState.Selecting;
	}
	
	private void setEndingState() 
	{
		camState = CamState.Ending;
	}
	
	private void setInactiveState() 
	{
		camState = CamState.Inactive;
	}
	
	private void Update() 
	{
		if(loadingEnded && GameplayData.Offgame && target != null) 
		{
			updateStates();
			updateSpeed();
			updatePos();
			updateRot();
		}
	}
	
	private void updateStates() 
	{
		if(camState == CamState.Beginning) 
		{
			updateIniState();
		}
		else if(camState == CamState.Selecting) 
		{
			updateSelectingState();
		}
	}
	
	/// <summary>
	/// Leaves Beginning once within 1 unit of the target point, measured without the zoom offset.
	/// </summary>
	private void updateIniState() 
	{
		if(Vector3.Distance(myTran.position, target.position + posFromPlayer) <= 1) 
		{
			setSelectingState();
		}
	}
	
	/// <summary>
	/// Sways distZoom between -maxDistZoom and +maxDistZoom by zoomInc per frame; with the
	/// defaults, going from 0 to 1 takes about 334 frames.
	/// </summary>
	private void updateSelectingState()
	{
		if (closer) 
		{
			distZoom += zoomInc;
			
			if (distZoom >= maxDistZoom) 
			{
				closer = false;
			}
		} 
		else 
		{
			distZoom -= zoomInc;
			
			if (distZoom <= -maxDistZoom) 
			{
				closer = true;
			}
		}
	}
	
	/// <summary>
	/// Speed stays at 1 in Beginning; otherwise it grows by 0.1 per frame and is capped at 5, which
	/// it reaches about 40 frames after leaving Beginning.
	/// </summary>
	private void updateSpeed() 
	{
		if(camState == CamState.Beginning) 
		{
			speed = 1;
		} 
		else 
		{
			float inc = 0.1f;
			
			if(speed + inc < 5) 
			{
				speed += inc;
			}
			else 
			{
				speed = 5;
			}
		}
	}
	
	private void updatePos() 
	{
		// Each frame moves a speed*deltaTime fraction of the remaining distance, about 8% at speed
		// 5 and 60 fps; distZoom pushes the target point along the camera's own forward axis.
		myTran.position = Vector3.Lerp(myTran.position, target.position + posFromPlayer + distZoom * myTran.forward, speed * Time.deltaTime);
	}
	
	private void updateRot() 
	{
		myTran.rotation = Quaternion.Slerp(myTran.rotation, Quaternion.Euler(rotation), speed * Time.deltaTime);
	}
	
	/// <summary>
	/// The sway resets to zero only when not already selecting, so switching players keeps the
	/// current zoom.
	/// </summary>
	private void focusPlayerHandler(object sender, FocusPlayerEventArgs e) 
	{
		if(camState != CamState.Selecting) 
		{
			setSelectingState();
		}
		target = CoreConfig.Instance.players[e.FocusedPlayer].playerSelection.transform;
	}
	
	private void startRaceHandler(object sender, StartRaceEventArgs e) 
	{
		setInactiveState();
	}

	private void endRaceHandler(object sender, System.EventArgs e) 
	{
		begin();
	}
	
	private void selectToPlayHandler(object sender, SelectToPlayEventArgs e) 
	{
		setEndingState();
	}

	private void loadingEndedHandler(object sender, System.EventArgs e) 
	{
		loadingEnded = true;
	}
}
