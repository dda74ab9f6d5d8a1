using UnityEngine;

/// <summary>
/// Physics-driven tracer whose hits come from rigidbody collisions instead of casts.
/// </summary>
public class stndrd_tracerShotScript : MonoBehaviour
{
	public bool isEnabled = false;
	private Vector3 projectileDirection = new Vector3(0.0f, 0.0f, 0.0f);
	public float projectile_ShotSpeed = 120.0f;
	private float currntlifetime= 0.0f;
	
	public float shotLifeTime = 0.7f;
	
	private bool toDestroy = false;
	
	private Vector3 initialScale = new Vector3();
	
	private GameObject ServerManagement_Object;
	public _NetworkServerEvents_Script serverManagement_Script;
	
	public NetworkViewID shot_ownerViewID;
	
	public float projectile_Size = 10.0f;
	public float projectile_ScaleMax = 100.0f;
	
	public Vector3 defaultScale = new Vector3();
	public float scaleSpd = 1000.0f;
	public float tracerScale = 5.0f;
	private float scaleDwnSpd = 100.0f;
	
	public bool hasTrail = false;
	public GameObject myTrail = null;
	
	private Transform myTransform;
	private Rigidbody myRigidbody;					// ref to the bullet rigidbody
	private GameObject myGameObject;				// ref to the bullets gameobject
	private Renderer myRenderer;
	
	public proj_bulletCollisionEffects bulletCollisionsScript;		// ref sent from the shooter script to determine what damage to cause to the person it hits
	
	Vector3 myTmpScale = new Vector3();
	
	// set references at the beginning
	void Awake()
	{
		myGameObject = gameObject;
		myRigidbody = rigidbody;
		myRenderer = renderer;
	}
	
	// Use this for initialization
	void Start () 
	{	
		// A shot with a trail is destroyed outright after its lifetime rather than only switched
		// off.
		if (hasTrail == true)
		{	
			myTrail = Instantiate(myTrail, this.transform.position, Quaternion.identity) as GameObject;
			Destroy(myTrail, shotLifeTime);
			Destroy(gameObject, shotLifeTime);
		}
		
		// Only a shot flagged as enabled at start looks up the server script, which the hit
		// reports below need.
		if(isEnabled == true)
		{
			ServerManagement_Object = GameObject.Find("_GlobalGameSetup");
			serverManagement_Script = ServerManagement_Object.GetComponent<_NetworkServerEvents_Script>();
		}
	}
	
	void OnEnable()
	{
	}
	
	// make the model visible and move the collision layer to allow colissions to occur
	void goVisible()
	{
		myRenderer.enabled = true;
		myGameObject.layer = 11;
	}
	
	// set the main variables to the correct values to reset this object (returns it to the correct setup to be able to be used again from scratch)
	public void reset() 
	{
		// References are fetched again here because reset can run before Awake has set them.
		myGameObject = gameObject;
		myRigidbody = rigidbody;
		myRenderer = renderer;
		myTransform = transform;
		
 		if (initialScale.magnitude == 0.0f)
		{
			initialScale = myTransform.localScale;
		}
				
		// turn the renderer off so it cannot be seen
		renderer.enabled = false;
		gameObject.layer = 10;
		toDestroy = false;
		isEnabled = false;
		currntlifetime = 0.0f;
		
		// Velocity is cleared before the new force so a reused shot does not add its old speed.
		myRigidbody.velocity = Vector3.zero;
		
		// change the scale of the mesh back to the initial size
		myTransform.localScale = initialScale;
		
		// sets how fast the projectile should travel in edit
		projectileDirection= myTransform.forward * projectile_ShotSpeed;//amount of velocity the bullet has to travel
		// VelocityChange sets the speed directly, ignoring mass.
		myRigidbody.AddForce(projectileDirection, ForceMode.VelocityChange);
	}

	// physics update once per single physics update tick
	void FixedUpdate()
	{
	}
	
	// updated once per frame
	void Update() 
	{
		if (toDestroy == false)
		{
			if (myTransform.localScale.z < projectile_ScaleMax)
			{
				// scale the bullet so that it gets larger 
				myTransform.localScale += new Vector3(projectile_Size, projectile_Size, scaleSpd)*Time.deltaTime;
			}
		}
		else // toDestroy == true
		{
			if (myTransform.localScale.z > 0.1f)
			{
				myTransform.localScale -= new Vector3(0.0f, 0.0f, scaleDwnSpd)*Time.deltaTime;
			}
		}
		
		// The shot stays hidden and on layer 10 for its first 0.03 s, then turns visible and moves
		// to layer 11 for collisions.
		if (currntlifetime >= 0.03f)
		{
			goVisible();
		}
		
		if (currntlifetime >= shotLifeTime)
		{
			inovDestroy();
		}

		if (toDestroy == true)
		{
		 	if (myTransform.localScale.z <= 0.1f)
			{
		 		inovDestroy();
			}
		}
		
		// Time is added after the checks, so the lifetime test sees the previous frame's total.
		currntlifetime += Time.deltaTime;
		if (hasTrail == true)
		{
			// update the trail position to follow the bullet but not rotate with its direction
			myTrail.transform.position = myTransform.position;
		}
	}
	
	void inovDestroy()
	{
		myRigidbody.velocity = Vector3.zero;
		gameObject.active = false;
		
		//turn off the trail object if it has one
		if (hasTrail == true)
		{
			myTrail.renderer.enabled = false;
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		GameObject tmpObject = collision.gameObject;
		// Any collision starts the shrink, even against objects that take no damage.
		toDestroy = true;
									
		// check which object was hit, and assign the necessary damage to the objects using its script
		if(tmpObject.tag == "Player")
		{
			NetworkViewID objectViewID = collision.gameObject.networkView.viewID;
			if(isEnabled == true)
			{
				// This shot always reports 0 damage.
				serverManagement_Script.client_requestHit(shot_ownerViewID, 0, objectViewID);
			}
		}
		else if (tmpObject.tag == "Vehicle")
		{
			NetworkViewID objectViewID = collision.gameObject.networkView.viewID;
			if(isEnabled == true)
			{
				serverManagement_Script.client_requestVehicleHit(shot_ownerViewID, 0, objectViewID);
			}
		}
		// these objects don't move and so require a bit more complex collisions detections, which descide the result server side
		else if(Network.isServer == true && tmpObject.tag == "GameEquipment")
		{
			tmpObject.SendMessage("gotShot", SendMessageOptions.DontRequireReceiver);
		}
	}
}
