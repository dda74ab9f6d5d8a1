/*
 * Start and Update are empty, so attaching this component has no effect.
 */
using UnityEngine;

public class mainMenu_bckgrndManager : MonoBehaviour {
	

	void Start() {
	
	}
	

	void Update() {
	
	}
}
