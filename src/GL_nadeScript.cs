/*
 * Runs a networked grenade: on spawn it advances the grenade slightly along its local forward axis
 * to make up for latency, then throws it with an impulse. getDamageOwner must run before Start,
 * because Start reads the owner's view ID and cached dedicated-server flag from it. On the server,
 * the first collision starts a fuse coroutine. That coroutine sends a buffered explosion RPC to
 * every peer and then network-destroys the grenade. doGlobal_explosion hands the stats to
 * forcesAndDamageScript, which applies the damage and force. If the grenade never collides, the
 * server removes it everywhere once lifeTime expires.
 */
using UnityEngine;
using System.Collections;

public class GL_nadeScript : MonoBehaviour {
	private bool GAME_isDEDICATED;
	private float Accel, laggedPosition;
	public bool pinPulled;
	private float explosion_delay = 1;
	private PlayerScript_main damageDealingOwner;
	public GameObject explosionVFXObj;
	private Vector3 projectileDirection = new Vector3(0,0,0);
	private Vector2 moveForce = new Vector2 (40,10);
	public float lifeTime = 6.0f;
	private float net_updateRate = 0.1f;
	private float Latency = 0.005f;
	
	public float nadeExp_radius = 5f;
	public float nadeExp_power = 25f;
	public float nadeExp_vehiclePower = 400f;
	public float nadeExp_upForce = 1.0f;
	public float fragDamageMultiplier = 3;
	public float NetworkLatency = 0.005f;

	
	public exp_ExplosionForce forcesAndDamageScript;
	public _globalGameSetup GAMEManagement_Script;
	
	//######################### INIT GRENADE STATS ########################
	void Start () {
		forcesAndDamageScript.ownerViewID = damageDealingOwner.networkView.viewID;
		projectileDirection = new Vector3(0,moveForce.y,moveForce.x); //you can change add force direction from here

		if (Network.isServer) {
			Invoke ("myDestroy", lifeTime);
		} else {
			Latency = NetworkLatency/2;
		}

		//ADD Latency CATCH UP TO generic POSITION
		Accel = projectileDirection.magnitude/rigidbody.mass ;
		// Distance covered under constant acceleration, a*t*t/2. Impulse (0,10,40) has magnitude
		// about 41.23, so with mass 1 a client (Latency 0.0025) moves about 0.00013 and the server
		// (0.005) about 0.00052.
		laggedPosition = ((Accel*(Latency*Latency))/2);
		transform.position = transform.TransformPoint(Vector3.forward * laggedPosition);
		//############################################################################

		rigidbody.AddRelativeForce (projectileDirection, ForceMode.Impulse);
		// Passing false to IgnoreCollision in AllowOwnerCollision turns collision with the thrower
		// back on 0.2 seconds after the throw.
		Invoke("AllowOwnerCollision", 0.2f); //make it Exludes from raycast ownership collision
	}

	void AllowOwnerCollision () {
		Physics.IgnoreCollision (damageDealingOwner.transform.collider, collider, false);
	}

	//#### THIS PUSHES THE ATTACKER STATS INTO this event as soon as he adds force to the object;
	public void getDamageOwner (PlayerScript_main ownerID) {
		// Cached so doGlobal_explosion can skip spawning visual effects on a dedicated server.
		GAME_isDEDICATED = ownerID.GAMEManagement_Script.GAME_isDEDICATED;
		damageDealingOwner = ownerID;
	}
	
	IEnumerator SERVER_handleEquipmentAction () {
		yield return new WaitForSeconds (explosion_delay);
		// AllBuffered makes the server run the explosion too, and lets peers that join later
		// receive it.
		networkView.RPC ("doGlobal_explosion", RPCMode.AllBuffered, transform.position);
		// Waits one frame before the network destroy.
		yield return null;
		if (Network.isServer){
			Network.Destroy(networkView.viewID);
		}
	}
	
	void OnCollisionEnter (Collision collision) {
		// pinPulled lets only the first server-side collision start the fuse.
		if (Network.isServer && !pinPulled) {
			if (collision.gameObject.tag == "SP_enemy") {
				// Hitting an SP_enemy makes the grenade explode at once rather than after one
				// second.
				explosion_delay = 0;
			}
			StartCoroutine ("SERVER_handleEquipmentAction");
			pinPulled = true;
		}
	}
	
	[RPC]
	void doGlobal_Destruction (){
		gameObject.renderer.enabled = false;
		Destroy (gameObject);
	}
	
	void myDestroy () {
		doGlobal_Destruction ();
		// OthersBuffered because the line above has already destroyed the local copy.
		networkView.RPC ("doGlobal_Destruction", RPCMode.OthersBuffered);
	}

//######### SYNCHRONIZE ALL CLIENT PROJECTILES WITH SERVER's RIGIDBODY #############
	IEnumerator send_PositionalUpdate () {
		networkView.RPC ("get_PositionalUpdate", RPCMode.OthersBuffered, rigidbody.position, rigidbody.rotation, rigidbody.velocity, rigidbody.angularVelocity);
		yield return new WaitForSeconds (net_updateRate);
	}
	
	[RPC]
	void get_PositionalUpdate (Vector3 pos, Quaternion rot, Vector3 velocity, Vector3 angularVelocity, NetworkMessageInfo info){
		// Overwrites the client's simulated state with the server's rigidbody values.
		rigidbody.position = pos;
		rigidbody.rotation = rot;
		rigidbody.velocity = velocity;
		rigidbody.angularVelocity = angularVelocity;
	}

	[RPC]
	void global_gameEquipmentMovementUpdate (Vector3 equipPos, Quaternion equipRot, Vector3 expPos, float expPower, float expRadius) {
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.position = equipPos;
		rigidbody.rotation = equipRot;
		// VelocityChange ignores mass. The pushback is a quarter of expPower, with an upward
		// modifier of 1.
		rigidbody.AddExplosionForce (expPower/4, expPos, expRadius, 1, ForceMode.VelocityChange);
	}
	
	[RPC]
	void doGlobal_explosion (Vector3 equipPos) {
		if (!GAME_isDEDICATED) {
			Instantiate (explosionVFXObj, transform.position, explosionVFXObj.transform.rotation);
		}
		if (GAMEManagement_Script.GAME_isCOOP) {
			// In co-op, the default 3 becomes 4.5 before it is copied to the damage script.
			fragDamageMultiplier = fragDamageMultiplier * 1.5f; //this used to change the amount of total damage done by gl exp.
		}
		forcesAndDamageScript.Exp_dmgMultiplier = fragDamageMultiplier;
		forcesAndDamageScript.equipmentType = 13;
		forcesAndDamageScript.power = nadeExp_power;
		forcesAndDamageScript.vehiclePower = nadeExp_vehiclePower;
		forcesAndDamageScript.doExplosionDamageAndForce();
	}
}
