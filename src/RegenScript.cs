/*
 * Thrown healing field. On its first server-side collision it starts emitting on every peer at the
 * server's position. While emission is on, the server heals each unobstructed player within
 * effectRange every 0.2 s by passing a negative damage amount. Healing ends when myDestroy,
 * StayTime (10 s) later, or an EMP turns emission off. The coroutine then waits out the particle
 * duration and network-destroys the object.
 */
using UnityEngine;
using System.Collections;

public class RegenScript : equipmentObject {
	
	public Vector3 nadeTossForces = new Vector3(0, 0, 0);
	float currntlifetime;
	float shotLifeTime = 1.2f;
	
	public float forwardTossForce = 1f;
	public float upwardTossForce = 0.5f;
	
	float StayTime = 10f;
	public float effectRange = 10f;
	public LayerMask expObstacles;
	float regerationRate = 1.1f;
	float dealDamageUPDATERATE = 0.2f;
	float dealDamageTimeStamp;
	
	Vector3 expPos;
	Collider[] _colliders;
	
	
	void Start() {
	    particleSystem.enableEmission = false;
		// Impulse along local up and forward, scaled by initialForce from initData: with
		// initialForce 10 this is (0, 5, 10).
		rigidbody.AddRelativeForce(0,  initialForce * upwardTossForce,  initialForce * forwardTossForce,ForceMode.Impulse);
	}

	
	[RPC] void getEMPd_GLOBAL(float time)
	{
        particleSystem.enableEmission = false;
		myEMPTime = time;
	}
	
	void startFlames()
	{
		    // Runs locally and is sent to Others, so only the server's copy enters the server
		    // branch while clients just sync position and emission.
		    doGlobal_Trigger(networkView.viewID,transform.position);
			networkView.RPC("doGlobal_Trigger", RPCMode.Others, networkView.viewID,transform.position);
	}
	
	void OnCollisionEnter(Collision col) {
		// pinPulled makes only the first collision start the field.
		if (Network.isServer && myEMPTime <= 0 && !pinPulled) {
			startFlames();
			pinPulled = true;
		}
    }
	
	[RPC] void doGlobal_Destruction() {
	    particleSystem.enableEmission = false;
		gameObject.renderer.enabled = false;
	}
	void myDestroy() {
		doGlobal_Destruction();
		networkView.RPC("doGlobal_Destruction", RPCMode.Others);
	}
	
	[RPC] void doGlobal_Trigger(NetworkViewID equipID, Vector3 equipPos) {
		transform.position = equipPos;
	   particleSystem.enableEmission = true;
		if(Network.isServer)
		{
			StartCoroutine("SERVER_handleEquipmentAction");
			Invoke("myDestroy", StayTime); 
		}
	}
	
	IEnumerator SERVER_handleEquipmentAction()
	{
		// The loop exits only after emission is switched off, by myDestroy or getEMPd_GLOBAL.
		while(particleSystem.enableEmission)
		{
			AOE_dealDamage();
			yield return new WaitForSeconds(dealDamageUPDATERATE);
		}
		
		if(Network.isServer)
		{
			yield return new WaitForSeconds(particleSystem.duration);
			Network.Destroy(networkView.viewID);
		}
	}


	public void AOE_dealDamage() {
		expPos = transform.position;
		_colliders = Physics.OverlapSphere(expPos, effectRange);

		foreach(Collider _collider in _colliders) {
			if(!_collider || !_collider.rigidbody || !_collider.networkView)
			continue;
			
			RaycastHit hit;
			Vector3 direction = _collider.transform.position - transform.position;
			// Line-of-sight check: any expObstacles hit within the target distance plus 1 unit
			// blocks the target. When nothing is hit, hit.transform stays null.
			Physics.Raycast(transform.position, direction, out hit, Vector3.Distance(expPos, _collider.transform.position) + 1, expObstacles);
			if (hit.transform != null)
			continue;
			
			if(_collider.tag == "Player"){
				// regerationRate is negated, so each 0.2 s tick passes -1.1 as the damage amount.
				SERVERManagement_Script.SERVER_dealInstantDamage_player(damageDealingOwner,_collider.gameObject.networkView.viewID,equipmentID,-regerationRate);	
			}	
		} 
	}
}
