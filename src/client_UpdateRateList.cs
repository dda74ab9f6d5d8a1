/*
 * Plain record pairing a network player with its PlayerScript_main and a sync rate, stored exactly
 * as passed to the constructor.
 */
using UnityEngine;


public class client_UpdateRateList {
	
	public NetworkPlayer netPlayer;
	public float playersSyncRate;
	public PlayerScript_main playerScript;
	
	public client_UpdateRateList(NetworkPlayer aPlayer, PlayerScript_main aScript, float aRrate) {
		netPlayer = aPlayer;
		playerScript = aScript;
		playersSyncRate = aRrate;
		
	}
	
	
	
}
