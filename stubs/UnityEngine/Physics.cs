// Stand-in for the Unity engine (not Unity's code): Physics queries against collider boxes, and the fixed step that moves
// rigidbodies, stops them at solid colliders and sends the trigger and collision messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2, DefaultRaycastLayers = ~IgnoreRaycastLayer, AllLayers = -1;
		const float Skin = 0.01f;
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
		public static bool raycastsHitTriggers { get; set; } = true;
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>(); // value: a trigger pair

		static (Collider, Collider) Key(Collider a, Collider b) => a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
		internal static bool Ignored(Collider a, Collider b) => ignored.Count > 0 && ignored.Contains(Key(a, b));
		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true) {
			if (collider1 == null || collider2 == null) return;
			if (ignore) ignored.Add(Key(collider1, collider2)); else ignored.Remove(Key(collider1, collider2));
		}

		// Components of type T on active scene objects (not prefabs).
		internal static List<T> Active<T>() where T : Component {
			var list = new List<T>();
			foreach (GameObject go in Host.objects) {
				if (go.dead) continue;
				int n = list.Count;
				foreach (Component c in go.comps) if (c is T t && !c.dead) list.Add(t);
				if (list.Count > n && (!go.activeInHierarchy || Host.IsAsset(go))) list.RemoveRange(n, list.Count - n);
			}
			return list;
		}
		// Enabled colliders with a shape.
		internal static List<Collider> Live() => Active<Collider>().FindAll(c => c.enabled && c.LocalBox.size != Vector3.zero);

		static Vector3 Closest(Bounds b, Vector3 p) => Vector3.Max(b.min, Vector3.Min(b.max, p));
		// Distance along a unit ray to where it enters box b, and that face's normal; false when it misses or starts inside.
		static bool RayBox(Vector3 o, Vector3 d, Bounds b, out float t, out Vector3 n) {
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity; int axis = -1;
			Vector3 lo = b.min, hi = b.max; t = 0; n = Vector3.zero;
			for (int i = 0; i < 3; i++) {
				if (Mathf.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2) (t1, t2) = (t2, t1);
				if (t1 > tmin) { tmin = t1; axis = i; }
				tmax = Mathf.Min(tmax, t2);
			}
			if (axis < 0 || tmin > tmax || tmin < 0) return false;
			t = tmin; n[axis] = -Mathf.Sign(d[axis]); return true;
		}

		// The nearest collider a sphere of the radius (0: a ray) meets along the direction. Colliders the ray starts inside are
		// not hit; a sphere that starts touching one hits it at distance 0 when cast towards it (within 45 degrees), else not.
		internal static bool Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask, Func<Collider, bool> accept, out RaycastHit hit) {
			hit = default;
			Vector3 d = direction.normalized;
			if (d == Vector3.zero) return false;
			bool found = false; float best = maxDistance;
			foreach (Collider c in stepping ? stepLive : Live()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !accept(c)) continue;
				Bounds b = stepping ? Box(c) : c.bounds, e = new Bounds(b.center, b.size + Vector3.one * 2 * radius);
				float t; Vector3 n;
				if (radius > 0 && e.Contains(origin)) {
					n = (origin - Closest(b, origin)).normalized;
					if (b.Contains(origin) || Vector3.Dot(n, d) > -0.7f) continue;
					t = 0;
				} else if (!RayBox(origin, d, e, out t, out n)) continue;
				if (t <= best) { best = t; found = true; hit = new RaycastHit { point = Closest(b, origin + d * t), normal = n, distance = t, collider = c }; }
			}
			return found;
		}
		static bool Hits(Collider c) => raycastsHitTriggers || !c.isTrigger;

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => Cast(origin, direction, 0, distance, layerMask, Hits, out _);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => Cast(origin, direction, 0, distance, layerMask, Hits, out hitInfo);
		public static bool Raycast(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => Cast(ray.origin, ray.direction, 0, distance, layerMask, Hits, out _);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => Cast(ray.origin, ray.direction, 0, distance, layerMask, Hits, out hitInfo);
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => Cast(origin, direction, radius, distance, layerMask, Hits, out hitInfo);
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => Cast(ray.origin, ray.direction, radius, distance, layerMask, Hits, out hitInfo);
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers) => Cast(start, end - start, 0, Vector3.Distance(start, end), layerMask, Hits, out _);
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers) => Cast(start, end - start, 0, Vector3.Distance(start, end), layerMask, Hits, out hitInfo);
		// Colliders whose boxes come within the radius (triggers too), as in Unity 4.
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers) {
			var found = new List<Collider>();
			foreach (Collider c in Live())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && Vector3.Distance(Closest(c.bounds, position), position) <= radius) found.Add(c);
			return found.ToArray();
		}

		// True when box a touches box b (within a small skin); push moves a out of b along the shallowest axis (or the way of
		// least cost, when a cost, never below the way's length, is given), normal points from b to a.
		internal static bool Push(Bounds a, Bounds b, out Vector3 push, out Vector3 normal, Func<Vector3, float> cost = null) {
			push = normal = Vector3.zero;
			float best = float.MaxValue, sign = 1; int axis = 0;
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			for (int i = 0; i < 3; i++) {
				float up = bmax[i] - amin[i], down = amax[i] - bmin[i];
				if (up < -Skin || down < -Skin) return false;
				if (Mathf.Min(up, down) < best) { best = Mathf.Min(up, down); axis = i; sign = up < down ? 1 : -1; }
			}
			normal[axis] = sign; push[axis] = sign * Mathf.Max(best, 0);
			if (cost == null) return true;
			best = cost(push);
			if (best <= push.magnitude) return true;   // a way costs at least its length, and no way is shorter
			for (int i = 0; i < 6; i++) {
				Vector3 way = Vector3.zero; sign = i % 2 == 0 ? 1 : -1;
				way[i / 2] = sign * Mathf.Max(sign > 0 ? bmax[i / 2] - amin[i / 2] : amax[i / 2] - bmin[i / 2], 0);
				float c = cost(way);
				if (c < best) { best = c; push = way; normal = Vector3.zero; normal[i / 2] = sign; }
			}
			return true;
		}

		static void Send(Collider to, string message, object arg) {
			GameObject go = to.gameObject;
			Messaging.Send(go, message, arg, true, SendMessageOptions.DontRequireReceiver);
			Rigidbody r = to.attachedRigidbody;
			if (r != null && r.gameObject != go) Messaging.Send(r.gameObject, message, arg, true, SendMessageOptions.DontRequireReceiver);
		}

		// One fixed step: wheels drive, rigidbodies fall and move (swept along their path), are pushed out of solid colliders,
		// then every pair that touches with a rigidbody or CharacterController on one side gets its messages.
		static readonly Dictionary<Collider, Bounds> box = new Dictionary<Collider, Bounds>();     // during a step
		static readonly Dictionary<Collider, Rigidbody> bodyOf = new Dictionary<Collider, Rigidbody>();
		static bool stepping;
		static List<Collider> stepLive;   // the step's colliders, for the casts of its moves
		static Bounds Box(Collider c) => box.TryGetValue(c, out Bounds b) ? b : (box[c] = c.bounds);
		internal static void Step(float dt) {
			ignored.RemoveWhere(k => k.Item1 == null || k.Item2 == null);
			List<Collider> live = stepLive = Live();
			box.Clear(); bodyOf.Clear(); stepping = true;
			foreach (Collider c in live) bodyOf[c] = c.attachedRigidbody;
			foreach (Collider c in live)
				if (c is WheelCollider w && bodyOf[c] is Rigidbody wr && !wr.isKinematic && w.radius > 0 && w.isGrounded) {
					float m = Mathf.Max(wr.mass, 0.0001f);
					Vector3 f = w.Forward, v = wr.velocity + f * (w.motorTorque / w.radius / m * dt);
					float s = Vector3.Dot(v, f);
					wr.velocity = v - f * Mathf.Sign(s) * Mathf.Min(Mathf.Abs(s), w.brakeTorque / w.radius / m * dt);
					if (w.steerAngle == 0) { Vector3 side = Vector3.Cross(w.transform.up, f); wr.velocity -= side * Vector3.Dot(wr.velocity, side); }   // it grips: no sliding sideways
					// A steered wheel ahead of the body turns it (and its way) round the vertical as a bicycle would, the wheelbase taken as twice the wheel's reach.
					float reach = Vector3.Dot(w.transform.position - wr.position, wr.transform.forward);
					if (w.steerAngle == 0 || reach <= 0.01f) continue;
					Quaternion turn = Quaternion.AngleAxis(Vector3.Dot(wr.velocity, wr.transform.forward) * Mathf.Tan(w.steerAngle * Mathf.Deg2Rad) / (2 * reach) * dt * Mathf.Rad2Deg, Vector3.up);
					wr.rotation = turn * wr.rotation; wr.velocity = turn * wr.velocity;
				}
			foreach (Rigidbody r in Active<Rigidbody>()) if (!r.isKinematic) Move(r, dt, live);
			var now = new Dictionary<(Collider, Collider), bool>();
			var contacts = new List<(Collider, Collider, Vector3, Vector3)>();
			foreach (Collider a in live) {
				Rigidbody ra = bodyOf[a];
				if (ra == null && !(a is CharacterController) || a is WheelCollider) continue;   // a wheel touches the ground only, by its ray
				Bounds ba = Box(a);
				foreach (Collider b in live) {
					Bounds bb = Box(b);
					if (ReferenceEquals(a, b) || b is WheelCollider || !Push(ba, bb, out _, out Vector3 n) || now.ContainsKey(Key(a, b))) continue;
					Rigidbody rb = bodyOf[b];
					if (ra != null && ra == rb || ra != null && !ra.detectCollisions || rb != null && !rb.detectCollisions || Ignored(a, b)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && !(ra != null && !ra.isKinematic || rb != null && !rb.isKinematic)) continue;
					now[Key(a, b)] = trigger;
					if (!trigger && !touching.ContainsKey(Key(a, b))) contacts.Add((a, b, (Vector3.Max(ba.min, bb.min) + Vector3.Min(ba.max, bb.max)) * 0.5f, n));
				}
			}
			box.Clear(); bodyOf.Clear(); stepping = false;
			var old = touching; touching = now;
			foreach (var (a, b, p, n) in contacts) {
				Send(a, "OnCollisionEnter", new Collision { collider = b, contacts = new[] { new ContactPoint { point = p, normal = n } } });
				Send(b, "OnCollisionEnter", new Collision { collider = a, contacts = new[] { new ContactPoint { point = p, normal = -n } } });
			}
			foreach (var pair in now)
				if (pair.Value) {
					string m = old.ContainsKey(pair.Key) ? "OnTriggerStay" : "OnTriggerEnter";
					Send(pair.Key.Item1, m, pair.Key.Item2); Send(pair.Key.Item2, m, pair.Key.Item1);
				}
			var alive = new HashSet<Collider>(live);
			foreach (var pair in old)
				if (pair.Value && !now.ContainsKey(pair.Key) && alive.Contains(pair.Key.Item1) && alive.Contains(pair.Key.Item2)) {
					Send(pair.Key.Item1, "OnTriggerExit", pair.Key.Item2); Send(pair.Key.Item2, "OnTriggerExit", pair.Key.Item1);
				}
		}

		// Colliders of a rigidbody's own hierarchy never block it.
		static void Move(Rigidbody r, float dt, List<Collider> live) {
			Vector3 v = (r.velocity + r.accel * dt + (r.useGravity ? gravity * dt : Vector3.zero)) * Mathf.Clamp01(1 - r.drag * dt);
			Vector3 w = (r.angularVelocity + r.angularAccel * dt) * Mathf.Clamp01(1 - r.angularDrag * dt);
			r.accel = r.angularAccel = Vector3.zero;
			RigidbodyConstraints k = r.constraints;
			if ((k & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
			if ((k & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
			if ((k & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
			if (r.freezeRotation) w = Vector3.zero;
			if ((k & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0;
			if ((k & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0;
			if ((k & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0;
			r.angularVelocity = w;
			Transform rt = r.transform;
			var mine = live.FindAll(c => c.transform.IsChildOf(rt));
			var own = mine.FindAll(c => !c.isTrigger && bodyOf[c] == r);
			Func<Collider, bool> solid = c => !c.isTrigger && bodyOf.ContainsKey(c) && (bodyOf[c] == null || bodyOf[c].detectCollisions)
				&& !mine.Contains(c) && !own.Exists(o => Ignored(o, c));
			// Out of a loose body the way that moves it least, counting what the fixed colliders it then meets push back, and
			// never into one so deep that it would come out beyond (the floor under him).
			void Away(Bounds at, Collider c, out Vector3 push, out Vector3 n) => Push(at, Box(c), out push, out n, p => {
				float sum = p.magnitude;
				foreach (Collider s in live)
					if (s != c && (bodyOf[s] == null || bodyOf[s].isKinematic) && Push(new Bounds(at.center + p, at.size), Box(s), out Vector3 back, out _) && solid(s))
						sum += Vector3.Dot(back, p) > Skin * p.magnitude ? float.PositiveInfinity : back.magnitude;
				return sum;
			});
			if (w != Vector3.zero) r.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * r.rotation;
			Vector3 from = r.position, to = from + v * dt;
			if (r.detectCollisions && own.Count > 0 && Cast(from, v, 0, (to - from).magnitude, AllLayers, solid, out RaycastHit h)) to = from + v.normalized * h.distance;
			r.position = to;
			foreach (Collider c in mine) box.Remove(c);
			if (r.detectCollisions)
				foreach (Collider o in own) {
					Bounds bo = o.bounds;   // taken again only when a push moved it
					foreach (Collider c in live)
						if (Push(bo, Box(c), out Vector3 push, out Vector3 n) && solid(c)) {
							Rigidbody ob = bodyOf[c]; bool loose = ob != null && !ob.isKinematic;
							// Against a loose body each moves by the other's share of their masses.
							if (loose) { Away(bo, c, out push, out n); push *= ob.mass / (r.mass + ob.mass); }
							r.position += push; bo = o.bounds;
							float into = Vector3.Dot(v, n);
							if (into >= 0) continue;
							// A loose body takes its share of the blow: both go on together along the normal, by their masses.
							float on = loose ? Vector3.Dot(ob.velocity, n) : 0, common = 0;
							if (loose && on > into) { common = (r.mass * into + ob.mass * on) / (r.mass + ob.mass); ob.velocity += n * (common - on); }
							v -= n * (into - common);
						}
				}
			foreach (Collider c in mine) box.Remove(c);
			r.velocity = v;
		}
	}

	internal static partial class Hooks
	{
		static partial void PhysicsStep(float fixedDeltaTime) { Physics.Step(fixedDeltaTime); WorldParticleCollider.Step(); }
	}
}
