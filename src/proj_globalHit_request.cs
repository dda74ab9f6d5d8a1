/*
 * Reports a projectile's hit to the server scripts once setOwnerValues has provided the shooter's
 * view ID, the damage ID and the server script.
 */
using UnityEngine;

public class proj_globalHit_request : MonoBehaviour {
	public _NetworkServerEvents_Script SERVERManagement_Script;
	
	public NetworkViewID shot_ownerViewID;
	public int damageID;

	float projectilesCollisionTime = 0.03f;
	
	public void setOwnerValues (NetworkViewID ownerID, int dmgID, _NetworkServerEvents_Script SvScript) {
		shot_ownerViewID = ownerID;
		damageID = dmgID;
		SERVERManagement_Script = SvScript;
	}
	
	void OnCollisionEnter (Collision collision) {
		GameObject target = collision.gameObject;
		// Slow projectiles (speed 4 or less) report nothing, and neither do targets without a
		// NetworkView.
		if (rigidbody.velocity.magnitude > 4){
			if (SERVERManagement_Script != null && target.networkView != null){
				// Ignoring further collisions with this collider stops one target from being
				// reported twice.
				Physics.IgnoreCollision(collider, collision.collider);
				if (target.tag == "Player") {
					SERVERManagement_Script.client_requestHit (shot_ownerViewID, damageID, target.networkView.viewID);
				} else if (target.tag == "Vehicle") {
					SERVERManagement_Script.client_requestVehicleHit (shot_ownerViewID, damageID, target.networkView.viewID);
				} else if (target.tag == "SP_enemy") {
					target.GetComponent <ai_ExtBoT>().ai_client_request_Hit (shot_ownerViewID, damageID);
				}
			}
		}
	}
	
	
}
