// Stand-in for the Unity engine (not Unity's code): ParticleSystem and the legacy ParticleEmitter; no particles are simulated, values are kept.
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
	}
}
