/*
 * Detaches from its parent at Start, then each frame sets its position to the former parent's
 * position minus the stored offset, so it follows movement but not the parent's rotation or scale.
 */
using UnityEngine;

public class freezeChildRotation : MonoBehaviour {
	
	private Quaternion defaultRotation;
	
	
	private Transform tmpObject;
	
	private Vector3 offset;
	// Use this for initialization
	void Start () {
		
		
		tmpObject = transform.parent;
		
	    offset = transform.parent.position - transform.position; 
		
		transform.parent = null;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(tmpObject != null) {
			transform.position = tmpObject.position - offset;
		}
	}
}
