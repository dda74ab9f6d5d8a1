/*
 * Lift equipment. Start levels it so only its yaw remains. triggerEntered, sent by a child sensor,
 * applies LiftPushForce along its up axis as a continuous force, through getForce for players and
 * directly to other rigidbodies.
 */
using UnityEngine;

public class LiftScript : equipmentObject {
	public float LiftPushForce = 100000f;
	
	// Use this for initialization
	void Start () {
		transform.eulerAngles = new Vector3(0f, transform.eulerAngles.y, 0f);
	}
	
	//EMP
	[RPC]
	void getEMPd_GLOBAL(float time){
		myEMPTime = time;
	}
	
	void triggerEntered(Collider TriggerObj){
		// Pushes only when myEMPTime is exactly 0.
		if(myEMPTime == 0){
			if(TriggerObj.tag == "Player"){		
				TriggerObj.gameObject.GetComponent<PlayerScript_main>().getForce(transform.up.normalized * LiftPushForce, ForceMode.Force);
			}else{
				TriggerObj.gameObject.rigidbody.AddForce(transform.up.normalized * LiftPushForce, ForceMode.Force);
			}
		}
	}
	
}
