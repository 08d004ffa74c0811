using UnityEngine;

public enum GameEnvironment 
{
	Land,
	Air
}

[System.Serializable]
public class PlayerConfig 
{
	// The model shown for this player on the selection screen.
	public GameObject playerSelection;
}

public sealed class CoreConfig : MonoBehaviour 
{
	public static CoreConfig Instance { get; private set; }

	public GameEnvironment gameEnvironment;
	public PlayerConfig[] players;

	private void Awake() 
	{
		Instance = this;
	}
}
