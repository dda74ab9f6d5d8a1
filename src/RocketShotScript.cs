/*
 * Networked rocket driven by a constant forward force on its rigidbody, with a trail spawned as a
 * separate particle object and an explosion run through the exp_ExplosionForce on the same object.
 * Impacts are decided only on the server, which broadcasts doGlobal_explosion to all peers and
 * then destroys the network object; EMP and teleport effects are likewise applied locally and
 * mirrored by RPC. damageDealingOwner and GAMEManagement_Script must be assigned before Start,
 * which reads both. Positional updates from the network are stored newest-first in a fixed buffer.
 */
using UnityEngine;

/*
* Shot Script that uses rigidbody for movement.
*/
public class RocketShotScript : MonoBehaviour
{
    public PlayerScript_main damageDealingOwner;
    private Vector3 projectileDirection = new Vector3(0, 0, 0);
    private float shotSpeed = 1050f;
    public float shotLifeTime = 4f;
    private float currntlifetime;
    public float rcketExp_upForce;
    [System.NonSerialized]
    public float rcketExp_radius = 10f;
    public float rcketExp_power = 65f;
    public float rcketExp_vehiclePower = 1250f;
    public float rcketExp_size = 10f;
    public float fragDamageMultiplier = 20;
    private exp_ExplosionForce forcesAndDamageScript;

    /// <summary>
    /// Thrust magnitude divided by rigidbody mass, e.g. 1050 with a mass of 1.
    /// </summary>
    private float Accel;
    /// <summary>
    /// Distance covered from rest in Latency seconds under Accel (a·t²/2); with mass 1 on a client,
    /// 1050 × 0.0025² / 2 ≈ 0.0033 units.
    /// </summary>
    private float laggedPosition;
    private float lerpToUnlaggedPos;
    private bool unlaggedStarted;
    
    /// <summary>
    /// Clients halve this in Start; the server keeps Latency at its 0.005 default.
    /// </summary>
    public float NetworkLatency = 0.005f;
    private float Latency = 0.005f;

    public _globalGameSetup GAMEManagement_Script;
    private bool GAME_isDEDICATED;

    public GameObject rocketTrail;

    //REMOTE MOVEMENT VALUES
    private const int c_BufferCount = 20;
    public double m_InterpolationBackTime = 0.1;
    public double m_ExtrapolationLimit = 0.5;

    /// <summary>
    /// Received states, newest at index 0; only the first m_TimestampCount entries hold data.
    /// </summary>
    private State[] m_BufferedState = new State[c_BufferCount];
    private int m_TimestampCount;

    private float rocket_UpdateTimeStamp;
    private float rocket_UPDATERATE = 0.1f;

    //EMP STUFF
    public float myEMPTime;

    //RADAR STUFF
    public GameObject tmpBlip;
    public Transform radarOwner;
    public float radarRadius = 70f;
    private radarCameraScript RADARScript;

    //EXPLOSION STUFF
    public GameObject explosionVFXObj;

    /// <summary>
    /// One snapshot of the rigidbody's motion, stamped with the sender's network time.
    /// </summary>
    internal struct State
    {
        internal double timestamp;
        internal Vector3 pos, velocity;
        internal Quaternion rot;
        internal Vector3 angularVelocity;
    }


    void Start()
    {
        GAME_isDEDICATED = GAMEManagement_Script.GAME_isDEDICATED;
        projectileDirection = new Vector3(0, 0, shotSpeed);

        // The prefab reference is replaced by the spawned instance, which is not parented to the
        // rocket, so FixedUpdate moves it to the rocket each step.
        rocketTrail = Instantiate(rocketTrail, transform.position, Quaternion.identity) as GameObject;

        forcesAndDamageScript = GetComponent<exp_ExplosionForce>();
        // The explosion script credits its damage to this view ID, so damageDealingOwner needs a
        // network view.
        forcesAndDamageScript.ownerViewID = damageDealingOwner.networkView.viewID;

        if (!Network.isServer) Latency = NetworkLatency / 2;

        Accel = projectileDirection.magnitude / rigidbody.mass;
        laggedPosition = Accel * (Latency * Latency) / 2;
        lerpToUnlaggedPos = Time.time + 0.2f;

        // After 0.1 s collisions between the owner's collider and the rocket are switched back on.
        Invoke("AllowOwnerCollision", 0.1f);
    }

    void AllowOwnerCollision()
    {
        Physics.IgnoreCollision(damageDealingOwner.transform.collider, collider, false);
    }
    void FixedUpdate()
    {
        // The target point is recomputed from the current position, so each step in the first 0.2
        // s nudges the rocket forward by a fifth of laggedPosition; ten 0.02 s steps add about
        // twice laggedPosition.
        if (Time.time < lerpToUnlaggedPos)
        {
            transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.forward * laggedPosition), 0.2f);
        }
        else if (unlaggedStarted)
        {
            unlaggedStarted = false;
            transform.position = transform.TransformPoint(Vector3.forward * laggedPosition);
            rigidbody.velocity = transform.TransformDirection(Vector3.forward).normalized * Accel * Latency;
        }

        rocketTrail.transform.position = transform.position;

		// Thrust is applied only while myEMPTime is 0; an EMP sets it to 1 and turns on gravity,
		// leaving the rocket to fall.
		if (this.myEMPTime == 0 && rigidbody != null)
		{
        rigidbody.AddRelativeForce(projectileDirection);
        }
        if (currntlifetime >= shotLifeTime) 
        {
            // Emission stops so the separate trail object makes no new particles once the rocket
            // is gone.
            rocketTrail.particleSystem.enableEmission = false;
        Destroy(gameObject);

            
        }
        currntlifetime += Time.deltaTime;
    }

    /// <summary>
    /// Acts only when the given network view exists and lies within 5 units of the rocket; it then
    /// explodes at a point 1.4 units behind the rocket on every peer and removes the networked
    /// rocket.
    /// </summary>
    [RPC]
    void client_doExplosionRequest(NetworkViewID hitOBJ_id)
    {
        NetworkView hitObj_netView = NetworkView.Find(hitOBJ_id);
        if (hitObj_netView != null)
            if (Vector3.Distance(hitObj_netView.transform.position, transform.position) < 5.0f)
            {
                networkView.RPC("doGlobal_explosion", RPCMode.All, transform.TransformPoint(-Vector3.forward * 1.4f));
                Network.Destroy(networkView.viewID);
            }
    }

	void OnCollisionEnter (Collision collision)
	{
        // Every peer hides the mesh at once, but only the server triggers the explosion, so
        // clients wait for doGlobal_explosion and the network destroy.
        gameObject.renderer.enabled = false;

        if (Network.isServer)
        {
            ContactPoint contact = collision.contacts[0];
            Quaternion myExpRotation = Quaternion.FromToRotation(Vector3.forward, contact.normal);
            networkView.RPC("doGlobal_explosion", RPCMode.All, transform.TransformPoint(-Vector3.forward * 1.4f));
            Network.Destroy(networkView.viewID);
        }
		
	}

    //
    //========================================================
    //EMP STUFF
    //========================================================
    //

    [RPC]
    void getEMPd_GLOBAL(Vector3 Pos)
    {
        transform.position = Pos;
        myEMPTime = 1;
        rigidbody.useGravity = true;
    }
    /// <summary>
    /// Only the server acts: it applies the EMP locally, then sends its current position so every
    /// other peer snaps to the same spot before falling.
    /// </summary>
    void getEMPd(float time)
    {
        if (Network.isServer)
        {
            getEMPd_GLOBAL(transform.position);
            networkView.RPC("getEMPd_GLOBAL", RPCMode.Others, transform.position);
        }
    }

    //
    //========================================================
    //TELEPORT STUFF
    //========================================================
    //
    [RPC]
    void GLOBAL_getTeleportd(Vector3 newPos)
    {
        // The move is done with all child trail renderers switched off, and they are switched back
        // on right after it.
        TrailRenderer[] trailObjs = GetComponentsInChildren<TrailRenderer>();
        foreach (TrailRenderer currTrail in trailObjs)
        {
            currTrail.enabled = false;
        }
        transform.position = newPos;
        foreach (TrailRenderer currTrail in trailObjs)
        {
            currTrail.enabled = true;
        }
    }
    /// <summary>
    /// Not limited to the server: whichever peer calls this applies the move locally and sends it
    /// to all others.
    /// </summary>
    void getTeleportd(Vector3 newPos)
    {
        GLOBAL_getTeleportd(newPos);
        networkView.RPC("GLOBAL_getTeleportd", RPCMode.Others, newPos);
    }
    //
    //========================================================
    //RADAR STUFF
    //========================================================
    //

    public void showOnRadar()
    {
        GameObject radarObj = GameObject.Find("playerRadar");
        RADARScript = radarObj.GetComponentInChildren<radarCameraScript>();
        RADARScript.radarOwner = damageDealingOwner;

        Vector3 radarOwnerPos = RADARScript.radarOwner.transform.position;
        Vector3 rocketPos = transform.position;

        // Compares horizontal distance only. Beyond 70 units the blip is pinned to the radar edge:
        // owner at (0,0,0) and rocket at (100,5,0) give direction (1,0,0), scaled by radarRadius
        // 70 to (70,-280,0) once y is forced to -280.
        if (Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(radarOwnerPos.x, radarOwnerPos.z)) > 70f)
        {
            rocketPos = (transform.position - new Vector3(radarOwnerPos.x, transform.position.y, radarOwnerPos.z));
            rocketPos.Normalize();
            rocketPos *= radarRadius;
            rocketPos += RADARScript.radarOwner.transform.position;
            rocketPos.y = -280;
            GameObject tempBlip1 = Instantiate(tmpBlip, rocketPos, Quaternion.identity) as GameObject;
            tempBlip1.transform.parent = radarObj.transform;
            Destroy(tempBlip1, 2);

        }
        else
        {
            // Within range the blip sits at the rocket's own x and z, is coloured green and is not
            // parented to the radar object; both kinds of blip are destroyed after 2 s.
            rocketPos.y = -280;
            GameObject tempBlip1 = Instantiate(tmpBlip, rocketPos, Quaternion.identity) as GameObject;
            tempBlip1.renderer.material.color = Color.green;
            Destroy(tempBlip1, 2);
        }

       
    }

    /// <summary>
    /// Runs on every peer: the VFX is skipped on a dedicated server, while damage and forces are
    /// run from the rocket's own position.
    /// </summary>
    [RPC]
    void doGlobal_explosion(Vector3 equipPos)
    {
        if (!GAME_isDEDICATED)
        {
        Instantiate(explosionVFXObj, transform.position, explosionVFXObj.transform.rotation);
        }

        

        // These values overwrite the explosion script's settings, so damage scales by
        // fragDamageMultiplier (default 20) instead of that script's default of 8.
        forcesAndDamageScript.Exp_dmgMultiplier = fragDamageMultiplier;
        forcesAndDamageScript.equipmentType = 11;
        forcesAndDamageScript.power = rcketExp_power;
        forcesAndDamageScript.vehiclePower = rcketExp_vehiclePower;
        forcesAndDamageScript.doExplosionDamageAndForce();


        // Disabling the component halts FixedUpdate, so thrust, trail following and the lifetime
        // timer all stop after the explosion.
        this.enabled = false;
        rocketTrail.particleSystem.enableEmission = false;
    }


    /// <summary>
    /// Receives the RPC that exp_ExplosionForce sends to objects tagged GameEquipment or
    /// GamePickup. Each peer first snaps to the server's pose with zero motion, so the push starts
    /// from the same state everywhere; it uses a fifth of the power and twice the radius as a
    /// velocity change, e.g. 65 becomes 13 and 10 becomes 20.
    /// </summary>
    [RPC]
    void global_gameEquipmentMovementUpdate(Vector3 equipPos, Quaternion equipRot, Vector3 expPos, float expPower, float expRadius)
    {
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
        rigidbody.position = equipPos;
        rigidbody.rotation = equipRot;
        rigidbody.AddExplosionForce(expPower/5, expPos, expRadius * 2, 1, ForceMode.VelocityChange);
    }

    /// <summary>
    /// Keeps the last 20 received states: each update shifts the buffer down one slot, stores the
    /// new state at 0 and logs when a lower index holds an older timestamp.
    /// </summary>
    [RPC]
    void globalRocket_PositionalUpdate(Vector3 pos, Quaternion rot, Vector3 velocity, Vector3 angularVelocity, NetworkMessageInfo info)
    {
        

        // Shift buffer contents, oldest data erased, 18 becomes 19, ... , 0 becomes 1
        for (int i = m_BufferedState.Length - 1; i >= 1; i--)
        {
            m_BufferedState[i] = m_BufferedState[i - 1];
        }

        // Save currect received state as 0 in the buffer, safe to overwrite after shifting
        State state;
        state.timestamp = info.timestamp;
        state.pos = pos;
        state.velocity = velocity;
        state.rot = rot;
        state.angularVelocity = angularVelocity;
        m_BufferedState[0] = state;

        // Increment state count but never exceed buffer size
        m_TimestampCount = Mathf.Min(m_TimestampCount + 1, m_BufferedState.Length);

        // Check integrity, lowest numbered state in the buffer is newest and so on
        for (int i = 0; i < m_TimestampCount - 1; i++)
        {
            if (m_BufferedState[i].timestamp < m_BufferedState[i + 1].timestamp)
            {
                Debug.Log("State inconsistent");
            }
        }
    }


    void Update()
    {

    }
}
