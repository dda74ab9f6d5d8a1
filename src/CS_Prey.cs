using UnityEngine;

/// <summary>
/// How many times the card's owner killed the player with playerID.
/// </summary>
public class CS_Prey
{
	public NetworkViewID playerID;
	public int Count;
}
