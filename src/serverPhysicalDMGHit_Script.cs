/*
 * Runs on the server and turns hard physical impacts with players into instant damage, credited to
 * damageDealingOwner.
 */
using UnityEngine;

public class serverPhysicalDMGHit_Script : MonoBehaviour {
	
	public _globalGameSetup GAMEManagement_Script;
	public PlayerScript_main damageDealingOwner;
	public _NetworkServerEvents_Script SERVERManagement_Script;
	
	void Awake () {
		GAMEManagement_Script = GameObject.Find ("_GlobalGameSetup").GetComponent<_globalGameSetup>();
		SERVERManagement_Script = GAMEManagement_Script.SERVERManagement_Script;
	}

	void OnCollisionEnter (Collision collision) {
		float CollideForce = rigidbody.velocity.magnitude;
		// A speed of 9 or less deals nothing. The last argument is speed times five, so a 12 m/s
		// impact passes 60.
		if ( Network.isServer && CollideForce > 9){
			if (SERVERManagement_Script != null && collision.gameObject.networkView != null){
				GameObject target = collision.gameObject;
				if (target.tag == "Player"){
                    SERVERManagement_Script.SERVER_dealInstantDamage_player (damageDealingOwner.myNetworkView.viewID, target.networkView.viewID, 15, (CollideForce * 5));
				} else if (target.tag == "Vehicle"){
				
				}
			}
		}
	}
}
