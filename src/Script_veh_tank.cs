using UnityEngine;

public class Script_veh_tank : Vehicle 
{
	private bool readyRespawn;
	private Quaternion SpawnRotation;
	private Vector3 SpawnLocation;
	private float veh_bikeRespawnTime = 10.0f;
	private float veh_bikeResetTime = 20.0f;
	private float veh_MaxHealth_Bike = 1000.0f;
	
	private bool localCan_exit;
	private float lastHealth = -99;
	
	private float RespawnTime;
	private float ResetTime;
	
	private float veh_CurrentSpeed;
	private float veh_MaxSpeed;
	private float veh_MaxRevSpeed;
	private float veh_CurrentTurnForce;
	private float veh_SplashDamageMultiplier = 4.0f;
	
	//Movement Features
	private Quaternion veh_Rotation;
	private Vector3 veh_MovementForce;
	private Vector3 veh_TurningForce;
	private Vector3 veh_SteerForce;
	
	//networking
	public NetworkViewID damageDealingOwner;
	
	//visibility issue (cross-check to see if network spawned or batched objects)
	private Renderer[] VisibilityMesh;
	
	private float veh_UpdateTimeStamp;
	private float veh_UPDATERATE = 0.1f;
	
	private GameObject GameManagement_Object;
	private _NetworkServerEvents_Script serverManagement_Script;
	private _globalGameSetup gameManagement_Script;
	public _NetworkManagement NETManagement_Script;
	
	void Awake()
	{
		initializeNewVehicle();
		GameManagement_Object = GameObject.Find("_GlobalGameSetup");
		serverManagement_Script = GameManagement_Object.GetComponent<_NetworkServerEvents_Script>();
		NETManagement_Script = GameManagement_Object.GetComponent<_NetworkManagement>();
		
		gameManagement_Script = GameManagement_Object.GetComponent<_globalGameSetup>();
		
		game_DamageOwnershipResetTime = gameManagement_Script.game_DamageOwnerResetTime;
	}
	
	
	void Start () 
	{
		SpawnRotation = transform.rotation;
		SpawnLocation = transform.position;
		
		availableSeats[0] = 0;
		availableSeats[1] = 0;
		
		rigidbody.centerOfMass = new Vector3(0,0,0);
		
		NetworkRigidbody networkRigidbody = GetComponent<NetworkRigidbody>();
		
		if(Network.isClient)
		{
		}
		
		
		networkView.group = NETManagement_Script.vehicleGroupID_counter;
		NETManagement_Script.vehicleGroupID_counter ++;
		
		rigidbody.interpolation = RigidbodyInterpolation.Extrapolate;
		rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
	}
	
	void Update () 
	{
		//catch and store local player recognition message (for exit function)
		bool isReady = true;
		
		if(Input.GetAxis("Use") == 0)
		{
			localCan_exit = true;
		}
		
		
		//ownership of vehicle
	
		if(Network.isServer && availableSeats[0] == 0 && ! veh_VehicleDamageDealer.isMine && Time.time > DamageOwnershipTime)
		{
			veh_VehicleDamageDealer = networkView.viewID;
		}
		
		//reset assets
		
		if(Network.isServer)
		{
			if(availableSeats[0] == 0 && availableSeats[1] == 0)
			{
				ResetTime += Time.deltaTime;
			}
			else
			{
				ResetTime = 0;
			}
			
			if(ResetTime > veh_bikeResetTime)
			{
				ResetTime = 0;
				//reset asset
				rpc_respawnVehicle_Global(SpawnLocation, SpawnRotation, veh_MaxHealth_Bike);
				networkView.RPC("rpc_respawnVehicle_Global", RPCMode.Others, SpawnLocation, SpawnRotation, veh_MaxHealth_Bike);
			}
		}
		
		
		//respawning
		
		if(Network.isServer && readyRespawn == isReady && Time.time > RespawnTime)
		{
			readyRespawn = false;
			rpc_respawnVehicle_Global(SpawnLocation, SpawnRotation, veh_MaxHealth_Bike);
			networkView.RPC("rpc_respawnVehicle_Global", RPCMode.Others, SpawnLocation, SpawnRotation, veh_MaxHealth_Bike);
			
		}
		
		
		//ChangeHealth
		
		
		if(lastHealth != veh_Health) //if a change in health has occured
		{
			if(Network.isServer)
			{
				if(lastHealth != veh_Health) //check if change is new..
				{
					//Calling health update to all users! (global)
					networkView.RPC("rpc_updateHealth_Global", RPCMode.Others, veh_Health);
				}
		
		
				if(veh_Health < 0)
				{
					//has been destroyed!!
					readyRespawn = true;
				
					foreach(PlayerScript_main p in veh_PassengersScripts)
					{
						if(p != null)
						{
							serverManagement_Script.client_VehicleExitRequest(p.gameObject.networkView.viewID, 0);
						}
					}
					RespawnTime = Time.time + veh_bikeRespawnTime;
				}
			}
			if(veh_Health < 0)
			{
				//destroyed off all clients..
				VisibilityMesh = GetComponentsInChildren<Renderer>();
				foreach(Renderer rend in VisibilityMesh) {
				  rend.enabled = false;
				}
		
				audio.enabled = false;
				rigidbody.detectCollisions = false;
				rigidbody.useGravity = false;
				rigidbody.isKinematic = true;
			}
			//catch value
			lastHealth = veh_Health;
		}
		
		//Extrapolation (update)
		
		// Compute render time.
		var t = Network.time - m_InterpolationBackTime;
		
		// Check if latest state exceeds interpolation time, if this is the case then
		// it is too old and extrapolation should be used.
		if (m_BufferedState[0].timestamp > t)
		{
			for (int i=0;i<m_TimestampCount;i++)
			{
				// Find the state which matches the interpolation time (time+0.1) or use last state.
				if (m_BufferedState[i].timestamp <= t || i == m_TimestampCount-1 )
				{		
					// The state one slot newer (<100ms) than the best playback state.
					State lhs = m_BufferedState[Mathf.Max(i-1, 0)];
					// The best playback state (closest to 100 ms old (default time))
					State rhs = m_BufferedState[i];
					
					// Use the time between the two slots to determine if interpolation is necessary.
					double length = lhs.timestamp - rhs.timestamp;
					float t2 = 0.0F;
					
					// As the time difference gets closer to 100 ms t gets closer to 1 in 
					// which case rhs is only used.
					
					// Example:
					// Time is 10.000, so sampleTime is 9.900
					// lhs.time is 9.910 rhs.time is 9.900 length is 0.010
					// t is 9.900 - 9.900 / 0.010 = 0. This will result in rhs only.
					if (length > 0.0001)
						t2 = (float)((t - rhs.timestamp) / length);
					
					// If t=0 then rhs is only used.
					transform.localPosition = Vector3.Lerp(rhs.pos, lhs.pos, t2);
					transform.localRotation = Quaternion.Slerp(rhs.rot, lhs.rot, t2);
					return;
				}
			}
		}
		else
		{// Use extrapolation.
			
			State latest = m_BufferedState[0];
			float extrapolationLength = (float)(t - latest.timestamp);
			// Don't extrapolation for more than 500 ms, you would need to do that carefully
			if (extrapolationLength < m_ExtrapolationLimit)
			{
				float axisLength = extrapolationLength * latest.angularVelocity.magnitude * Mathf.Rad2Deg;
				Quaternion angularRotation = Quaternion.AngleAxis(axisLength, latest.angularVelocity);
				
				rigidbody.position = latest.pos + latest.velocity * extrapolationLength;
				rigidbody.rotation = angularRotation * latest.rot;
				rigidbody.velocity = latest.velocity;
				rigidbody.angularVelocity= latest.angularVelocity;
			}
		}
	}
	
	public double m_InterpolationBackTime = 0.1;
	public double m_ExtrapolationLimit = 0.5;

	internal struct State
	{
		internal double timestamp;
		internal Vector3 pos;
		internal Vector3 velocity;
		internal Quaternion rot;
		internal Vector3 angularVelocity;
	}
	
	
	// We store twenty states with "playback" information
	State[] m_BufferedState = new State[20];
	// Keep track of what slots are used
	int m_TimestampCount;
	
	[RPC]
	void globalVehicle_PositionalUpdate (Vector3 pos, Quaternion rot, Vector3 velocity, Vector3 angularVelocity, NetworkMessageInfo info)
	{
		// Shift the buffer sideways, deleting state 20
		for (int i=m_BufferedState.Length-1;i>=1;i--)
		{
			m_BufferedState[i] = m_BufferedState[i-1];
		}
		
		// Record current state in slot 0
		State state;
		state.timestamp = info.timestamp;
		state.pos = pos;
		state.velocity = velocity;
		state.rot = rot;
		state.angularVelocity = angularVelocity;
		m_BufferedState[0] = state;
		
		// Update used slot count, however never exceed the buffer size
		// Slots aren't actually freed so this just makes sure the buffer is
		// filled up and that uninitalized slots aren't used.
		m_TimestampCount = Mathf.Min(m_TimestampCount + 1, m_BufferedState.Length);
		
		// Check if states are in order, if it is inconsistent you could reshuffel or 
		// drop the out-of-order state. Nothing is done here
		for (int i=0;i<m_TimestampCount-1;i++)
		{
			if (m_BufferedState[i].timestamp < m_BufferedState[i+1].timestamp)
				Debug.Log("State inconsistent");
		}
	}
	
	void send_VehiclePositionalData()
	{
		
	}
	
	
	void FixedUpdate () 
	{
		
		//broadcasting for others.
		if(Network.isServer && hasDriver == false && Time.time > veh_UpdateTimeStamp)
		{
			networkView.RPC("globalVehicle_PositionalUpdate",RPCMode.Others, rigidbody.position, rigidbody.rotation, rigidbody.velocity, rigidbody.angularVelocity);
			veh_UpdateTimeStamp = veh_UPDATERATE + Time.time;
		}
		
		
		
		if(hasDriver == true)
		{
			//if current object is controlled by local user.
			if(vehicleDriver.networkView.viewID.isMine)
			{
				//broadcasting for others.
				if(Time.time > veh_UpdateTimeStamp)
				{
					networkView.RPC("globalVehicle_PositionalUpdate",RPCMode.Others, rigidbody.position, rigidbody.rotation, rigidbody.velocity, rigidbody.angularVelocity);
					veh_UpdateTimeStamp = veh_UPDATERATE + Time.time;
				}
				
				//limit the min/max speed that the bike can enter into
				float accel = 100000;
				float decel = 1;
				float revspeed = -150;
				
				float accel_modifier = 0.0f;
				float decel_modifier = 0.0f;
				
				//if user is actioning movement
				if(Input.GetAxis("Vertical") != 0 | Input.GetAxis("Horizontal") != 0)
				{
					accel_modifier = accel;
					decel_modifier = accel;
				}
				
				Vector3 torque = new Vector3(0,0,0);
				torque.y += 300000 * Input.GetAxis("Horizontal");
				rigidbody.AddRelativeTorque(torque);
				
				Debug.Log(accel);
				
				//accelerating
				if(Input.GetAxis("Vertical") == 1 && veh_CurrentSpeed < 500)
				{
					veh_CurrentSpeed += accel;
				}
				//reversing..
				if(Input.GetAxis("Vertical") == -1 && veh_CurrentSpeed > -100)
				{
					veh_CurrentSpeed -= accel;
				}
				//deceleration
				if(Input.GetAxis("Vertical") == 0)
				{
					if(veh_CurrentSpeed > 0)
					{
						veh_CurrentSpeed -= accel * Time.deltaTime;
					}
					if(veh_CurrentSpeed < 0)
					{
						veh_CurrentSpeed += accel * Time.deltaTime;
					}
				}
				
				
				//apply movement..
				rigidbody.AddRelativeForce(new Vector3(0f, 0, veh_CurrentSpeed));
				
			}
		}
		
		if(hasPassenger == true)
		{
		}
	}
	
	
	//NETWORKING
	
	[RPC]
	void SERVER_dealDamageToObject (NetworkViewID AttackerNetViewID, int equipmentID, float damageToDeal)
	{		
		// register delt damage to bike..
		
		damageDealingOwner = AttackerNetViewID;
		if(availableSeats[0] == 0)
		{
			veh_VehicleDamageDealer = AttackerNetViewID;
			DamageOwnershipTime = Time.time + game_DamageOwnershipResetTime;
		}
			
		veh_Health -= damageToDeal*veh_SplashDamageMultiplier;
	}
	
	//CLIENT UPDATES!
	
	[RPC]
	void rpc_updateHealth_Global (float health)
	{
		veh_Health = health;
	}
	
	[RPC]
	void rpc_respawnVehicle_Global (Vector3 SpawnLocation, Quaternion SpawnRotation, float veh_MaxHealth_Bike)
	{
		//reset position
		transform.position = SpawnLocation;
		transform.rotation = SpawnRotation;
		veh_Health = veh_MaxHealth_Bike;
		
		VisibilityMesh = GetComponentsInChildren<Renderer>();
		foreach(Renderer rend in VisibilityMesh) {
		  rend.enabled = true;
		}
		
		audio.enabled = true;
		rigidbody.detectCollisions = true;
		rigidbody.useGravity = true;
		rigidbody.isKinematic = false;
	}
	
	void OnCollisionEnter(Collision collision) 
	{
		if(collision.gameObject.tag == "Player" && Network.isServer)
		{
			if(availableSeats[0] == 1) //driver set ownership explicitly!
			{
				PlayerScript_main PlayerHit_scr = collision.gameObject.GetComponent<PlayerScript_main>();
				PlayerHit_scr.SERVER_dealDamageToObject(veh_PassengersScripts[0].networkView.viewID, 50, rigidbody.velocity.magnitude*5);
			}
			else if(veh_VehicleDamageDealer.isMine == false) //assign damage ownership to whoever dealt damage..
			{	
				PlayerScript_main PlayerHit_scr = collision.gameObject.GetComponent<PlayerScript_main>();
				PlayerHit_scr.SERVER_dealDamageToObject(veh_VehicleDamageDealer, 50, rigidbody.velocity.magnitude*5);
			}
			else //suicide within vehicle (damage owned by vehicle)..
			{
				PlayerScript_main PlayerHit_scr = collision.gameObject.GetComponent<PlayerScript_main>();
				PlayerHit_scr.SERVER_dealDamageToObject(networkView.viewID, 50, rigidbody.velocity.magnitude*5);
			}
		}
	}
	
	void OnGUI()
	{
		if(networkView.isMine)
		{
		}
	}
}
