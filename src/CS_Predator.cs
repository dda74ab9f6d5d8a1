using UnityEngine;

/// <summary>
/// How many times the player with playerID killed the card's owner.
/// </summary>
public class CS_Predator
{
	public NetworkViewID playerID;
	public int Count;
}
