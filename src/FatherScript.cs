/*
 * Steers a rigidbody toward targetPos. It rotates the body toward that direction and pushes it
 * forward each frame. Three 3-unit forward rays, from the centre and from points offset 2 units
 * along world X, add each hit normal times turnSpeed to the steering direction.
 */
using UnityEngine;

public class FatherScript : MonoBehaviour {
	public LayerMask Obstacles;
	private float turnSpeed = 30.0f;
	public Vector3 targetPos;
	private float correctionTime;
	
	RaycastHit hit;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {	
		if(rigidbody.velocity.magnitude<0.1f){
			correctionTime+=Time.deltaTime;
			Debug.Log(rigidbody.velocity.magnitude);
		}
		
		Vector3 dir = (targetPos-transform.position).normalized;
		
		// correctionTime builds up while speed is below 0.1 and returns to zero once it passes 3
		// seconds.
		if(correctionTime>3.0f){
			correctionTime=0.0f;
		}
		
		if(Physics.Raycast(transform.position,transform.forward, out hit, 3.0f, Obstacles)){
			Debug.DrawLine(transform.position, hit.point, Color.red);			
			// With turnSpeed 30, a single hit normal outweighs the unit-length target direction
			// about thirtyfold.
			dir += hit.normal * turnSpeed;
		}
		
		Vector3 leftP = transform.position;
		Vector3 rightP = transform.position;
		leftP.x-=2.0f;
		rightP.x+=2.0f;
		
		if(Physics.Raycast(leftP,transform.forward, out hit, 3.0f, Obstacles)){
			Debug.DrawLine(leftP, hit.point, Color.red);
			dir += hit.normal * turnSpeed;
		}
		
		if(Physics.Raycast(rightP,transform.forward, out hit, 3.0f, Obstacles)){
			Debug.DrawLine(rightP, hit.point, Color.red);
			dir += hit.normal * turnSpeed;
		}

		Quaternion rotGoal = Quaternion.LookRotation(dir);
		transform.rotation = Quaternion.Slerp(transform.rotation,
                                          rotGoal, 
                                          Time.deltaTime);
		
		rigidbody.AddForce(transform.forward*5.0f*Time.deltaTime);
		
	}
}
