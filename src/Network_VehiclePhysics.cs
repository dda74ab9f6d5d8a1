/*
 * Synchronises a vehicle from server to clients. On the server, Update calls
 * send_VehiclePositionalData every veh_UPDATERATE seconds, which sends position and rotation to
 * the other peers by RPC. Each receiver pushes that pose into m_BufferedState, newest at slot 0,
 * stamped with the message's network time. FixedUpdate then replays the vehicle
 * m_InterpolationBackTime seconds in the past: it blends between the two buffered states around
 * that moment, or projects from the newest state when none is newer than the playback time.
 */
using UnityEngine;

public class Network_VehiclePhysics : MonoBehaviour 
{
	
	/// <summary>
	/// Number of filled slots in m_BufferedState, capped at its length; slots at or beyond it hold
	/// default states with timestamp 0.
	/// </summary>
	private int m_TimestampCount;

	struct State
	{
		internal double timestamp;
		internal Vector3 pos;
		internal Vector3 velocity;
		internal Quaternion rot;
		internal Vector3 angularVelocity;
	}
	
	private float veh_UpdateTimeStamp = 0;
	    
    public double m_InterpolationBackTime = 0.1;
    public double m_ExtrapolationLimit = 0.5;
    State[] m_BufferedState = new State[20];
	
	public float veh_UPDATERATE = 0.1f;
	
	[RPC]
	void globalVehicle_PositionalUpdate (Vector3 pos, Quaternion rot, NetworkMessageInfo info)
	{		
		// Only the pose is sent, so every buffered state has zero velocity and angular velocity,
		// and the extrapolation branch in FixedUpdate reproduces the latest pose unchanged.
		Vector3 velocity = Vector3.zero;
		Vector3 angularVelocity = Vector3.zero;
					
		// Shift the buffer sideways, deleting state 20
		for (int i=m_BufferedState.Length-1;i>=1;i--)	
			m_BufferedState [i]=m_BufferedState [i-1];

		// Record current state in slot 0
		State state;	
		state.timestamp=info.timestamp;	
		state.pos = pos;
		state.velocity = velocity;
		state.rot = rot;
		state.angularVelocity = angularVelocity;
		m_BufferedState[0] = state;
	
		// Update used slot count, however never exceed the buffer size
		// Slots aren't actually freed so this just makes sure the buffer is
		// filled up and that uninitalized slots aren't used.
		m_TimestampCount = Mathf.Min(m_TimestampCount+1, m_BufferedState.Length );
		
		// Check if states are in order; out-of-order states are only logged
		for (int i=0;i<m_TimestampCount-1;i++)
		{
			if (m_BufferedState[i].timestamp < m_BufferedState[i+1].timestamp)
			{
				Debug.Log( "State inconsistent" );
			}
		}		
	}
	
	void send_VehiclePositionalData ()
	{
		gameObject.networkView.RPC ("globalVehicle_PositionalUpdate", RPCMode.Others, transform.position, transform.rotation);
	}

	void Update ()
	{
		//update client location for vehicle.
		if ((Network.isServer)&&(Time.time > veh_UpdateTimeStamp)){
			
			send_VehiclePositionalData();
			// Schedules the next send; with the default 0.1 s the server sends about ten updates
			// per second whatever the frame rate.
			veh_UpdateTimeStamp = (veh_UPDATERATE + Time.time);
		}
		
	}
	
	void FixedUpdate ()
	{
		
	    // This is the target playback time of the rigid body
	    double interpolationTime = Network.time - m_InterpolationBackTime;


	    // Use interpolation if time is between the state times ( inbetween )
	    if( m_BufferedState[0].timestamp > interpolationTime )
	    {	
	        // Walks from newest to oldest and stops at the first state at or before the playback
	        // time. If none is old enough, the oldest filled slot is used; there t comes out
	        // negative, and Lerp and Slerp clamp it to 0, so that state is shown as it is.
	        for( int i = 0; i < m_TimestampCount; i++ )
	        {
	            if( m_BufferedState[i].timestamp <= interpolationTime || i == m_TimestampCount-1 )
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
	                // t is 9.900 - 9.910 / 0.070 = 0.14. So it uses 14% of rhs, 86% of lhs

	                if( length > 0.0001 )	
	                    t = (float)( ( interpolationTime - lhs.timestamp ) / length );
	
	                // if t=0 => lhs is used directly
	                transform.localPosition = Vector3.Lerp( lhs.pos, rhs.pos, t );
	                transform.localRotation = Quaternion.Slerp( lhs.rot, rhs.rot, t );
	                return;
	            }
	        }       
	    }
	    // Use extrapolation
	    else
	    {
	        State latest = m_BufferedState[0];

	        // Positive when the newest state is older than the playback time; beyond
	        // m_ExtrapolationLimit the transform stays where it was.
	        float extrapolationLength = (float)(interpolationTime - latest.timestamp);
	        // Don't extrapolation for more than 500 ms, you would need to do that carefully
	        if (extrapolationLength < m_ExtrapolationLimit)
            {
                float axisLength = extrapolationLength * latest.angularVelocity.magnitude * Mathf.Rad2Deg;
                Quaternion angularRotation = Quaternion.AngleAxis( axisLength, latest.angularVelocity );

                transform.position = latest.pos + latest.velocity * extrapolationLength;
                transform.rotation = angularRotation * latest.rot;
	        }
	    }
	}

}
