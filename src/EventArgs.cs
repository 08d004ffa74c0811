/*
 * Data carried by EventManager's events: the focused player's index, which side a hit came from,
 * and the transform an opponent hit names. StartRace and SelectToPlay carry no data.
 */
using System;
using UnityEngine;

public class StartRaceEventArgs : EventArgs 
{
}

public class SelectToPlayEventArgs : EventArgs 
{
}

public class PlayerHitEventArgs : EventArgs 
{
	public bool FrontHit { get; set; }
}

public class FocusPlayerEventArgs : EventArgs 
{
	// An index into CoreConfig.players.
	public int FocusedPlayer { get; set; }
}

public class OpponentHitEventArgs : EventArgs 
{
	public bool BackHit { get; set; }
	public Transform MyTransform { get; set; }
}
