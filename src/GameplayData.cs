using UnityEngine;

// The race's state: the rest of the game sets it, the scripts read it.
public static class GameplayData 
{
	public static GameObject Player;
	public static bool Playing;
	public static bool Pause;
	public static bool Offgame;
	public static bool IsTurboEnabled;
	public static bool IsTurboEnding;
	/// <summary>
	/// Above zero, the race camera pulls back as it does under turbo.
	/// </summary>
	public static int ComboAmount;
	public static Gameplay.State GameplayState;
}

public static class Gameplay 
{
	public enum State 
	{
		None,
		Racing
	}
}
