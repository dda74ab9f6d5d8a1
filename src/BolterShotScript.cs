/*
 * Moves a shot straight along its spawn facing each physics step and destroys it once its lifetime
 * runs out. On contact it can spawn hit effects and send hit requests for players and bots. Only
 * shots with isEnabled set look up the server events component in Start, and only they report hits
 * or play effects. After a short delay from spawning, the shot moves to layer 11 and turns its
 * renderer on.
 */
using UnityEngine;

public class BolterShotScript : MonoBehaviour {
	
	private Vector3 projectileDirection = Vector3.zero;
	private float shotSpeed = 75f;
	private float shotLifeTime = 2f;
	public bool isEnabled;
	private float projectilesCollisionTime = 0.05f;
	float currntlifetime;
	
	GameObject ServerManagement_Object;
	[System.NonSerialized]
	public _NetworkServerEvents_Script serverManagement_Script;
	public proj_bulletCollisionEffects bulletCollisionsScript;
	
	public NetworkViewID shot_ownerViewID;
	
	// Use this for initialization
	void Start () {
		// Velocity is fixed once here, at the forward facing times 75 units per second, so
		// rotating the shot later does not steer it.
		projectileDirection = transform.forward * shotSpeed;
		
		if(isEnabled){
			ServerManagement_Object = GameObject.Find("_GlobalGameSetup");
			serverManagement_Script = ServerManagement_Object.GetComponent("_NetworkServerEvents_Script") as _NetworkServerEvents_Script;
		}	
		
		// Turns the 0.05 s delay into an absolute time: a shot spawned at Time.time 3.00 switches
		// layer and renderer at 3.05.
		projectilesCollisionTime = projectilesCollisionTime + Time.time;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		rigidbody.MovePosition(rigidbody.position + projectileDirection * Time.deltaTime);
		
		// Lifetime adds up FixedUpdate deltas, so with a 2 s lifetime the shot is destroyed on the
		// first step where the total has reached 2.
		if(currntlifetime >= shotLifeTime){
			Destroy(gameObject);
		}
		currntlifetime += Time.deltaTime;
		
		if(Time.time > projectilesCollisionTime){
			gameObject.layer = 11;
			renderer.enabled = true;
		}
	}
	
	
	void OnCollisionEnter(Collision collision) {
		GameObject collidedObj = collision.gameObject;	
		
		//bullet hit objects
		Vector3 PointInScreen = Camera.mainCamera.WorldToViewportPoint(transform.position);
		// Effects play only while the shot's position is strictly inside the main camera's
		// viewport (0 to 1 on both axes), so impacts off screen spawn nothing.
		if(isEnabled & PointInScreen.x > 0f & PointInScreen.x < 1f & PointInScreen.y > 0f & PointInScreen.y < 1f){
			bulletCollisionsScript.OnBulletHit(collidedObj.name, collision.contacts[0].point, collision.contacts[0].normal);
		}
		
		//network layer detection
		if(collidedObj.tag == "Player") {
				if(isEnabled == true){
					// The victim's view ID is read from the collided object's own NetworkView and
					// sent along with the shooter's ID and this shot's ID.
					serverManagement_Script.client_BoltrequestHit(shot_ownerViewID, networkView.viewID, collidedObj.networkView.viewID);
				}
		}else if(collidedObj.tag == "SP_enemy") {
				if(isEnabled == true){
					collidedObj.GetComponent<ai_ExtBoT>().ai_client_BoltrequestHit(shot_ownerViewID, networkView.viewID);
				}
		}else {
			//hit non-player colliders
				renderer.enabled = true;	
				// Freezes the shot where it hit: it stays visible on layer 11, stops updating,
				// loses its rigidbody and is removed after 10 s.
				gameObject.layer = 11;
				enabled = false;
				isEnabled = false;
				Destroy(rigidbody);
				
				Destroy(gameObject, 10f);
		}
    }
	
	// Update is called once per frame
	void Update () {
	}
}
