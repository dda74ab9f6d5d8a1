using UnityEngine;

/// <summary>
/// Base class for vehicles holding the shared managers, seat state, damage ownership and respawn
/// times.
/// </summary>
public class Vehicle : MonoBehaviour {
	
	//----------------Universally Applied Constants-------------------------------------
	//	Make sure these are the only universal objects.
	public GameObject GameManagement_Object;
	public _NetworkServerEvents_Script SERVERManagement_Script;
	public _globalGameSetup GAMEManagement_Script;
	public _NetworkManagement NETManagement_Script;
	public float game_DamageOwnershipResetTime = 1f;
	
	
	//----------------Universal Active Variables------------------------------
	public GameObject vehicleDriver;
	public bool hasDriver;
	public bool hasPassenger;
	public float DamageOwnershipTime;
	public NetworkViewID veh_VehicleDamageDealer;
	public NetworkViewID damageDealingOwner;
	public Transform targetDir;
	
	
	//------------------------ Public Variables
	public float veh_Health = 1000f;
	public float veh_RespawnTime = 30.0f;
	public float veh_ResetTime = 30f;
	
	//------------------------- Fixed Variables
	public PlayerScript_main[] veh_PassengersScripts = new PlayerScript_main[2];
	/// <summary>
	/// Both arrays are indexed by seat: 0 is the driver, 1 is the gun.
	/// </summary>
	public int[] availableSeats = new int[2];//[0] is driver, [1] is gun.
	
	// Use this for initialization
	public void initializeNewVehicle() {
		// Called from Awake, so it requires the game setup object to exist before any vehicle
		// wakes.
		GameManagement_Object = GameObject.Find("_GlobalGameSetup");
		NETManagement_Script = GameManagement_Object.GetComponent<_NetworkManagement>();
		SERVERManagement_Script = GameManagement_Object.GetComponent<_NetworkServerEvents_Script>();
		GAMEManagement_Script = GameManagement_Object.GetComponent<_globalGameSetup>();
		
		game_DamageOwnershipResetTime = GAMEManagement_Script.game_DamageOwnerResetTime;
		
		veh_RespawnTime = GAMEManagement_Script.MATCH_vehicleRespawnTime;
		// The idle reset time and the respawn time both come from the match respawn time.
		veh_ResetTime = GAMEManagement_Script.MATCH_vehicleRespawnTime;
	}
	
	
	public void initializeNewPassenger(GameObject pssngrObject) {
		// Uses vehicleDriver, so a driver must be set before a passenger is added.
		if(vehicleDriver.networkView.viewID.isMine){
			targetDir = pssngrObject.transform.Find("TargetDir(Clone)");
		}
	}
	
	//This function is used to kick all passengers except for the driver.
	public void kick_AllPassengers(){
		//	Remove all the agents who manage it, etc.
		foreach( PlayerScript_main passengerScript in veh_PassengersScripts){
			// Despite the comment above, this loop also covers seat 0, the driver.
			if(passengerScript != null){
				SERVERManagement_Script.client_VehicleExitRequest(passengerScript.gameObject.networkView.viewID, 0);
			}
		}
	}
}
