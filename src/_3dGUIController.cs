/*
 * Turns this object toward the main camera each frame and pins it to its parent's position shifted
 * by Xoffset and Zoffset, keeping the parent's height.
 */
using UnityEngine;

public class _3dGUIController : MonoBehaviour {

	private Quaternion defaultEulers;
		
	public float Xoffset = 0;
	public float Zoffset = 0;
	
	private Transform camTrans;
	
	private Transform myTrans;
	
	void Start () {
		myTrans = transform;
		if(Camera.mainCamera != null) {
			camTrans = Camera.mainCamera.transform;
		}
		
		defaultEulers = transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
		if(camTrans != null) {
			myTrans.LookAt(camTrans);
			// When the camera's x euler angle (range 0–360) exceeds 40 degrees, yaw and roll are
			// zeroed so only the pitch toward the camera remains.
			if(camTrans.eulerAngles.x > 40) {
				myTrans.eulerAngles = new Vector3(myTrans.eulerAngles.x, 0, 0);
			} else {
				myTrans.eulerAngles = new Vector3(myTrans.eulerAngles.x, myTrans.eulerAngles.y, myTrans.eulerAngles.z);
			}
		
		
			
		} 
		
		myTrans.position = new Vector3(myTrans.parent.position.x + Xoffset,
										myTrans.parent.position.y ,
										myTrans.parent.position.z + Zoffset);
	}
}
