/*
 * A short-lived droplet launched forward at shotSpeed that grows, fades and is destroyed after 1
 * s. On contact it stops colliding with that collider and bounces off. A player contact becomes a
 * hit request to the server events script, and on the server game equipment is sent gotShot.
 */
using UnityEngine;

public class WaterShotScript : MonoBehaviour {
	
	private Vector3 projectileDirection = Vector3.zero;
	public float shotSpeed = 27f;
	public float shotLifeTime = 1f;
	
	public float fadeSpd = 5f;
	public float scaleSpd = 22f;
	
	Color myColor;
	
	public _NetworkServerEvents_Script serverManagement_Script;
	public NetworkViewID shot_ownerViewID;
	
	public float Bouncibility = 1.1f;
	
	
	void Start () {
		projectileDirection = transform.forward * shotSpeed;
		rigidbody.AddForce(projectileDirection, ForceMode.VelocityChange);	
		
		Destroy(gameObject, 1f);
		
		myColor = renderer.material.color;
		// The integer Random.Range gives a yaw from 0 to 179; the velocity was already applied, so
		// only the look changes.
		transform.eulerAngles = new Vector3(0f, Random.Range(0, 180), 0f);
	}
	
	// Update is called once per frame
	void Update () {
		//scale up, fade out
		transform.localScale += new Vector3(1, 1, 5) * Time.deltaTime * scaleSpd;
		// Alpha drops 5 per second, so a droplet at alpha 1 is transparent after 0.2 s, well
		// before the 1 s destroy.
		renderer.material.color = myColor;
		myColor.a -= fadeSpd * Time.deltaTime;
	}
	
	
	void OnCollisionEnter(Collision collision) {
		GameObject collidedObj = collision.gameObject;	
		
		//ignore collisions between vehicle parts, long-range particles
		Physics.IgnoreCollision(collider, collision.collider);
		// The bounce impulse is the reflected forward direction times Bouncibility (1.1).
		// IgnoreCollision above stops the same collider from firing this again.
		rigidbody.AddForce(Vector3.Reflect(transform.forward, collision.contacts[0].normal) * Bouncibility, ForceMode.Impulse);
		
		//network layer detection
		if(collidedObj.tag == "Player") {
			NetworkViewID hitnetview = collision.gameObject.networkView.viewID;
			// Passes -1 as the second argument. This request goes out on every player contact,
			// from any peer.
			serverManagement_Script.client_requestHit(shot_ownerViewID, -1, hitnetview); //called often
		}else if(Network.isServer & collidedObj.tag == "GameEquipment"){
			collidedObj.SendMessage("gotShot", shot_ownerViewID, SendMessageOptions.DontRequireReceiver);
		}
    }
}
