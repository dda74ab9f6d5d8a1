/*
 * Asks the parent door to close when a Player-tagged collider enters.
 */
using UnityEngine;

public class doorCloseTrigger : MonoBehaviour {
	
	void OnTriggerEnter(Collider col) {
		if (col.tag == "Player"){
			transform.parent.SendMessage("Close", SendMessageOptions.DontRequireReceiver);
		}
	}
}
