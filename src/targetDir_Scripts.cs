/*
 * Checks colliders that stay in or leave its trigger for the Player tag, and holds a
 * PlayerScript_main reference.
 */
using UnityEngine;

public class targetDir_Scripts : MonoBehaviour {
	public PlayerScript_main playerScript;
	GameObject lastTarget;
	
	void Start () {
		
	}

	void Update () {

	}
	void OnTriggerStay(Collider newTarget) {
		if (newTarget.tag == "Player") {
			
		}
	}
	void OnTriggerExit(Collider oldTarget) {
		if (oldTarget.tag == "Player") {
			
		}
	}
}
