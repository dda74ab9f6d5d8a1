using UnityEngine;

/// <summary>
/// Drivable bike: the driver's client drives and sends its physics state, the server handles
/// health, damage and respawn, and other peers replay the buffered states.
/// </summary>
public class Script_veh_bike : Vehicle {

	//	REPAWN STUFFFF
	private bool readyRespawn = false;
	private Quaternion SpawnRotation;
	private Vector3 SpawnLocation;
	private bool localCan_exit = false;
	private float veh_CurrentSpeed = 0f;
	private float veh_MaxSpeed = 0f;
	private float veh_MaxRevSpeed = 0f;
	
	private float veh_CurrentTurnForce = 0f;
	
	private Quaternion veh_Rotation;
	private Vector3 veh_MovementForce;
	private Vector3 veh_TurningForce;
	private Vector3 veh_SteerForce;
	
	public Transform frontWheelTransfrom;
	public Transform backWheelTransform;
	
	//Bike variables
	private WheelCollider frontWheelCollider;
	private WheelCollider backWheelCollider;
	
	//Vehicle's Visibility management.
	private Renderer[] VisibilityMesh;
	
	
	//	DRIVER CONTROLLED BIKING FORCES
	private float veh_MaxHealth_Bike = 1000.0f;
	private float lastHealth = -99;
	private float veh_SplashDamageMultiplier = 4f;
	private float veh_Acceleration = 50000.0f;
	private float veh_Deceleration = 20000.0f;
	private float veh_TurningAcceleration = 2500.0f;
	private float veh_TurningReduction = 2500.0f;
	private Vector3 TurnForceOffset = new Vector3(0.0f, 0.0f, 3.0f);
	private float maxSteerAngle = 10.0f;
	
	
	//	Network variables.
	private float veh_UpdateTimeStamp;
	private float veh_UPDATERATE = 0.1f;                    //  The rate at which all global player positional updates are sent out to clients.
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
	/// <summary>
	/// Index 0 is always the newest state; older states move toward the end.
	/// </summary>
	State[] m_BufferedState = new State[20];                         // Buffered states interpolate the other way for non local players.
	int m_TimestampCount; // How many valid points we have in the buffer at the moment.
	
	
	//	BIKE TIMESTAMPS
	private float RespawnTime; 
	private float ResetTime;
	#region vars
	//	Bike input values
	private float steer;
	private float motor;
	private float brake;
	private float steerMax = 20f;
	private float motorMax = 75f;
	private float brakeMax = 10000f;
	
	private float bike_Lean = 0.0f;
	#endregion
	
	//	Make sure any variables we don't want to reset are set BEFORE here.
	void Awake() {
	// == DO NOT REMOVE ========
		
		initializeNewVehicle();
	//==========================
		
		
	}
	
	//	Make sure any variables we don't want to reset are set BEFORE here.
	void Start () {
		SpawnRotation = transform.rotation;    //Sets the default rotation for spawning transform.rotation;
		SpawnLocation = transform.position;     //Sets the default location for spawning transform.rotation;
		
		// Seat value 0 means empty and 1 means occupied.
		availableSeats[0] = 0;      //Driver seat marker
		availableSeats[1] = 0;    //Passenger seat marker.
		
		
		// A centre of mass at the origin keeps the bike from tipping over its own colliders.
		rigidbody.centerOfMass = new Vector3(0.0f, 0.0f, 0.0f); //Sets the center of mass of the vehicle to constant 0.0
		
		NetworkRigidbody NetworkRigidbody_Bike = GetComponent<NetworkRigidbody>();
		
		if(Network.isClient){
		}
		
		//Group for managing player visiblity for stealth devices.
		networkView.group = NETManagement_Script.vehicleGroupID_counter;
		// Each bike takes the next group ID, so no two bikes share a network group.
		NETManagement_Script.vehicleGroupID_counter ++;
		
		rigidbody.interpolation = RigidbodyInterpolation.Extrapolate;
		// X and Z rotation are locked so the bike cannot fall over; FixedUpdate unlocks them while
		// a wheel is off the ground.
		rigidbody.constraints = 
		RigidbodyConstraints.FreezeRotationX |
		RigidbodyConstraints.FreezeRotationZ; 
	}
	
	void Update () {
		
		if (Input.GetAxis ("Use") == 0) {
			localCan_exit = true;
		}
		
			
		
		 
		
		
		frontWheelCollider = frontWheelTransfrom.GetComponent<WheelCollider>();
		backWheelCollider = backWheelTransform.GetComponent<WheelCollider>();
		
		// Engine pitch starts at 0.7 and rises with rear wheel rpm; at 90 rpm it is 1.7.
		gameObject.audio.pitch = 0.7f + ( backWheelCollider.rpm / 90.0f );
		
		if (Network.isServer) {
			// An empty bike gathers idle time; once past veh_ResetTime it is sent back to its
			// spawn point.
			if (availableSeats[0] == 0 & availableSeats[1] == 0) {
				ResetTime = ResetTime + Time.deltaTime;
			} else {
				ResetTime = 0.0f;
			}
			
			if (ResetTime > veh_ResetTime){
				ResetTime = 0.0f;
				// The server applies the respawn locally as well, because RPCMode.Others does not
				// include the sender.
				rpc_respawnVehicle_Global(SpawnLocation, SpawnRotation, veh_MaxHealth_Bike);
				networkView.RPC("rpc_respawnVehicle_Global", RPCMode.Others, SpawnLocation, SpawnRotation, veh_MaxHealth_Bike);
			}
			
		}
			
		// After the bike is destroyed the server waits until RespawnTime before respawning it.
		if (Network.isServer & readyRespawn == true & Time.time > RespawnTime) {
			readyRespawn = false;
			rpc_respawnVehicle_Global(SpawnLocation, SpawnRotation, veh_MaxHealth_Bike);
			networkView.RPC("rpc_respawnVehicle_Global", RPCMode.Others, SpawnLocation, SpawnRotation, veh_MaxHealth_Bike);
		}
		
		
		
		
		//Apply damage
		if (lastHealth != veh_Health) {
			
			if (Network.isServer) {
				if (lastHealth != veh_Health) {
					networkView.RPC("rpc_updateHealth_Global", RPCMode.Others, veh_Health);
					
				}
				
				// Below zero health the server ejects everyone and kills them, crediting the last
				// damage dealer, then schedules the respawn.
				if (veh_Health < 0) {
					//	Remove all the agents who manage it, etc.
					readyRespawn = true;
					foreach( PlayerScript_main passengerScript in veh_PassengersScripts){
						if(passengerScript != null){
							SERVERManagement_Script.client_VehicleExitRequest(passengerScript.gameObject.networkView.viewID, 0);
							PlayerScript_main pScript = passengerScript.gameObject.GetComponent<PlayerScript_main>();
							pScript.SERVER_dealDamageToObject (veh_VehicleDamageDealer, 50, 999);
						}
					}
					
					RespawnTime = Time.time + veh_RespawnTime;
				}
				
			}
			
			//	***CLIENT AND SERVER ALWAYS EXECUTE THIS CODE BECAUSE ITS NETWORKED***
			if (veh_Health < 0) {//When Server decides it's dead, clients can't see the object anymore
				// Runs on every peer once the health update arrives, so a destroyed bike hides and
				// stops colliding everywhere.
				VisibilityMesh = GetComponentsInChildren<Renderer>();
                foreach (Renderer mesh in VisibilityMesh)
                {
                    mesh.enabled = false;
                }
				
				audio.enabled = false;
				
				rigidbody.detectCollisions = false;
				rigidbody.useGravity = false;
				rigidbody.isKinematic = true;
				
			} 
			// Storing the health means this block runs again only when health changes.
			lastHealth = veh_Health;
		}
		
		
		
		
		
		// Playback runs m_InterpolationBackTime behind network time, so two received states
		// usually surround the time being drawn.
		double interpolationTime = Network.time - m_InterpolationBackTime;
		// We have a window of interpolationBackTime where we basically play 
		// By having interpolationBackTime the average ping, you will usually use interpolation.
		// And only if no more data arrives we will use extrapolation
		// Use interpolation if the state is older than current time minus half the interpolation length
		if (m_BufferedState[0].timestamp > interpolationTime)
		{
			for (int i = 0; i < m_TimestampCount; i++)
			{
				// Finds the newest state no later than playback time, or else the oldest stored
				// one.
				if (m_BufferedState[i].timestamp <= interpolationTime || i == m_TimestampCount-1)
				{
					// The state one slot newer (<100ms) than the best playback state
					State rhs = m_BufferedState[Mathf.Max(i-1, 0)];
					
					// The best playback state (closest to 100 ms old (default time))
					State lhs = m_BufferedState[i];
					
					// Use the time between the two slots to determine if interpolation is necessary
					double length = rhs.timestamp - lhs.timestamp;
					float t = 0.0F;
					// As the time difference gets closer to 100 ms t gets closer to 1 in 
					// which case rhs is only used
					// Example:
					// Time is 10.000, so sampleTime is 9.900 
					// lhs.time is 9.910 rhs.time is 9.980 length is 0.070
					// t is 9.900 - 9.910 / 0.070 = 0.14. So it uses 14% of rhs, 86% of lhs.
					if (length > 0.0001)
						t = (float)((interpolationTime - lhs.timestamp) / length);
					// if t=0 => lhs is used directly
					transform.localPosition = Vector3.Lerp(lhs.pos, rhs.pos, t);
					transform.localRotation = Quaternion.Slerp(lhs.rot, rhs.rot, t);
					// Once interpolation sets the transform, the extrapolation branch is skipped.
					return;
				}
			}
		}
		else
		{
			// Use extrapolation. Here we do something really simple and just repeat the last
			// received state. You can do clever stuff with predicting what should happen.
			State latest = m_BufferedState[0];
			
			// Extrapolation assumes constant velocity and spin from the newest state, for at most
			// m_ExtrapolationLimit seconds.
			float extrapolationLength = (float)(interpolationTime - latest.timestamp);
			// Don't extrapolation for more than 500 ms, you would need to do that carefully
			if (extrapolationLength < m_ExtrapolationLimit)
			{
				// The angular velocity is in radians per second; its size times the time gives the
				// angle, converted to degrees.
				float axisLength = extrapolationLength * latest.angularVelocity.magnitude * Mathf.Rad2Deg;
				Quaternion angularRotation = Quaternion.AngleAxis(axisLength, latest.angularVelocity);
				
				rigidbody.position = latest.pos + latest.velocity * extrapolationLength;
				rigidbody.rotation = angularRotation * latest.rot;
				rigidbody.velocity = latest.velocity;
				rigidbody.angularVelocity = latest.angularVelocity;
				
			}
		}
		 
		
	}
	[RPC]
	void globalVehicle_PositionalUpdate(Vector3 pos, Quaternion rot, Vector3 velocity, Vector3 angularVelocity, NetworkMessageInfo info) {
		// Shift buffer contents, oldest data erased, 18 becomes 19, ... , 0 becomes 1
		for (int i=m_BufferedState.Length-1;i>=1;i--)
		{
			// Runs from the end toward the front so that each slot is copied before it is
			// overwritten.
			m_BufferedState[i] = m_BufferedState[i-1];
		}    
		
		// Save currect received state as 0 in the buffer, safe to overwrite after shifting
		State state;
		// The timestamp is the sender's send time, which lets playback match the delay.
		state.timestamp = info.timestamp;
		state.pos = pos;
		state.velocity = velocity;
		state.rot = rot;
		state.angularVelocity = angularVelocity;
		m_BufferedState[0] = state;
		
		// Keep track of how many states we have stored
		m_TimestampCount = Mathf.Min(m_TimestampCount + 1, m_BufferedState.Length);
		
		// Check that the saved states are in order
		for (int i=0; i < m_TimestampCount-1; i++){
			// The buffer should run from newest to oldest; an out-of-order packet is only logged.
			if(m_BufferedState[i].timestamp < m_BufferedState[i+1].timestamp){
				Debug.Log("State inconsistent");
			} 
		}
	}
	
	void send_VehiclePositionalData() {
	}
	
	void FixedUpdate () {
		
		//	SERVER FORWARDS PASSENGER POSITION UPDATES TO CLIENTS
		if(Network.isServer & hasDriver == false){
			if(Time.time > veh_UpdateTimeStamp){
				// With no driver the server sends the bike's state, at most once per
				// veh_UPDATERATE seconds.
				networkView.RPC("globalVehicle_PositionalUpdate", RPCMode.Others, rigidbody.position, rigidbody.rotation, rigidbody.velocity, rigidbody.angularVelocity);
				veh_UpdateTimeStamp = veh_UPDATERATE + Time.time;
			}
		}
		
		//	We are only concerned with the movement of the vehicle with a driver inside it.
		if (hasDriver) {
			
			if (vehicleDriver == null) {
				return;
			}
			
			// Only the driver's own client steers and sends updates; every other peer follows the
			// buffer.
			if (vehicleDriver.networkView.viewID.isMine) {
				
				if(Time.time > veh_UpdateTimeStamp){
					networkView.RPC("globalVehicle_PositionalUpdate", RPCMode.Others, rigidbody.position, rigidbody.rotation, rigidbody.velocity, rigidbody.angularVelocity);
					veh_UpdateTimeStamp = veh_UPDATERATE + Time.time;
				}
				
				//Restricting the player
				
				if( backWheelCollider.isGrounded && frontWheelCollider.isGrounded ){
					// Rotation is locked only with both wheels grounded, so the bike can tumble in
					// the air.
					rigidbody.constraints = RigidbodyConstraints.FreezeRotationX |
											RigidbodyConstraints.FreezeRotationZ;
				} else {
					rigidbody.constraints = RigidbodyConstraints.None;
				}
				
				steer = Mathf.Clamp( Input.GetAxis( "Horizontal" ), -1, 1 );
				motor = Mathf.Clamp( Input.GetAxis( "Vertical" ), -1, 1 );
				brake = -1*Mathf.Clamp (Input.GetAxis("Jump"), -1, 0);
			
				//	The rider leans the bike.
				if(Input.GetAxis("Horizontal") == 1 && bike_Lean < 35){
					bike_Lean += 100f * Time.deltaTime;
				}
				if(Input.GetAxis("Horizontal") == -1 && bike_Lean > -35){
					bike_Lean -= 100f * Time.deltaTime;
				}
				if(Input.GetAxis("Horizontal") == 0){
					// With no steering input the lean decays by 7% each step toward 1 degree
					// rather than 0.
					bike_Lean = 0.93f * bike_Lean + 0.07f;
				}
				
				
				Quaternion setRotation = Quaternion.identity;
				// The lean sets the Z rotation directly, tilting right on right steering.
				setRotation.eulerAngles = new Vector3(transform.eulerAngles.x,
													  transform.eulerAngles.y,
													  -bike_Lean);
				
				rigidbody.MoveRotation(setRotation);
				
				//ACCELERATE
				float torque = 155000;
				float rpm_Cap = 250.0f;
				float rpmRev_Cap = -150.0f;
				if (Input.GetAxis("Vertical") == 1 && backWheelCollider.rpm < rpm_Cap){
					// Torque builds up by 155000 per second until rear wheel rpm reaches 250
					// forward or -150 in reverse.
					backWheelCollider.motorTorque += torque * Time.deltaTime;
				}
				//Reverse
				if (Input.GetAxis("Vertical") == -1 && backWheelCollider.rpm > rpmRev_Cap) {
					backWheelCollider.motorTorque -= torque * Time.deltaTime;
				}
				//Released Gas, Stop!
				if (backWheelCollider.rpm > rpm_Cap) {
					backWheelCollider.motorTorque = 0;
				}
				if (backWheelCollider.rpm < rpmRev_Cap) {
					backWheelCollider.motorTorque = 0;
				}
				//Coasting to a hault...
				if (Input.GetAxis("Vertical") == 0){
					backWheelCollider.motorTorque = 0;
					// With no throttle input full brake torque is applied.
					backWheelCollider.brakeTorque = brakeMax;
				} else {
					backWheelCollider.brakeTorque = 0;
				}
				//turning the wheel axis of the wheel collider
				frontWheelCollider.steerAngle = steerMax * steer;
			} 
		} else {
			// The wheel colliders are found in Update, so they may still be null here.
			if(backWheelCollider != null){
				backWheelCollider.motorTorque = 0;
				backWheelCollider.brakeTorque = brakeMax;
			}
		}
		
		if (hasPassenger) {
		}
	}
	
	public void SERVER_dealDamageToObject(NetworkViewID attckrID, int dmgType, float dmgDealth) {
		damageDealingOwner = attckrID;
		// The attacker is credited only while the driver seat is empty; a driver keeps the credit
		// otherwise.
		if (availableSeats[0] == 0) { //only if the driver seat is not occupied.
			veh_VehicleDamageDealer = damageDealingOwner;
			DamageOwnershipTime = Time.time + game_DamageOwnershipResetTime;
		}
		// Every hit is multiplied by 4, so 250 damage destroys a full 1000 health bike.
		veh_Health = veh_Health - dmgDealth * veh_SplashDamageMultiplier;
	}
	
	[RPC] void rpc_updateHealth_Global(float health) {
		veh_Health = health;
	}
	
	/// <summary>
	/// The parameters hide the fields of the same names; the values sent by the server are what get
	/// used.
	/// </summary>
	[RPC] void rpc_respawnVehicle_Global(Vector3 SpawnLocation, Quaternion SpawnRotation, float veh_MaxHealth_Bike){
		transform.position = SpawnLocation;
		transform.rotation = SpawnRotation;
		veh_Health = veh_MaxHealth_Bike;
		
		VisibilityMesh = GetComponentsInChildren<Renderer>();
        foreach (Renderer mesh in VisibilityMesh)
        {
            mesh.enabled = true;
        }
		
		audio.enabled = true;
		rigidbody.detectCollisions = true;
		rigidbody.useGravity = true;
		rigidbody.isKinematic = false;
	}
	
	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag == "Player" && Network.isServer){
			// Collision damage is velocity times 5, credited to the driver if there is one.
			if(availableSeats[0] == 1){
				PlayerScript_main pScript = collision.gameObject.GetComponent<PlayerScript_main>();
				pScript.SERVER_dealDamageToObject (veh_PassengersScripts[0].networkView.viewID, 50, rigidbody.velocity.magnitude * 5);
			} else {
				
				//	if the person hit over rides the vehicle driver....
				//	...problem, if owner player
				if(!veh_VehicleDamageDealer.isMine){
					PlayerScript_main pScript = collision.gameObject.GetComponent<PlayerScript_main>();
					pScript.SERVER_dealDamageToObject (veh_VehicleDamageDealer, 50, rigidbody.velocity.magnitude * 5);
				} else {
					PlayerScript_main pScript = collision.gameObject.GetComponent<PlayerScript_main>();
					pScript.SERVER_dealDamageToObject (networkView.viewID, 50, rigidbody.velocity.magnitude * 5);
				}
				
				
			}
		}
	}
	
	
	void OnGUI(){
		if(networkView.isMine){
		}
	}
}
