/*
 * Launches objects that enter its trigger along this object's forward axis at LiftPushForce as a
 * velocity change. Objects without a rigidbody or a NetworkView are skipped.
 */
using UnityEngine;

public class GravLiftSensor : MonoBehaviour {
	
	GameObject objectToPush;
	Rigidbody rigidbodyToPush;
	
	public float LiftPushForce = 105f;

	void OnTriggerEnter(Collider TriggerObj) {	
		objectToPush = TriggerObj.gameObject;
		rigidbodyToPush = objectToPush.rigidbody;
		
		if(objectToPush.rigidbody == null | objectToPush.networkView == null){
			return;
		}
		
		// Players get the push through getForce. Other bodies first have their velocity and spin
		// zeroed, so each launch leaves them moving 105 units per second along forward.
		if(rigidbodyToPush.tag == "Player"){		
			PlayerScript_main tmpPlayerScript = rigidbodyToPush.gameObject.GetComponent(typeof(PlayerScript_main)) as PlayerScript_main;
			tmpPlayerScript.getForce(transform.forward.normalized * LiftPushForce, ForceMode.VelocityChange); //use velocity change to offset mass
		}else{
			if(rigidbodyToPush != null){
			rigidbodyToPush.velocity = Vector3.zero;
			rigidbodyToPush.angularVelocity = Vector3.zero;
			rigidbodyToPush.AddForce(transform.forward.normalized * LiftPushForce, ForceMode.VelocityChange);
			rigidbodyToPush = null;
			}
		}
    }
}
