// Stand-in for the Unity engine (not Unity's code): ParticleSystem and the legacy ParticleEmitter; no particles are simulated, values are
// kept; a legacy emitter's WorldParticleCollider casts the particles' path for OnParticleCollision.
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		bool playing = true;
		public bool enableEmission { get; set; } = true;
		public float duration { get; set; } = 5;
		public float startLifetime { get; set; } = 5;
		public bool isPlaying => playing;
		public int particleCount { get; private set; }
		public void Play() => playing = true;
		public void Stop() => playing = false;
		public void Emit(int count) => particleCount += count;
	}

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
		public float maxEnergy { get; set; } = 5;   // the longest a particle lives, in seconds
		public Vector3 localVelocity { get; set; }   // a particle's start velocity along the emitter's axes
	}

	// Legacy particle collisions: while its emitter emits, the particles' path (localVelocity for maxEnergy seconds) is cast
	// each fixed step against the solid colliders on collidesWith; with sendCollisionMessage the emitter's object gets
	// OnParticleCollision(the object hit).
	public sealed class WorldParticleCollider : Component
	{
		public LayerMask collidesWith { get; set; } = -1;
		public bool sendCollisionMessage { get; set; }
		internal static void Step() {
			foreach (WorldParticleCollider w in Physics.Active<WorldParticleCollider>()) {
				ParticleEmitter e = w.GetComponent<ParticleEmitter>();
				if (!w.sendCollisionMessage || e == null || !e.emit) continue;
				Vector3 v = w.transform.TransformDirection(e.localVelocity);
				if (Physics.Cast(w.transform.position, v, 0, v.magnitude * e.maxEnergy, w.collidesWith, c => !c.isTrigger, out RaycastHit hit))
					Messaging.Send(w.gameObject, "OnParticleCollision", hit.collider.gameObject, true, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
