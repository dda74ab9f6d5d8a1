/*
 * Relays trigger entries from objects with both a rigidbody and a NetworkView to the parent's
 * triggerEntered, which the parent must have.
 */
using UnityEngine;

public class LiftSensorScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnTriggerEnter(Collider TriggerObj){
		if(TriggerObj.gameObject.rigidbody == null | TriggerObj.gameObject.networkView == null){
			return;
		}
		
		transform.parent.gameObject.SendMessage("triggerEntered", TriggerObj, SendMessageOptions.RequireReceiver);
	}
}
