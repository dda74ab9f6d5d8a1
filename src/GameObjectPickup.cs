/*
 * Configures a placed objective object for whichever game mode is running. Awake gathers scene
 * references, records the spawn pose, collects candidate control-point positions and creates a
 * hidden waypoint blip. initializeNewWeapon then reads the current mode and either turns the
 * object into that mode's flag, hill, node, control point or smoke marker, or destroys it. Both
 * methods use the fields set in Awake, so initializeNewWeapon must run after it. gameObjectID
 * decides which copies survive in each mode and, for team objects, their color and score slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameObjectPickup : MonoBehaviour
{
    /// <summary>
    /// A value of -1 marks the copy kept in single-object modes (single-flag CTF, KOTH, BCN). Other
    /// values are team slots: 0 is drawn red and every other value blue. In CON, the value plus one
    /// picks the point's name and position.
    /// </summary>
    public int gameObjectID = -1;
    //Game Type
    //CTF INFO
    [System.NonSerialized]
    public string currentGameType = "DM";
    [System.NonSerialized]
    public string typeOfGameObject = null;

    [System.NonSerialized]
    public GameObject objectiveBlip;
    public GameObject objectiveBlipPREF;

    public PlayerScript_main ownerScript;
    public NetworkViewID gameObjectOwnerNetID;
    [System.NonSerialized]
    public bool isTeamGame = false;

    //SHARED GAME OBJECT INFO ======================================================================
    //for CTF
    [System.NonSerialized]
    public GameObject GAMEMODE_ObjectModelType;
    
    public bool FlagAwayFromBase = false;
    public GameObject GameObject_FlagObj;
    //standalone flag capture zone object
    public GameObject GameObject_FlagCapZoneObj;
    public GameObject FlagCapZone;
    public ObjectiveScoreZone_Script CapZoneScript;

    //for CON
    private string[] controlPointNames = { "A", "B", "C" };
    /// <summary>
    /// setColors compares teamControl_Weight with this value and with its negative.
    /// </summary>
    [System.NonSerialized]
    public float ControlPointCaptureTime = 9f;
    public Texture2D[] CON_icns = new Texture2D[3];
    public float teamControl_Weight = 0f;

    //for KOTH
    public GameObject GameObject_HillObj;
    public int HillLocation = 0;
    public float HillPositionTime;

    //for ERAD
    public bool Armed;
    public float nodeTimerStamp = 0;

    [System.NonSerialized]
    public int NodeHealth = 50;
    [System.NonSerialized]
    public int NodeHealthMAX = 50;
    public GameObject GameObject_NodeObj;
    public eradNodeObject EradNodeRepScript;

    //for BCN
    public GameObject GameObject_SmokeObj;
    //END SHARED GAME INFO=========================================================================

    
    public Texture2D GeneralWaypointIcon;
    public Texture2D CTF_icn_Flag;

    //Clean-up
    public float pickupcleanupAndDestroyGOTime = 20f;
    public float pickupDestructionTime = 0;
    public int numPlayersStamp = 0;

    
    //NETWORK
    public float NET_defaultUPDATERATE = 0.3f;
    public float UPDATERATE = 0.1f;
    private float UpdateTimeStamp = 0;

    public string myGuiText = null;
    public GUIStyle tmpGUIStyle;
    public Color myGUIColor;

    public screen_wayPointArrow WayPointScript;
    public bool hasProgBar = false;
    
    //Weapons System REFFERENCE
    public GameObject weaponSystemPrefab;
    public weaponCore weaponSysScript;

    public Quaternion SpawnRotation;
    public Vector3 SpawnLocation;
    public Transform visualRep;
    public Transform myTrans;
    public Camera myGUICam;
    public Transform camTrans;

    public _globalGameSetup GAMEManagement_Script;
    public _NetworkMessagesScript MESSAGEManagementScript;
    public _NetworkManagement NETManagement_Script;
    public _NetworkServerEvents_Script SERVERManagement_Script;


    //possible Control Point locations
    public List<Vector3> possibleControlPoints = new List<Vector3>();

    public bool StartFunctionRAN = false;

    //Awake

    void Awake()
    {

        //collect the positions of all control point markers in the scene
        GameObject[] sceneObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        // The list keeps the order of the array FindObjectsOfType returns, and the CON branch
        // indexes it by gameObjectID + 1.
        foreach (GameObject go in sceneObjects)
        {
            if (go.name.StartsWith("controlPoint_GameMode"))
            {
                possibleControlPoints.Add(go.transform.position);
            }
        }
        
        myTrans = transform;

        // Without a main camera, myGUICam and camTrans stay null.
        if (Camera.mainCamera != null)
        {
            myGUICam = Camera.mainCamera;
            camTrans = myGUICam.transform;
        }

        //initialize
        GAMEManagement_Script = GameObject.Find("_GlobalGameSetup").GetComponent<_globalGameSetup>();
        NETManagement_Script = GAMEManagement_Script.NETManagement_Script;
        weaponSysScript = GAMEManagement_Script.weaponSysScript;

        SERVERManagement_Script = GAMEManagement_Script.SERVERManagement_Script;
        MESSAGEManagementScript = GAMEManagement_Script.MESSAGEManagementScript;

        // The spawn pose is captured before any mode moves the object; ERAD and CON later
        // overwrite SpawnLocation with their adjusted position.
        SpawnRotation = myTrans.rotation;
        SpawnLocation = myTrans.position;
        
        // The blip is created at the origin, then parented to this object, given the general
        // waypoint icon, scaled to 0.65 and hidden until something enables it.
        objectiveBlip = Instantiate(objectiveBlipPREF, Vector3.zero, Quaternion.identity) as GameObject;
        objectiveBlip.transform.parent = myTrans;
        objectiveBlip.renderer.material.mainTexture = GeneralWaypointIcon;
        objectiveBlip.transform.localScale = Vector3.one * 0.65f;

        objectiveBlip.SetActive(false);        

        tmpGUIStyle = GAMEManagement_Script.GUIstyle_Empty;
        WayPointScript = gameObject.GetComponent<screen_wayPointArrow>();
        WayPointScript.GAMEManagement_Script = GAMEManagement_Script;
        visualRep = myTrans.Find("visualRep");

        // Set last, so it becomes true only after every reference above has been assigned.
        StartFunctionRAN = true;
    }

    public void cleanupAndDestroyGO()
    {
        Destroy(gameObject);
        return;
    }

    /// <summary>
    /// Team color comes from the ID: 0 gives red, and any other value, including -1, gives blue.
    /// </summary>
    void setTeamColors()
    {
        if (gameObjectID == 0)
        {
            myGUIColor = Color.red;
        }
        else
        {
            myGUIColor = Color.blue;
        }
    }

    void setMarkerColor(Color color)
    {
        myGUIColor = color;
    }

    public void setColors(Color color)
    {
        myGUIColor = color;

        if (objectiveBlip != null)
        {
            objectiveBlip.renderer.material.color = color;
        }

        if (teamControl_Weight >= ControlPointCaptureTime)
        {
            myGUIColor = color;
        }
        else if (teamControl_Weight <= -ControlPointCaptureTime)
        {
            myGUIColor = color;
        }
    }

    /// <summary>
    /// Moves the object to layer 29, removes its collider and freezes its rigidbody so it neither
    /// falls nor gets pushed; KOTH and ERAD use this.
    /// </summary>
    void removeCollision()
    {
        gameObject.layer = 29;
        Destroy(collider);

        rigidbody.isKinematic = true;
        rigidbody.useGravity = false;
    }

    
    
    
    /// <summary>
    /// Reads the active mode from the mode table and sets up this object's role for it. Each branch
    /// returns right after destroying a copy the mode does not use, so no further setup runs on
    /// that object.
    /// </summary>
    public void initializeNewWeapon()
    {
        currentGameType = GAMEManagement_Script.MODESManagementScript.gameModeArray[GAMEManagement_Script.currentGameMode].Type;
        // isTeamGame is only ever set to true here and never cleared.
        if (GAMEManagement_Script.MODESManagementScript.gameModeArray[GAMEManagement_Script.currentGameMode].teamGame)
        {
            isTeamGame = true;
        }


        //set description, blip colors, 
        if (currentGameType == "CTF")
        {
            typeOfGameObject = "Flag";
            myGuiText = typeOfGameObject;
            setTeamColors();

            //Check to see if the GameObj should spawn, depending on the number of flags.
            if (GAMEManagement_Script.MATCH_NumOfFlags == "single" & gameObjectID != -1)
            {
                cleanupAndDestroyGO();
                return;
            }
            if (GAMEManagement_Script.MATCH_NumOfFlags == "double" & gameObjectID == -1)
            {
                cleanupAndDestroyGO();
                return;
            }


            GAMEMODE_ObjectModelType = GameObject_FlagObj;

            // The capture zone spawns at this object's position but is parented to this object's
            // parent, so it stays put if this object moves. It gets the same ID, which ties it to
            // the same team.
            FlagCapZone = Instantiate(GameObject_FlagCapZoneObj, myTrans.position, GameObject_FlagCapZoneObj.transform.rotation) as GameObject;
            FlagCapZone.name = "ObjectiveCapZone";
            //give the cap zone the same parent as this gameObj
            FlagCapZone.transform.parent = myTrans.parent;
            CapZoneScript = FlagCapZone.GetComponent<ObjectiveScoreZone_Script>();
            CapZoneScript.gameObjectID = gameObjectID;
        }
        else if (currentGameType == "KOTH")
        {
            typeOfGameObject = "Hill";
            myGuiText = typeOfGameObject;
            setMarkerColor(Color.yellow);
            //Remove the collider and freeze the rigidbody
            removeCollision();

            //clean up the GameObj. For a KOTH, there is only one.
            if (gameObjectID != -1)
            {
                cleanupAndDestroyGO();
                return;
            }

            // The trigger child is removed as well, so the hill keeps no collider or trigger area
            // at all.
            Destroy(myTrans.Find("triggerArea").gameObject);
            GAMEMODE_ObjectModelType = GameObject_HillObj;
        }
        else if (currentGameType == "ERAD")
        {

            // ERAD keeps only team copies; each one becomes a node for the team at gameObjectID.
            if (gameObjectID == -1)
            {
                cleanupAndDestroyGO();
                return;
            }
            removeCollision();
            hasProgBar = true;
            setTeamColors();

            //create node metrics
            NodeHealth = NodeHealthMAX;
            // The node is raised one unit before SpawnLocation is updated, so the stored spawn
            // includes the offset.
            myTrans.position = new Vector3(myTrans.position.x, myTrans.position.y + 1.0f, myTrans.position.z);
            SpawnLocation = myTrans.position;
            typeOfGameObject = "Node";
            myGuiText = typeOfGameObject;

            //set the team score on the server
            if (Network.isServer)
            {
                // On the server, the node's team score starts at its full health of 50, with
                // gameObjectID used as the team index.
                GAMEManagement_Script.SCOREManagement_Script.GAME_teamsScore[gameObjectID] = NodeHealth;
            }
            
            GAMEMODE_ObjectModelType = GameObject_NodeObj;

        }
        else if (currentGameType == "CON")
        {

            // Both lookups use gameObjectID + 1: -1 becomes point A at the first collected marker,
            // 0 becomes B, and 1 becomes C. The marker list must hold at least gameObjectID + 2
            // entries.
            typeOfGameObject = controlPointNames[gameObjectID + 1];
            myGuiText = typeOfGameObject;
            WayPointScript.WayPointLabel = typeOfGameObject;
            hasProgBar = true;

            myTrans.position = possibleControlPoints[gameObjectID + 1];

            SpawnLocation = myTrans.position;

            GAMEMODE_ObjectModelType = GameObject_SmokeObj;
            //make sure the collider isn't too tall
            myTrans.Find("triggerArea").localScale = new Vector3(0.4f, 0.4f, 0.4f);
            // The rigidbody is removed outright so physics cannot move the point off its marker
            // position.
            Destroy(rigidbody);
        }
        else if (currentGameType == "BCN")
        {
            typeOfGameObject = "Smoke";
            myGuiText = typeOfGameObject;
            setMarkerColor(Color.yellow);

            if (gameObjectID != -1)
            {
                cleanupAndDestroyGO();
                return;
            }

            GAMEMODE_ObjectModelType = GameObject_SmokeObj;

        }
        else
        {
            // Any mode not matched above has no use for this object, so it is destroyed.
            cleanupAndDestroyGO();
        }
    }
}
