/*
 * Drives a dropped support pod. initData wires in the shared managers, spawns a placement marker
 * at the target and lifts the object 20 units. On the server, a two-second timer then broadcasts
 * GLOBAL_Activated, so every peer enables physics and pushes the pod down. The collision check
 * settles the pod on first contact with a non-networked surface, server-side damage removes it
 * over the network when its health runs out, and OnGUI draws a label and health bar at the marker
 * position.
 */
using UnityEngine;
using System.Collections;

public class supportObject : MonoBehaviour
{
	public float myEMPTime;
	public int dropType;
    public string myGuiText;
    public ParticleSystem empVFX;
	public Transform myTrans;
	public Camera myGUICam;
	public GUIStyle tmpGUIStyle;
	
	public bool initialized;
	public float rigidbodySpeed;
	public float myHealth = 1000.0f;
	public NetworkViewID ownerViewID;
	
	
	public _globalGameSetup GAMEManagement_Script;
	public ExtractionGameManager EXTScript;
	public pickupsManager PICKUPSManagementScript;
	public _NetworkServerEvents_Script SERVERManagement_Script;
	public weapons_manager WEAPONSManagerScript;
	
	public GameObject placementMarker;
	private Vector3 placementMarkerPosition;
	public GameObject supportPodObject;
	public string defaultName;
	public bool hasDropped;
	
	void Start()
	{
		if(empVFX != null)
		{
			empVFX.enableEmission = false;
		}
		
		myGUICam = Camera.mainCamera;
	}
	
	/// <summary>
	/// placementMarker holds a prefab on entry and is replaced with the spawned instance. Its
	/// position is stored separately because the instance is destroyed on landing, while OnGUI
	/// still needs that point.
	/// </summary>
	public void initData(_globalGameSetup Script, NetworkViewID viewID, NetworkViewID owner, int type)
	{
		GAMEManagement_Script = Script;
        SERVERManagement_Script = Script.SERVERManagement_Script;
        PICKUPSManagementScript = Script.PICKUPSManagementScript;
        WEAPONSManagerScript = Script.WEAPONManagement_Script;
		tmpGUIStyle = Script.GUIstyle_Empty;
		ownerViewID = owner;
		networkView.viewID = viewID;
		dropType = type;
		if(Network.isServer)
		{
			StartCoroutine("timer_WaitForDrop");
		}
        myGuiText = defaultName + " incomming!";
        placementMarker = Instantiate(placementMarker, myTrans.position, Quaternion.identity) as GameObject;
        placementMarkerPosition = placementMarker.transform.position;
		
		myTrans.position = myTrans.position + new Vector3(0,20,0);
		
	}
	
	void timedNetDestruction()
	{
		Network.Destroy(networkView.viewID);
	}
	
	/// <summary>
	/// Once health reaches zero or below, buffered RPCs for this view are removed before the
	/// network destroy, so they are not replayed afterward.
	/// </summary>
	public void SERVER_dealInstantDamage(NetworkViewID attckrID, float dmg)
	{
		//calc damage
		myHealth -= dmg;
		
		//check for death
		if(myHealth <= 0)
		{
			//remove rpc's
			Network.RemoveRPCs(networkView.viewID);

			//call timer
			timedNetDestruction();

		}
	}
	
	[RPC] void updateHealth_Global(float health)
	{
		//update health
		myHealth = health;
	}
	
	void getEMPd(float time)
	{
		if(Network.isServer && empVFX != null)
		{
			networkView.RPC("getEMPd_GLOBAL", RPCMode.All, time);
		}
	}
	
	/// <summary>
	/// Started only on the server; after 2 seconds, every peer, the server included, runs
	/// GLOBAL_Activated.
	/// </summary>
	IEnumerator timer_WaitForDrop()
	{
		yield return new WaitForSeconds(2f);
		networkView.RPC("GLOBAL_Activated", RPCMode.All);

	}
	
	/// <summary>
	/// Adds a downward acceleration of 90 each time it is called.
	/// </summary>
	public void ApplyDropForce()
	{
        rigidbody.AddForce(-Vector3.up * 90.0f, ForceMode.Acceleration);
	}
	
	[RPC] void GLOBAL_Activated()
	{
		if(Network.isServer)
		{
		}
		
		collider.enabled = true;
		rigidbody.isKinematic = false;
		supportPodObject.SetActive(true);
		ApplyDropForce();
	}
	
	
	/// <summary>
	/// Returns true only for the first contact with an object that has no networkView. That landing
	/// removes the rigidbody, drops the incoming wording from the label and destroys the marker.
	/// Before landing, a networked object is excluded from further collisions with the pod, the
	/// pod's current speed is recorded, and it is pushed down again.
	/// </summary>
	public bool CheckForDeployableCollision(GameObject colObj)
	{
		bool status = false;
		//land on terrain
		if(colObj.networkView == null)
		{
			if(!initialized)
			{
				initialized = true;
                Destroy(rigidbody);

                myGuiText = defaultName;

                Destroy(placementMarker);
				
				status = true;
				
			}
		}
		//hit a networked object
		else
		{
			if(!initialized)
			{
				Physics.IgnoreCollision(colObj.collider, collider);
				rigidbodySpeed = rigidbody.velocity.magnitude; 
				ApplyDropForce();
			}
		}
		
		return status;
	}
	
	
	/// <summary>
	/// Does nothing until initData has set the server events reference. Damage depends on the other
	/// object's tag; another support object takes 999999, which is enough to destroy one at full
	/// health of 1000.
	/// </summary>
	public void handleCollisionDamage(GameObject colObj)
	{
		if(SERVERManagement_Script != null)
		{
			if(colObj.networkView != null)
			{
				if(colObj.tag == "Player")
				{
					SERVERManagement_Script.SERVER_dealInstantDamage_player(ownerViewID, colObj.networkView.viewID, 15, 75.0f);
				}
				else if(colObj.tag == "SP_enemy")
				{
					colObj.GetComponent<ai_ExtBoT>().ai_SERVER_dealInstantDamage(ownerViewID, 15, 100.0f);
				}
				else if(colObj.tag == "GameSupport")
				{
					colObj.GetComponent<supportObject>().SERVER_dealInstantDamage(ownerViewID, 999999.0f);
				}
			}
		}
	}

	void OnNewPlayerConnect(NetworkViewID newPlayer)
	{
		if(newPlayer.isMine)
		{
			return;
		}
	}
	
	void OnGUI()
	{
		
		Vector3 worldPos = myGUICam.WorldToScreenPoint(placementMarkerPosition);
		
		tmpGUIStyle.alignment = TextAnchor.MiddleCenter;
		float screenHeight = Screen.height;
		float screenWidth = Screen.width;
			
		if(myGuiText != string.Empty && worldPos.x > 0 && worldPos.x < screenWidth && worldPos.y > 0 && worldPos.y < screenHeight)
		{
			// screenHeight - worldPos.y turns screen coordinates into GUI coordinates, whose y
			// grows downward. Sizes scale with screen height, so the label is half the screen
			// height wide and centred on the marker.
			Rect tmpRect = new Rect(worldPos.x - 0.25f*screenHeight, screenHeight - worldPos.y -0.025f*screenHeight, 0.5f*screenHeight, 0.05f*screenHeight);
			//label
			ScriptExtensions.customLabel(tmpRect, myGuiText, Mathf.FloorToInt(0.017f * screenHeight), tmpGUIStyle);
			//box
			tmpRect = new Rect(worldPos.x - 0.05f*screenHeight, screenHeight - worldPos.y +0.01f*screenHeight, 0.1f*screenHeight, 0.01f*screenHeight);   
            ScriptExtensions.belnetecGuiBox(tmpRect, GAMEManagement_Script.tex_pixelWhite, Color.black);
            //inside bar
            tmpRect.width = myHealth * 0.001f * tmpRect.width;
            ScriptExtensions.belnetecGuiBox(tmpRect, GAMEManagement_Script.tex_pixelWhite, Color.white);
		}
	}
}
