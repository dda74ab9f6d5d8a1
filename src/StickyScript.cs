/*
 * Sticky grenade. It is tossed with an impulse, and on a server-side collision it freezes, parents
 * itself to what it hit and tells clients to attach the same way. shotLifeTime (3 s) later the
 * server explodes it on all peers unless it is EMP'd. The server then sets ReadyToDestroy so the
 * base coroutine network-destroys it. An EMP cancels the pending explosion and drops the sticky,
 * and getDetachd drops it in the same way when its host dies.
 */
using UnityEngine;

public class StickyScript : equipmentObject {
	
	private Vector3 projectileDirection = new Vector3(0, 0, 0);
	
	float currntlifetime;
	float shotLifeTime = 3f;
	
	public float nadeExp_radius = 10f;
	public float nadeExp_power = 50f;
	public float nadeExp_vehiclePower = 1000f;
	
	public float nadeExp_size = 10f;
	public float nadeExp_upForce = 1f;

    exp_ExplosionForce forcesAndDamageScript;

    public GameObject explosionVFXObj;
	
	public float fragDamageMultiplier = 8f;
	
	public float forwardTossForce = 1.5f;
	public float upwardTossForce = 0.2f;
	
	int initialLayer;
	
	bool StaticAttached;
	
	Vector3 myAttachedPosition;
	Vector3 defScale;
	Transform myTrans;
	
    void Start()
    {
		myTrans = transform;
		defScale = myTrans.localScale;
		myAttachedPosition = Vector3.zero;
		particleSystem.enableEmission = false;

        forcesAndDamageScript = GetComponent<exp_ExplosionForce>();
        forcesAndDamageScript.ownerViewID = damageDealingOwner;

        initialLayer = gameObject.layer;
        
		// Turns collision with the owner's collider back on after 0.2 s, as initData also
		// schedules.
		Invoke("AllowOwnerCollision", 0.2f);
        rigidbody.AddRelativeForce(0,  initialForce * upwardTossForce,  initialForce * forwardTossForce,ForceMode.Impulse);
    }
    void SERVER_handleEquipmentAction()
    {
        // An EMP'd sticky skips the explosion but is still flagged for destruction.
        if (myEMPTime <= 0)
        {
            networkView.RPC("doGlobal_explosion", RPCMode.All, transform.position); 
        }
		ReadyToDestroy = true;
    }
	[RPC] void doGlobal_StaticAttach(Vector3 newPos)
	{
		// With the collider disabled, the base SERVER_handleInterpolation stops sending positional
		// updates that would move the attached sticky.
		collider.enabled = false;
		rigidbody.isKinematic = true;
		transform.position = newPos;
		myAttachedPosition = newPos;
		StaticAttached = true;
	   particleSystem.enableEmission = true;
       audio.Play();
	}
	[RPC] void doGlobal_DynamicAttach(NetworkViewID ownerID, Vector3 newLclPos)
	{
		collider.enabled = false;
		rigidbody.isKinematic = true;
        rigidbody.interpolation = RigidbodyInterpolation.None;
		// Finds the hit object by the view ID the server sent, then parents to it at the same
		// local offset the server computed.
		NetworkView ownerNView = NetworkView.Find(ownerID);
		Transform newPanrent = ownerNView.gameObject.transform;
		myTrans.rotation = Quaternion.identity;
		myTrans.parent = newPanrent;
		myTrans.localPosition = newLclPos;
		
	   particleSystem.enableEmission = true;
       audio.Play();
	}
	void doAttachment(GameObject newParent)
    {
		Transform newPanrent = newParent.transform;
		myTrans.rotation = Quaternion.identity;
		myTrans.parent = newPanrent;
		// Parenting keeps the world position, so transform.localPosition afterwards is the offset
		// sent to clients below.
		newParent.SendMessage("OnGotStick", SendMessageOptions.DontRequireReceiver);

		
		
			particleSystem.enableEmission = true;
			myAttachedPosition = transform.position;

        audio.Play();
		// Objects with a networkView exist on every peer, so clients parent to them. Otherwise
		// clients pin the sticky at the world position, which their Update enforces each frame.
		if(newParent.networkView != null)
		{
			networkView.RPC("doGlobal_DynamicAttach", RPCMode.Others, newParent.networkView.viewID,transform.localPosition);
		}
		else
		{
			networkView.RPC("doGlobal_StaticAttach", RPCMode.Others, transform.position);
		}
		
	}
	
	[RPC] void getEMPd_GLOBAL(float time)
	{
		myEMPTime = time;
		
		// Cancelling the pending Invoke means an EMP during the 3 s window stops the explosion
		// entirely.
		CancelInvoke("SERVER_handleEquipmentAction");
		// getEMPd_GLOBAL itself arrives through an RPC to All, so each peer detaches locally
		// without another broadcast.
		getDetachd_GLOBAL();
	}
	
	// Sent on the server to the stickies on a player or bot who dies (PlayerScript_main, ai_ExtBoT, ai_Mech).
	void getDetachd()
	{
		getDetachd_GLOBAL();
		networkView.RPC("getDetachd_GLOBAL", RPCMode.Others);
	}
	
	[RPC] void getDetachd_GLOBAL()
	{
		StaticAttached = false;
		myTrans.parent = null;
		rigidbody.isKinematic = false;
		collider.enabled = true;
        audio.Stop();
	    particleSystem.enableEmission = false;
	}
	
	void OnCollisionEnter(Collision col) {
		// The collider is disabled at once, so no further collision re-attaches the sticky or
		// schedules a second explosion until a detach re-enables it.
		if (Network.isServer && myEMPTime <= 0) {
			collider.enabled = false;
			rigidbody.isKinematic = true;
            rigidbody.interpolation = RigidbodyInterpolation.None;

			doAttachment(col.gameObject);
         
			Invoke("SERVER_handleEquipmentAction", shotLifeTime); 
		}
    }
    [RPC]
    void doGlobal_explosion(Vector3 equipPos)
    {
        if (!GAME_isDEDICATED)
        {
        // The effect spawns at the sticky's position on this peer; dedicated servers skip the
        // visual but still apply damage.
        GameObject explosion = Instantiate(explosionVFXObj,transform.position, explosionVFXObj.transform.rotation) as GameObject;
        }
        forcesAndDamageScript.Exp_dmgMultiplier = fragDamageMultiplier;
        forcesAndDamageScript.equipmentType = 13;
        forcesAndDamageScript.power = nadeExp_power;
        forcesAndDamageScript.vehiclePower = nadeExp_vehiclePower;
        forcesAndDamageScript.doExplosionDamageAndForce();
    }
    
	void Update () {
        if (StaticAttached)
        {
            transform.position = myAttachedPosition;
        }
	}
}
