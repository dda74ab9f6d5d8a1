/*
 * Lets a weapon pickup take its settings from the scene's global setup object and keep that state
 * in step across the legacy Unity network. WeaponPickup runs from Awake, before Start. It copies
 * the manager references, and on the server it rewrites a map weapon's typeOfWeapon to suit the
 * match's item setting. WeaponPickupScript's Start reads those references, records the spawn ammo
 * and pose, and builds the visible model. On the server, Update then drives respawn, the removal
 * of dropped weapons and the physics sync. RPCs carry changes to typeOfWeapon, weapon_WasTaken and
 * the model to the other peers.
 */
using System;
using UnityEngine;


public class WeaponPickup : MonoBehaviour
{
    /// <summary>
    /// Index into weapArray on both the weapons manager and weaponSysScript, so it must stay below
    /// their length.
    /// </summary>
    public int typeOfWeapon = 3;
    public int inClipAmmo = 0;
    public int extraAmmo = 0;
    public string weapName; // The name of the weapon.
    public bool isDropWeap = false; // Determines whether the way this pickup behaves.
    public bool isMapWeap = true; // Whether the pickup is a map-weapon, or whether it belongs to a player. (then it does NOT respawn)
    [NonSerialized]
    public Camera myGUICam; // Camera reference, used for rendering text on the screen from a 3d object.
    [NonSerialized]
    public float pickupDestructionTime = 0;
    public weaponCore weaponSysScript;
    public bool GAME_isDEDICATED = false;
    public _globalGameSetup GAMEManagement_Script;
    public weapons_manager WEAPONManagement_Script;
    public pickupsManager PICKUPSManagementScript;
    public _NetworkServerEvents_Script SERVERManagement_Script;
    public _NetworkManagement NETManagement_Script;

    [NonSerialized]
    public float NET_defaultUPDATERATE = 0.2f;

    //----------------------------
    // generic functions!
    //-----------------------------

    public void initializeNewWeapon()
    {

        // Other pickups rely on GAMEManagement_Script having been assigned before this runs,
        // because the next line reads it unconditionally.
        if (isMapWeap || isDropWeap)
        {
            GAMEManagement_Script = GameObject.Find("_GlobalGameSetup").gameObject.GetComponent<_globalGameSetup>();
        }
        

        // In a "GUN" game mode the pickup is destroyed. Destroy is deferred, so the return is what
        // stops the reference copying and type rewriting below.
        if (GAMEManagement_Script.MODESManagementScript.gameModeArray[GAMEManagement_Script.currentGameMode].Type == "GUN")
        {
                Destroy(this.gameObject);
                return; // don't run any of the below code!
        }

        // These copies are what Start, Update and the RPC handlers read, so this method must run
        // before them.
        WEAPONManagement_Script = this.GAMEManagement_Script.WEAPONManagement_Script;
        PICKUPSManagementScript = this.GAMEManagement_Script.PICKUPSManagementScript;
        SERVERManagement_Script = this.GAMEManagement_Script.SERVERManagement_Script;
        NETManagement_Script = this.GAMEManagement_Script.NETManagement_Script;
        GAME_isDEDICATED = GAMEManagement_Script.GAME_isDEDICATED;
        weaponSysScript = this.GAMEManagement_Script.weaponSysScript;
        
        
        // Match settings can only be handled serverside. Do it for serverside-only, after load!
        if (Network.isServer && this.isMapWeap == true)
        {

            // Each match setting is compared as an exact string, so at most one branch applies.
            // Inside a branch, no new value is tested again by a later if, so each type is
            // remapped at most once. Types with no matching if keep their value.
            if(GAMEManagement_Script.MATCH_ItemsOnMap == "duals")
            {
            // Example for "duals": a pickup placed as 4 becomes 1, while a 10 falls through every
            // test and stays 10.
            if(this.typeOfWeapon == 2){
                this.typeOfWeapon = 0; 
            }
            if(this.typeOfWeapon == 3){
                this.typeOfWeapon = 10; 
            }
            if(this.typeOfWeapon == 4){
                this.typeOfWeapon = 1; 
            }
            if(this.typeOfWeapon == 5){
                this.typeOfWeapon = 1; 
            }
            if(this.typeOfWeapon == 6){
                this.typeOfWeapon = 1; 
            }
            if(this.typeOfWeapon == 7){
                this.typeOfWeapon = 10; 
            }
            if(this.typeOfWeapon == 11){
                this.typeOfWeapon = 10; 
            }
            if(this.typeOfWeapon == 12){
                this.typeOfWeapon = 10; 
            }
            } 
            if(GAMEManagement_Script.MATCH_ItemsOnMap == "light weapons")
            {
            if(this.typeOfWeapon == 3){
                this.typeOfWeapon = 2; 
            }
            if(this.typeOfWeapon == 4){
                this.typeOfWeapon = 2; 
            }
            if(this.typeOfWeapon == 5){
                this.typeOfWeapon = 1; 
            }
            if(this.typeOfWeapon == 6){
                this.typeOfWeapon = 1; 
            }
            if(this.typeOfWeapon == 7){
                this.typeOfWeapon = 0; 
            }
            if(this.typeOfWeapon == 11){
                this.typeOfWeapon = 10; 
            }
            if(this.typeOfWeapon == 12){
                this.typeOfWeapon = 2; 
            }
            }
            // The next settings force every map weapon to one type, whatever was placed in the
            // scene.
            if(GAMEManagement_Script.MATCH_ItemsOnMap == "shotguns")
            {
                this.typeOfWeapon = 5;
            }
            if(GAMEManagement_Script.MATCH_ItemsOnMap == "plasma swords")
            {
                this.typeOfWeapon = 12;
            }
            if(GAMEManagement_Script.MATCH_ItemsOnMap == "combat rifles")
            {
                this.typeOfWeapon = 7;
            }
            if(GAMEManagement_Script.MATCH_ItemsOnMap == "sniper rifles")
            {
                this.typeOfWeapon = 3;
            }
            if(GAMEManagement_Script.MATCH_ItemsOnMap == "rifles")
            {
            if (this.typeOfWeapon == 0){
                this.typeOfWeapon = 7;
            } 
            if (this.typeOfWeapon == 1){
                this.typeOfWeapon = 7;
            } 
            if (this.typeOfWeapon == 2){
                this.typeOfWeapon = 7;
            } 
            if (this.typeOfWeapon == 4){
                this.typeOfWeapon = 3;
            } 
            if (this.typeOfWeapon == 5){
                this.typeOfWeapon = 7;
            } 
            if (this.typeOfWeapon == 6){
                this.typeOfWeapon = 3;
            } 
            if (this.typeOfWeapon == 11){
                this.typeOfWeapon = 3;
            } 
            if (this.typeOfWeapon == 12){
                this.typeOfWeapon = 3;
            }
            } 
            if(GAMEManagement_Script.MATCH_ItemsOnMap == "rockets")
            {
                this.typeOfWeapon = 11;
            }

            // make sure it's not a heavy weapon or a default weapon if we're setting it to random 
            if(GAMEManagement_Script.MATCH_ItemsOnMap == "random")
            {
                // -1 forces at least one draw. The integer Random.Range excludes its upper bound,
                // so draws fall in 0 to numOfWeaps-1, and 8 or 9 cause a redraw.
                typeOfWeapon = -1;                
                while(typeOfWeapon == -1 || typeOfWeapon == 8 || typeOfWeapon == 9){
                    typeOfWeapon = Mathf.Abs(UnityEngine.Random.Range(0, weaponSysScript.numOfWeaps));
                }
            }

        }
    }
}

public class WeaponPickupScript : WeaponPickup
{
    /// <summary>
    /// Ammo restored by every respawn, fixed in Start.
    /// </summary>
    private int SpawnClipAmmo;
    private int SpawnExtraAmmo;
    private Quaternion SpawnRotation;
    private Vector3 SpawnLocation;
    private GameObject currentWeaponModel;

    /// <summary>
    /// Seconds of accumulated ResetTime before a respawn. Start overwrites it on the server.
    /// </summary>
    public float weaponResetTime = 20;
    [NonSerialized]
    public bool weapon_WasTaken = false; // Bool to track when the weapon was picked up (so it won't respawn, but will disappear)
    private float weapResetDistance = 5; // do not reset if within close distance of spawnpoint?    
    /// <summary>
    /// Time.time after which the next positional RPC may be sent.
    /// </summary>
    private float UpdateTimeStamp = 0;

    private string myGuiText;

    Transform myTrans;


    GUIStyle tmpGUIStyle;
    /// <summary>
    /// Keeps Update idle until Start has filled in the spawn data and the model.
    /// </summary>
    bool StartFunctionRAN = false;
    /// <summary>
    /// Seconds counted while the weapon is displaced or taken; not the same as Time.time.
    /// </summary>
    private float ResetTime;


    void Awake()
    {
        // The name is extended with "_" and the weapon name in Start.
        this.name = "pckup_Weapon";
        myTrans = transform;
        initializeNewWeapon();

    }

    void Start()
    {
        if (Network.isServer)
        {

            if (isMapWeap == true || isDropWeap == true)
            {
                // A dropped weapon is destroyed by Update once this time passes. Map weapons never
                // read it.
                pickupDestructionTime = Time.time + WEAPONManagement_Script.weapArray[typeOfWeapon].respawnTime;
            }
            else
            {
                pickupDestructionTime = Time.time + 10;
            }

            if (GAMEManagement_Script.Game_isBOOTCAMP == false)
            {
                // Example: a respawnTime of 30 gives a reset after 31 seconds of accumulated
                // ResetTime. Bootcamp uses a fixed 5.
                weaponResetTime = WEAPONManagement_Script.weapArray[typeOfWeapon].respawnTime + 1f;
            }
            else
            {
                weaponResetTime = 5;
            }
        }
        
        // Client-side and dropweap protection
        if (inClipAmmo + extraAmmo == 0 && isMapWeap == true || isDropWeap == true)
        {

            // These values are what every respawn restores.
            SpawnClipAmmo = GAMEManagement_Script.WEAPONManagement_Script.weapArray[typeOfWeapon].weapClipSize;
            SpawnExtraAmmo = GAMEManagement_Script.WEAPONManagement_Script.weapArray[typeOfWeapon].weapMaxCarriedAmmo;
            inClipAmmo = SpawnClipAmmo;
            extraAmmo = SpawnExtraAmmo;
        }
        else
        {
            // Otherwise the ammo set on the pickup becomes its respawn ammo.
            SpawnClipAmmo = inClipAmmo;
            SpawnExtraAmmo = extraAmmo;
        }
        
        // Captured before any physics moves the pickup; respawn and the distance check both use
        // them.
        SpawnRotation = myTrans.rotation;
        SpawnLocation = myTrans.position;

        // Removes the pickup's own renderer so only the model built next is drawn.
        Destroy(renderer);
        morphWeaponVisualRep();

        weapName = GAMEManagement_Script.WEAPONManagement_Script.weapArray[typeOfWeapon].weapName;

        this.name = this.name + "_" + weapName;


        // Delayed so the label is set after the rest of Start has run.
        Invoke("hideInteractableMsg", 0.1f);

        tmpGUIStyle = GAMEManagement_Script.GUIstyle_Empty;
        myGUICam = Camera.mainCamera;
        StartFunctionRAN = true;
    }

    public void displayInteractableMsg()
    {
        myGuiText = "press [" + PlayerConfiguration.KeyUSE + "] to pickup " + "\n" + weapName;
    }
    public void hideInteractableMsg()
    {
        // A taken weapon keeps its empty label rather than showing its name again.
        if (weapon_WasTaken == false)
        {
            myGuiText = weapName;
        }
    }
    [RPC]
    void updateNewPlayers(int weaptype, bool weapon_WasTaken)
    {
        // Values from the network are range-checked before they are used to index weapArray.
        if (weaptype < 0 || weaptype >= weaponSysScript.numOfWeaps)
        {
            return;
        }
        this.typeOfWeapon = weaptype;
        weapName = GAMEManagement_Script.WEAPONManagement_Script.weapArray[typeOfWeapon].weapName;
        myGuiText = weapName;
        morphWeaponVisualRep();
        
        // The parameter shadows the field. rpc_removeWeapon_Global sets the field itself.
        if (weapon_WasTaken == true)
        {
            rpc_removeWeapon_Global();
        }

    }
    void OnNewPlayerConnect(NetworkViewID newPlayer)
    {
        // Skips a view owned by this peer.
        if (newPlayer.isMine == true)
        {
            return;
        }

        // if this is a dropped weapon, have the new player create it
        
            if (isMapWeap == false)
            {
                // Dropped weapons are not in the new player's scene, so the global manager has it
                // create one at the current pose. Map weapons already exist there and only need
                // their type and taken state.
                GAMEManagement_Script.networkView.RPC("createClientPickupEquipment", newPlayer.owner, this.networkView.viewID, this.transform.position, this.transform.rotation, typeOfWeapon);
            }
            else // if this is a map weapon, send a network update
            {
                this.networkView.RPC("updateNewPlayers", newPlayer.owner, typeOfWeapon, weapon_WasTaken);
            }
    }
    void morphWeaponVisualRep()
    {

        // Called again on respawn and type changes, so any old model is removed first.
        if (currentWeaponModel != null)
        {
            Destroy(currentWeaponModel);
        }

        // Unit scale makes the divisions below use 1, so the copied size is the model collider's
        // size times the model's local scale.
        this.transform.localScale = new Vector3(1, 1, 1);
        currentWeaponModel = Instantiate(weaponSysScript.weapArray[this.typeOfWeapon].weapModel, myTrans.position, myTrans.rotation) as GameObject;
        currentWeaponModel.transform.parent = myTrans;


        // A temporary collider on the model is only a way to measure it; it is destroyed once its
        // size and center are copied.
        BoxCollider newColl = currentWeaponModel.AddComponent("BoxCollider") as BoxCollider;
        BoxCollider boxsize = this.GetComponent("BoxCollider") as BoxCollider;

        // Example: a size.x of 0.4 on a model scaled 2 gives a pickup collider 0.8 wide. After the
        // 1.5 scale below, that is 1.2 in the parent's space.
        float a = newColl.size.x * currentWeaponModel.transform.localScale.x / myTrans.localScale.x;
        float b = newColl.size.y * currentWeaponModel.transform.localScale.y / myTrans.localScale.y;
        float c = newColl.size.z * currentWeaponModel.transform.localScale.z / myTrans.localScale.z;
        boxsize.size = new Vector3(a, b, c);



        float d = newColl.center.x * currentWeaponModel.transform.localScale.x / myTrans.localScale.x;
        float e = newColl.center.y * currentWeaponModel.transform.localScale.y / myTrans.localScale.y;
        float f = newColl.center.z * currentWeaponModel.transform.localScale.z / myTrans.localScale.z;
        boxsize.center = new Vector3(d, e, f);
        Destroy(newColl);

        
        // The scale is applied after the collider is sized, so the model and its trigger grow
        // together.
        this.myTrans.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        


        BoxCollider possCollider = transform.collider as BoxCollider;
        BoxCollider visualCollider = currentWeaponModel.transform.collider as BoxCollider;
        if (possCollider != null && visualCollider != null)
        {
            possCollider = visualCollider;
        }

    }
    [RPC]
    void rpc_removeWeapon_Global()
    {
        // Shared by the server and clients. While it is true, Update keeps counting toward a
        // respawn and stops sending positional updates.
        weapon_WasTaken = true;
        Destroy(currentWeaponModel);
        currentWeaponModel = null;
        myGuiText = string.Empty;
        // With collisions, gravity and dynamics off, the empty pickup stays put and can't be
        // touched or triggered until respawn.
        rigidbody.detectCollisions = false;
        rigidbody.useGravity = false;
        rigidbody.isKinematic = true;
    }

    /// <summary>
    /// Runs locally first, then on every other peer, so the server's state changes before it
    /// broadcasts.
    /// </summary>
    public void hide_mapWeapon()
    {
        rpc_removeWeapon_Global();
        this.networkView.RPC("rpc_removeWeapon_Global", RPCMode.Others);
    }

    [RPC]
    void rpc_respawnWeapon_Global(Vector3 SpawnLocation, Quaternion SpawnRotation)
    {

        this.inClipAmmo = this.SpawnClipAmmo;
        this.extraAmmo = this.SpawnExtraAmmo;
        myTrans.position = SpawnLocation;
        myTrans.rotation = SpawnRotation;
        morphWeaponVisualRep();
        myGuiText = weapName;
        
        // Undoes everything rpc_removeWeapon_Global switched off.
        rigidbody.detectCollisions = true;
        rigidbody.useGravity = true;
        rigidbody.isKinematic = false;
    }
    void OnTriggerEnter(Collider TriggerObj)
    {
        if (Network.isServer)
        {

            // Falling into a death zone hides a map weapon until it respawns, but removes a
            // dropped weapon from every peer.
            if (TriggerObj.name == "DeathZone")
            {
                if (isMapWeap)
                {
                    hide_mapWeapon();
                }
                else
                {
                    Network.Destroy(this.networkView.viewID);
                }
            }
        }
    }
    void Update()
    {
        if (StartFunctionRAN == true)
        {

            if (Network.isServer) // called serverside only
            {

                if (isMapWeap == true)
                {
                    // start counting DOWN from when the weapon is taken to respawn
                    if (Vector3.Distance(myTrans.position, SpawnLocation) > weapResetDistance || weapon_WasTaken)
                    {
                        ResetTime += Time.deltaTime;
                    }
                }

                // if time's up...
                if (ResetTime > weaponResetTime)
                {
                    // Clearing the flag here restarts positional updates below.
                    ResetTime = 0f; // reset the counter, don't stack extra time up
                    weapon_WasTaken = false;
                    rpc_respawnWeapon_Global(SpawnLocation, SpawnRotation);
                    // The server applies the respawn to itself, then sends it to the other peers.
                    this.networkView.RPC("rpc_respawnWeapon_Global", RPCMode.Others, SpawnLocation, SpawnRotation);
                }


                // Destroy all dropped weapons
                if (isMapWeap == false && Time.time > pickupDestructionTime)
                {
                    Network.Destroy(this.networkView.viewID);
                }

                // Update TimeStamp
                if (weapon_WasTaken == false && Time.time > UpdateTimeStamp)
                {
                    // Sends at most once per NET_defaultUPDATERATE (0.2 s) while the weapon is
                    // present.
                    this.networkView.RPC("send_PositionalUpdate", RPCMode.Others, rigidbody.position, rigidbody.rotation, rigidbody.velocity, rigidbody.angularVelocity);
                    UpdateTimeStamp = Time.time + NET_defaultUPDATERATE;
                }
                    
            }
        }
    }

    [RPC]
    void global_gameEquipmentMovementUpdate(Vector3 equipPos, Quaternion equipRot, Vector3 expPos, float expPower, float expRadius)
    {
        // Clears the motion, then snaps to the sent pose so the impulse starts from the same state
        // on each peer.
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
        rigidbody.position = equipPos;
        rigidbody.rotation = equipRot;

        // VelocityChange ignores mass, and the upward modifier is 1. Example: an expPower of 300
        // becomes a 20 force.
        rigidbody.AddExplosionForce(expPower / 15, expPos, expRadius, 1, ForceMode.VelocityChange);
    }

    [RPC]
    void send_PositionalUpdate(Vector3 pos, Quaternion rot, Vector3 velocity, Vector3 angularVelocity, NetworkMessageInfo info)
    {
        // A taken weapon has no model, and its frozen body ignores late updates.
        if (currentWeaponModel != null)
        {
            rigidbody.position = pos;
            rigidbody.rotation = rot;
            rigidbody.velocity = velocity;
            rigidbody.angularVelocity = angularVelocity;

        }
    }




}
