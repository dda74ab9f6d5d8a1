// Stand-in for the Unity engine (not Unity's code): colliders as world-space boxes, CharacterController, wheels, terrain, cloth, and the hit and collision records.
namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; }
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents => size * 0.5f;
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;
		public bool Contains(Vector3 p) { Vector3 a = min, b = max; return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z; }
		public bool Intersects(Bounds o) { Vector3 a = min, b = max, c = o.min, d = o.max; return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody {
			get { for (Transform t = transform; t != null; t = t.parent) { var r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
		}
		// The collider's shape in its own space, as a box.
		internal virtual Bounds LocalBox => new Bounds(Vector3.zero, Vector3.zero);
		// World-space box around the local box as the transform places, turns and scales it.
		public Bounds bounds {
			get {
				Bounds l = LocalBox; Transform t = transform; Quaternion q = t.rotation; Vector3 s = t.lossyScale, e = l.extents;
				Vector3 x = q * new Vector3(s.x * e.x, 0, 0), y = q * new Vector3(0, s.y * e.y, 0), z = q * new Vector3(0, 0, s.z * e.z);
				return new Bounds(t.TransformPoint(l.center), 2 * new Vector3(Mathf.Abs(x.x) + Mathf.Abs(y.x) + Mathf.Abs(z.x),
					Mathf.Abs(x.y) + Mathf.Abs(y.y) + Mathf.Abs(z.y), Mathf.Abs(x.z) + Mathf.Abs(y.z) + Mathf.Abs(z.z)));
			}
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Bounds LocalBox => new Bounds(center, size);
	}

	public sealed class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		internal override Bounds LocalBox => new Bounds(center, Vector3.one * 2 * radius);
	}

	public sealed class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2;
		public int direction { get; set; } = 1;
		internal override Bounds LocalBox { get { Vector3 s = Vector3.one * 2 * radius; s[direction] = Mathf.Max(height, 2 * radius); return new Bounds(center, s); } }
	}

	public sealed class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
		/// <summary>
		/// Collides as the mesh's bounding box; Unity collides against the mesh's actual shape.
		/// </summary>
		internal override Bounds LocalBox => sharedMesh != null ? sharedMesh.bounds : base.LocalBox;
	}

	public sealed class TerrainData : Object
	{
		public Vector3 size { get; set; }
	}

	public sealed class Terrain : MonoBehaviour
	{
		public TerrainData terrainData { get; set; }
	}

	public sealed class TerrainCollider : Collider
	{
		public TerrainData terrainData { get; set; }
		/// <summary>
		/// The whole terrain is one solid box of its full size; Unity collides against the
		/// terrain's height field.
		/// </summary>
		internal override Bounds LocalBox => terrainData != null ? new Bounds(terrainData.size * 0.5f, terrainData.size) : base.LocalBox;
	}

	// A wheel is a box of its radius. Grounded when a ray down its suspension meets a solid collider; a grounded wheel
	// drives its rigidbody forward by motorTorque / radius and brakes it by brakeTorque / radius (Physics applies both).
	public sealed class WheelCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float suspensionDistance { get; set; } = 0.1f;
		public float motorTorque { get; set; }
		public float brakeTorque { get; set; }
		public float steerAngle { get; set; }
		internal override Bounds LocalBox => new Bounds(center, Vector3.one * 2 * radius);
		internal Vector3 Forward => Quaternion.AngleAxis(steerAngle, transform.up) * transform.forward;
		public bool isGrounded {
			get {
				Rigidbody own = attachedRigidbody; Bounds b = bounds;
				return Physics.Cast(b.center, -transform.up, 0, b.extents.y + suspensionDistance + 0.05f, Physics.DefaultRaycastLayers,
					c => !c.isTrigger && c != this && (own == null || c.attachedRigidbody != own), out _);
			}
		}
		public float rpm {
			get { Rigidbody r = attachedRigidbody; return r == null || radius <= 0 ? 0 : Vector3.Dot(r.velocity, Forward) / (2 * Mathf.PI * radius) * 60; }
		}
	}

	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	// Move stops at solid colliders outside its own hierarchy (pushed out along the shallowest axis) and reports where it touched.
	public sealed class CharacterController : Collider
	{
		float fall;
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2;
		public bool isGrounded { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }
		public Vector3 velocity { get; private set; }
		/// <summary>
		/// The capsule is treated as a box of its diameter and height; Unity collides with the
		/// rounded capsule shape.
		/// </summary>
		internal override Bounds LocalBox => new Bounds(center, new Vector3(2 * radius, Mathf.Max(height, 2 * radius), 2 * radius));
		/// <summary>
		/// Only overlaps are pushed out; Unity's CharacterController also steps up ledges within
		/// stepOffset and stops on slopes steeper than slopeLimit, neither of which exists here.
		/// </summary>
		public CollisionFlags Move(Vector3 motion) {
			Vector3 start = transform.position;
			transform.position = start + motion;
			CollisionFlags f = CollisionFlags.None;
			foreach (Collider o in Physics.Live())
				if (!o.isTrigger && !o.transform.IsChildOf(transform) && !Physics.Ignored(this, o) && Physics.Push(bounds, o.bounds, out Vector3 push, out Vector3 n)) {
					transform.position += push;
					f |= n.y > 0.5f ? CollisionFlags.Below : n.y < -0.5f ? CollisionFlags.Above : CollisionFlags.Sides;
				}
			collisionFlags = f;
			isGrounded = (f & CollisionFlags.Below) != 0;
			velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
			return f;
		}
		public bool SimpleMove(Vector3 speed) {
			fall = isGrounded ? 0 : fall + Physics.gravity.y * Time.deltaTime;
			Move(new Vector3(speed.x, fall, speed.z) * Time.deltaTime);
			return isGrounded;
		}
	}

	public class Cloth : Component { }

	public sealed class InteractiveCloth : Cloth
	{
		internal Collider attachedTo;
		/// <summary>
		/// tearable and twoWayInteraction are ignored and only the collider is recorded, whereas
		/// Unity uses them to let the cloth tear and push the attached body.
		/// </summary>
		public void AttachToCollider(Collider collider, bool tearable = false, bool twoWayInteraction = false) => attachedTo = collider;
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
		// As in Unity: the rigidbody's transform when the collider belongs to one, else the collider's.
		public Transform transform { get { Rigidbody r = rigidbody; return r != null ? r.transform : collider != null ? collider.transform : null; } }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject => collider != null ? collider.gameObject : null;
		public ContactPoint[] contacts { get; internal set; }
	}
}
