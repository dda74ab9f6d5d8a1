/*
 * On start, finds the Bolt-tagged object whose view ID matches BoltID and schedules its own
 * destruction after 20 s. Until then, each frame moves JointAttachedBy to that object's position.
 */
using UnityEngine;

public class ragdoll_Script : MonoBehaviour {
	public NetworkViewID BoltID;
	public Rigidbody JointAttachedBy;
	GameObject BoltAttachedTo;
	GameObject[] existingBoltsArray;
	// Use this for initialization
	void Start () {
		existingBoltsArray = GameObject.FindGameObjectsWithTag("Bolt");
			foreach(GameObject exists in existingBoltsArray){
				if(exists.networkView.viewID == BoltID){
					BoltAttachedTo = exists;
				}
			}
			
			Destroy(gameObject, 20f);
	}
	
	// Update is called once per frame
	void Update () {
		if(JointAttachedBy != null && BoltAttachedTo != null){
			JointAttachedBy.position = BoltAttachedTo.transform.position;
		}
	}
}
