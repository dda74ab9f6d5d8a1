/*
 * Smoke disk launched with a fixed forward impulse, which the server network-destroys after
 * lifeTime (6 s). Clients take half of NetworkLatency as their lag and derive a forward offset,
 * toward which the disk is nudged for its first 0.2 s. On non-dedicated peers the disk model spins
 * every frame.
 */
using UnityEngine;

public class SmokeScript : equipmentObject {

	private float Latency = 0.005f; 
	private float Accel;
	private float laggedPosition;
	private float lerpToUnlaggedPos;
	private bool unlaggedStarted;
	
	private Vector3 projectileDirection = new Vector3(0, 0, 0);
	public Transform Obj_Disk;
	float diskRotation;
	
	
	public float lifeTime = 6f;
	
	
	void Start() {
		if(Network.isServer)
		{
			Invoke("myDestroy", lifeTime); 
		}
		else
		{
			Latency = NetworkLatency/2;
		}
		
		// laggedPosition = Accel·Latency²/2, the distance covered under constant acceleration
		// Accel in the lag time.
		Accel = projectileDirection.magnitude / rigidbody.mass;
		laggedPosition = Accel * (Latency * Latency) / 2;
        lerpToUnlaggedPos = Time.time + 0.2f;
        rigidbody.AddRelativeForce(new Vector3(0,0,45),ForceMode.Impulse);
	}

	
	[RPC] void getEMPd_GLOBAL(float time)
	{
		myEMPTime = time;
	}
	
	[RPC] void doGlobal_Destruction() {
		gameObject.renderer.enabled = false;
        Destroy(gameObject);
	}
	void myDestroy() {
		if(Network.isServer)
		{
			Network.Destroy(networkView.viewID); 
		}
	}

    void Update() {

        // For 0.2 s after Start, each frame moves 20% of the way toward a point laggedPosition
        // ahead along local forward.
        if (Time.time < lerpToUnlaggedPos) {

            transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.forward * laggedPosition), 0.2f);
        } else if (unlaggedStarted) {
            unlaggedStarted = false;

            transform.position = transform.TransformPoint(Vector3.forward * laggedPosition);
            rigidbody.velocity = transform.TransformDirection(Vector3.forward).normalized * Accel * Latency;
        }
	if(!GAME_isDEDICATED)
	{
		// Spins the disk 1000 degrees per second about its forward axis.
		Obj_Disk.Rotate(Vector3.forward * Time.deltaTime * 1000);
	}
	}
}
