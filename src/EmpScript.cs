/*
 * A thrown EMP device that an impulse launches in Start. On its first collision, the server
 * broadcasts doGlobalEMPActivate to every peer and destroys the networked object. Each peer spawns
 * the explosion effect and collects colliders within effectRange. It sends getEMPd with a 10 s
 * duration to every object that has a rigidbody and a NetworkView and no expObstacles collider
 * between it and the blast.
 */
using UnityEngine;

public class EmpScript : equipmentObject {
	
	public GameObject explosionEffect;
	
	private float EMPeffectTime = 10f;
	
	public NetworkViewID ownerViewID;
	
	public LayerMask expObstacles;
	public float forwardTossForce = 1.5f;
	public float upwardTossForce = 0.2f;
	
	public float effectRange = 10f;
	public float dmgMultiplier = 0.8f;
	
	Vector3 expPos;
	
	Collider[] _colliders;
	
	int equipmentType = 11;
	
	void Start () {
		// The impulse points along local up and forward and is scaled from initialForce: an
		// initialForce of 10 gives 2 up and 15 forward.
		rigidbody.AddRelativeForce(0f, initialForce * upwardTossForce, initialForce * forwardTossForce, ForceMode.Impulse);
	}
	
	//EMP server and client function
	[RPC]
	void getEMPd_GLOBAL(float time){
		particleSystem.enableEmission = false; //stop smoke from emitting
		myEMPTime = time;
	}
	
	void OnCollisionEnter(Collision collision) {
		// pinPulled makes detonation happen only once, and a device whose myEMPTime is above 0
		// does not detonate.
		if(Network.isServer && myEMPTime <= 0 && !pinPulled){
			networkView.RPC("doGlobalEMPActivate", RPCMode.All, transform.position);
			pinPulled = true;
			if(Network.isServer){
				Network.Destroy(networkView.viewID);
			}
		}
	}
	
	
	//grenade detonation, explosion, all clients
	[RPC]
	public void doGlobalEMPActivate(Vector3 expPos) {
		transform.position = expPos;
		Instantiate(explosionEffect, expPos, Quaternion.identity);


		//find nearby objects for explosion affect
		_colliders = Physics.OverlapSphere(expPos, effectRange);
				foreach(Collider g in _colliders) {
					if(!g){continue;}
					if(!g.rigidbody){continue;}
					if(!g.networkView){continue;}
				RaycastHit expRayHit;
				Vector3 dirToTarget = g.transform.position - transform.position;
				// The ray runs 1 unit past the target's centre, and any expObstacles hit along it
				// skips that object.
				Physics.Raycast(transform.position, dirToTarget, out expRayHit, (Vector3.Distance(expPos, g.transform.position) + 1f), expObstacles);
				if(expRayHit.transform != null){continue;}
					
					//EMP
					g.SendMessage("getEMPd", EMPeffectTime, SendMessageOptions.DontRequireReceiver);
				}	
	}
}
