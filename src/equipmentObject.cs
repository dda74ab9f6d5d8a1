/*
 * Base class for thrown and deployed equipment. initData, called after spawning, wires up the game
 * managers, owner and network view, and schedules owner collision and, for deployables, a timed
 * destruction. On the server it also starts a coroutine that broadcasts rigidbody state every 0.1
 * s until ReadyToDestroy is set, then network-destroys the object. Fast server-side impacts damage
 * players or bots by impact speed. EMPs are relayed by the server as getEMPd_GLOBAL for subclasses
 * to handle, and myEMPTime counts down in Update.
 */
using UnityEngine;
using System.Collections;

public class equipmentObject : MonoBehaviour {
	 
	public bool GAME_isDEDICATED;
	
	public bool pinPulled = false;
	
    public _globalGameSetup GAMEManagement_Script;
    public _NetworkServerEvents_Script SERVERManagement_Script;
	
	public int equipmentID;
	public NetworkViewID damageDealingOwner;
	public GameObject equipmentOwner;
	
	public float Force_Damage = 0f;
	public float initialForce;
	[System.NonSerialized] public float damageSpeed = 4f;

	public double m_InterpolationBackTime = 0.1;
	public double m_ExtrapolationLimit = 0.5;
	float interpolation_UPDATERATE = 0.1f;

    internal struct State
    {
        internal double timestamp;
        internal Vector3 pos;
        internal Vector3 velocity;
        internal Quaternion rot;
        internal Vector3 angularVelocity;
    }
	/// <summary>
	/// Fixed buffer of 20 State snapshots, each a timestamp with position, rotation, velocity and
	/// angular velocity.
	/// </summary>
	State[] m_BufferedState = new State[20];
	int m_TimestampCount;
	
	public float physForceDampen = 10f;
	
	public float NetworkLatency = 0.005f; 
	
	public bool ReadyToDestroy = false;
	
	
	/// <summary>
	/// Seconds of EMP remaining. While it is above 0, subclasses ignore triggers; Update counts it
	/// down to 0 or slightly below, which the checks treat like 0.
	/// </summary>
	public float myEMPTime = 0f;
	
	/// <summary>
	/// Sets the owner, damageDealingOwner and initialForce that subclass Start methods read.
	/// </summary>
	public void initData(_globalGameSetup Script, NetworkViewID viewID, int type, GameObject ownerGO, float Force) {
		equipmentID = type;
		GAMEManagement_Script = Script;
		SERVERManagement_Script = GAMEManagement_Script.SERVERManagement_Script;
		GAME_isDEDICATED = GAMEManagement_Script.GAME_isDEDICATED;
		equipmentOwner = ownerGO;
		damageDealingOwner = ownerGO.networkView.viewID;
		networkView.viewID = viewID;
	    initialForce = Force;
        Invoke("AllowOwnerCollision", 0.2f);
		// myNetworkLatency is scaled by 1/1000: 80 becomes 0.08.
		NetworkLatency = GAMEManagement_Script.NETManagement_Script.myNetworkLatency/1000;
		// For deployables, timedNetDestruction only sets ReadyToDestroy. The actual removal
		// happens in SERVER_handleInterpolation, which is started just below and only on the
		// server.
		if(Network.isServer && GAMEManagement_Script.PICKUPSManagementScript.equipmentArray[equipmentID].isDeployable)
		{
			Invoke("timedNetDestruction", GAMEManagement_Script.PICKUPSManagementScript.equipmentArray[equipmentID].equipmentLifeTime);
		}
		if(Network.isServer)
		{
			StartCoroutine("SERVER_handleInterpolation");
		}
	} 
	
	
	void getEMPd(float time)
	{
		if (Network.isServer)
		{
			// Only the server broadcasts, and to All, so the server's own copy runs getEMPd_GLOBAL
			// too.
			networkView.RPC("getEMPd_GLOBAL", RPCMode.All, time);
		}
	}

	[RPC] void GLOBAL_getTeleportd(Vector3 newPos)
            {
				transform.position = newPos;
            }
    void getTeleportd(Vector3 newPos)
    {
		GLOBAL_getTeleportd(newPos);
        networkView.RPC("GLOBAL_getTeleportd", RPCMode.Others, newPos);
    }

	
	void timedNetDestruction() {
		ReadyToDestroy = true;
	}
	
	
	void AllowOwnerCollision() {
		// Passing false re-enables collision between the owner's collider and this one.
		Physics.IgnoreCollision((Collider)equipmentOwner.collider, (Collider)collider, false);
	}
	
	void OnCollisionEnter(Collision col) {
        float velocityDamage = rigidbody.velocity.magnitude;
		// Damage applies only on the server, above damageSpeed (4), and to targets with a
		// networkView. At 6 units/s a player takes 6 × 5 = 30, unless a positive Force_Damage
		// replaces the speed-based value.
		if (Network.isServer && velocityDamage > damageSpeed && SERVERManagement_Script != null && col.gameObject.networkView != null) {
			GameObject victim = col.gameObject;
			if (victim.tag == "Player") {
			    float velocityDamg = velocityDamage * 5f;
				if(Force_Damage > 0)
				{
					velocityDamg = Force_Damage;
				}
				SERVERManagement_Script.SERVER_dealInstantDamage_player(damageDealingOwner,victim.networkView.viewID,15, velocityDamg);
			}
			
            else if (victim.tag == "SP_enemy") {
			    
			    float velocityDamage2 = velocityDamage * 5f;
				if(Force_Damage > 0)
				{
					velocityDamage2 = Force_Damage;
				}
			    victim.GetComponent<ai_ExtBoT>().ai_SERVER_dealInstantDamage(damageDealingOwner,15, velocityDamage2);
            }
            else if (victim.tag == "Vehicle")
            {
            }
		}
    }
    [RPC]
    void global_gameEquipmentMovementUpdate(Vector3 equipPos, Quaternion equipRot, Vector3 expPos, float expPower, float expRadius)
    {
        rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
    	rigidbody.position = equipPos;
		rigidbody.rotation = equipRot;
	    // Clears all motion and sets the pose, then applies the explosion as a velocity change
	    // divided by physForceDampen: power 1000 with dampen 10 gives 100.
	    rigidbody.AddExplosionForce (expPower / physForceDampen, expPos, expRadius, 1f, ForceMode.VelocityChange);
    }
	
	
IEnumerator SERVER_handleInterpolation()
{
	        // Waits two frames before the first broadcast.
	        yield return null;
			yield return null;
	while(!ReadyToDestroy)
	{
	 	// While the collider is disabled, as on an attached sticky, no updates are sent, so
	 	// clients keep their own placement.
	 	if(collider.enabled)
        networkView.RPC("global_positionalUpdate", RPCMode.Others, rigidbody.position, rigidbody.rotation, rigidbody.velocity, rigidbody.angularVelocity);
		yield return new WaitForSeconds(interpolation_UPDATERATE);
	}
        // Waits two more frames after ReadyToDestroy before the network destroy.
        yield return null;
        yield return null;
		
		Network.Destroy(networkView.viewID);
}
	 
	 
	 /// <summary>
	 /// Clients overwrite rigidbody state directly with the server's values, with no smoothing.
	 /// </summary>
	 [RPC] void global_positionalUpdate(Vector3 pos, Quaternion rot, Vector3 velocity, Vector3 angularVelocity, NetworkMessageInfo info) {
			rigidbody.position = pos;
			rigidbody.rotation = rot;
			rigidbody.velocity = velocity;
			rigidbody.angularVelocity = angularVelocity;
	 }
	
	
	void Update () {
		if(myEMPTime > 0)
		{
			myEMPTime -= Time.deltaTime;
		}
	}
}
