using UnityEngine;

public class SidScript : MonoBehaviour {
	private GameObject playerGO;
	// Use this for initialization
	void Start () {
		playerGO=GameObject.Find("Player");
		// Requires an object named "Player" to receive SidSpawned.
		playerGO.SendMessage("SidSpawned", gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
