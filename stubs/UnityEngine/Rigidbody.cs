// Stand-in for the Unity engine (not Unity's code): Rigidbody; Physics.cs moves it each fixed step.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
	[Flags] public enum RigidbodyConstraints {
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public sealed class Rigidbody : Component
	{
		internal Vector3 accel, angularAccel; // from Force and Acceleration, applied at the next step
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public bool detectCollisions { get; set; } = true;
		public bool freezeRotation { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public RigidbodyInterpolation interpolation { get; set; }
		public Vector3 centerOfMass { get; set; }
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
		/// <summary>
		/// The move happens at once, whereas Unity's MovePosition and MoveRotation move the body
		/// during the next physics step.
		/// </summary>
		public void MovePosition(Vector3 position) => this.position = position;
		public void MoveRotation(Quaternion rot) => rotation = rot;

		static void Apply(ref Vector3 v, ref Vector3 acc, Vector3 f, ForceMode mode, float m) {
			if (mode == ForceMode.Force) acc += f / m;
			else if (mode == ForceMode.Acceleration) acc += f;
			else if (mode == ForceMode.Impulse) v += f / m;
			else v += f;
		}
		float M => mass > 0 ? mass : 1;
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			if (isKinematic) return;
			Vector3 v = velocity; Apply(ref v, ref accel, force, mode, M); velocity = v;
		}
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.TransformDirection(force), mode);
		public void AddRelativeForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddRelativeForce(new Vector3(x, y, z), mode);
		// Plain: the inertia about every axis is the mass.
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) {
			if (isKinematic) return;
			Vector3 w = angularVelocity; Apply(ref w, ref angularAccel, torque, mode, M); angularVelocity = w;
		}
		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => AddTorque(transform.TransformDirection(torque), mode);
		// Pushes away from the explosion (lowered by upwardsModifier), falling off linearly to nothing at the radius (no falloff for radius 0).
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0, ForceMode mode = ForceMode.Force) {
			float d = Vector3.Distance(position, explosionPosition);
			if (explosionRadius > 0 && d > explosionRadius) return;
			Vector3 dir = (position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
			AddForce(dir * explosionForce * (explosionRadius > 0 ? 1 - d / explosionRadius : 1), mode);
		}
	}
}
