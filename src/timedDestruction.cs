/*
 * Schedules its own GameObject for destruction time seconds after Start, one second by default.
 */
using UnityEngine;

public class timedDestruction : MonoBehaviour {
	
	public float time = 1;
	
	// Use this for initialization
	void Start () {
		Destroy(gameObject, time);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
