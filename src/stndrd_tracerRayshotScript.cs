using UnityEngine;

/// <summary>
/// Tracer that moves itself each frame and finds hits by sphere-casting along the path covered
/// since the last frame, so fast shots cannot skip past thin colliders.
/// </summary>
public class stndrd_tracerRayshotScript : MonoBehaviour 
{
	[System.NonSerialized]
	public bool isEnabled = false;
	private float currntlifetime= 0.0f;
	private Vector3 projectileDirection = new Vector3(0.0f, 0.0f, 0.0f);
	[System.NonSerialized]
	public float projectile_ShotSpeed = 120.0f;
	
	[System.NonSerialized]
	public float shotLifeTime = 2.0f;
	
	private bool toDestroy = false;
	
	public LineRenderer myTrail = null;
	private Vector3 myStartPos = new Vector3();
	
	public Transform myTrans;
	private Rigidbody myRigidbody;					// ref to the bullet rigidbody
	private GameObject myGameObject;				// ref to the bullets gameobject
	public Renderer myRenderer;
	private Vector3 initialScale = new Vector3();
	
	private float trailDissolveValue = 1.0f;
	
	private GameObject ServerManagement_Object;
	[System.NonSerialized]
	public _NetworkServerEvents_Script SERVERManagement_Script;		// ref the server script so we know who has been hit

	public proj_bulletCollisionEffects bulletCollisionsScript;		// ref sent from the shooter script to determine what damage to cause to the person it hits
	 
	public NetworkViewID shot_ownerViewID;
	public LayerMask mLayerMask;
	public RaycastHit mLastHit = new RaycastHit();
	[System.NonSerialized]
	public int shotDamage = -1;// sets what damage this bullet will do to the object it collides with
	
	[System.NonSerialized]
	public float projectile_Size = 10.0f;
	[System.NonSerialized]
	public float projectile_ScaleMax = 100.0f;
	
	private Vector3 myLastPos = new Vector3();
	
	void Start()
	{
		projectileDirection = myTrans.forward * projectile_ShotSpeed;//amount of velocity the bullet has to travel
	}
	
	// set the main variables to the correct values to reset this object (returns it to the correct setup to be able to be used again from scratch)
	public void reset(Vector3 origin) 
	{
 		// The scale is captured only on the first reset, so a pooled shot that is reused does not
 		// inherit the shrunken scale of its last flight.
 		if (initialScale.magnitude == 0.0f)
		{
			initialScale = myTrans.localScale;
		}
		
		// turn the renderer off so it cannot be seen
		renderer.enabled = false;
		// Layer 10 is the layer a fresh shot sits on until it has been fired again.
		gameObject.layer = 10;
		toDestroy = false;
		isEnabled = false;
		currntlifetime = 0.0f;
		
		// change the scale of the mesh back to the initial size
		myTrans.localScale = initialScale;
		// sets how fast the projectile should travel in edit
		projectileDirection = myTrans.forward * projectile_ShotSpeed;//amount of velocity the bullet has to travel
		// The cast starts from the given origin rather than the transform, so the first frame also
		// checks the gap between the muzzle and the shot.
		myLastPos = origin;
		myStartPos = myTrans.position;// v3.304 - end point of trail
		
		if (myTrail != null)
		{
			// set the tracer position to match the first starting point, the rest will be setup in update
			myTrail.SetPosition(1, myStartPos);
			myTrail.SetPosition(0, myStartPos);
			// 0 leaves the trail fully shown; the dissolve runs up towards 1 after a hit.
			trailDissolveValue = 0.0f;
	   	}
	}
	
	// updated once per frame
	void Update() 
	{
		if (toDestroy == false)
		{ 
			myRenderer.enabled = true;
			transform.Translate(projectileDirection * Time.deltaTime, Space.World);
			
			// The cast length is the distance moved this frame, e.g. 120 speed at 0.016 s gives
			// about 1.9 units.
			if (Physics.SphereCast(myLastPos, 0.05f, myTrans.forward, out mLastHit, Vector3.Distance(myTrans.position, myLastPos), mLayerMask))
			{
				// Set before the hit is handled so the shot stops moving and starts shrinking from
				// the next frame on.
				toDestroy = true;
				doCollision(mLastHit);
			}
			
			// Must follow the cast, or the next frame would sweep from the wrong start point.
			myLastPos = myTrans.position;
					
			
			if (myTrans.localScale.z < projectile_ScaleMax)
			{
				// scale the bullet so that it gets larger 
				myTrans.localScale = new Vector3(projectile_Size, projectile_Size, myTrans.localScale.z+(1500.0f*Time.deltaTime));
			}
		}
		else // toDestroy == true
		{
			if (myTrans.localScale.z > 0.1f)
			{
				myTrans.localScale -= new Vector3(0.0f, 0.0f, 1500.0f)*Time.deltaTime;
			}
			else
			{
				myTrans.localScale = new Vector3(0.0f, 0.0f, 0.1f);
			}
			
			// dissolve trail slowly
			trailDissolveValue = Mathf.Lerp(trailDissolveValue,1.0f,Time.deltaTime*2.0f);
		}
		
		currntlifetime += Time.deltaTime;
		// Lifetime disables the shot even when the fade after a hit has not finished.
		if (currntlifetime >= shotLifeTime)
		{
			gameObject.active = false;
		}
		
		if (toDestroy == true)
		{
		 	// Only once both the shrink and the trail fade are done does a hit shot switch itself
		 	// off.
		 	if (myTrans.localScale.z <= 0.1f && trailDissolveValue >= 1.0f)
			{
		 		gameObject.active = false;
			}
		}
		if (myTrail != null)
		{
			// The trail shader cutoff takes the dissolve value, so 1 hides the line fully.
			myTrail.material.SetFloat ("_Cutoff", trailDissolveValue);
				
			// update the tracer line each frame to match the object movement
			myTrail.SetPosition(1, myStartPos);
			myTrail.SetPosition(0, myTrans.position);
		}
	}
	
	private void doCollision(RaycastHit mLastHit)
	{
		// show the bullet hit effects at the collision point
		Vector3 pos = Camera.mainCamera.WorldToViewportPoint(myTrans.position);

		// check if the object is on screen so we dont do bullet hit effects for objects we cant see
		if ((pos.x > 0) & (pos.x < 1.0)  &  (pos.y > 0.0) &  (pos.y < 1.0))
		{
			bulletCollisionsScript.OnBulletHit(mLastHit.collider.name, mLastHit.point, mLastHit.normal);
		}
		
		GameObject tmpHit;
		tmpHit = mLastHit.transform.gameObject;
																
		// check which object was hit, and assign the necessary damage to the objects using its script
		if (SERVERManagement_Script != null)
		{
			// damage a character that was hit and is an actual person
			if(tmpHit.tag == "Player")
			{
				NetworkViewID objectViewID = tmpHit.networkView.viewID;
				SERVERManagement_Script.client_requestHit(shot_ownerViewID, shotDamage, objectViewID);
			}
			else if(tmpHit.tag == "SP_enemy")
			{
				tmpHit.GetComponent<ai_ExtBoT>().ai_client_request_Hit(shot_ownerViewID, shotDamage);	
			}
			else if (tmpHit.tag == "Vehicle")
			{
				NetworkViewID objectViewID = tmpHit.networkView.viewID;
				SERVERManagement_Script.client_requestVehicleHit(shot_ownerViewID, shotDamage, objectViewID);
			}
			else if(tmpHit.tag == "GameEquipment")
			{
				// DontRequireReceiver keeps equipment with no gotShot handler from raising an
				// error.
				tmpHit.SendMessage("gotShot", shot_ownerViewID, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
