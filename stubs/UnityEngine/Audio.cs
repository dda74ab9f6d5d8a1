// Stand-in for the Unity engine (not Unity's code): AudioClip, AudioSource and AudioListener; nothing is heard, playback is timed.
namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public sealed class AudioClip : Object
	{
		public float length { get; private set; }
		// Not Unity's signature: a blank clip of the given length in seconds.
		public static AudioClip Create(string name, float length) => new AudioClip { name = name, length = length };
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1;
		/// <summary>
		/// Pausing does not halt AudioSource timing here; in Unity it pauses all sources.
		/// </summary>
		public static bool pause { get; set; }
	}

	public sealed class AudioSource : Behaviour
	{
		bool playing;
		float started, oneShotEnd = -1;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool ignoreListenerVolume { get; set; }
		public int priority { get; set; } = 128;
		public float minDistance { get; set; } = 1;
		public float maxDistance { get; set; } = 500;
		public float spread { get; set; }
		public float dopplerLevel { get; set; } = 1;
		public AudioRolloffMode rolloffMode { get; set; }
		float Elapsed => (Time.time - started) * Mathf.Abs(pitch);
		bool ClipPlaying => playing && clip != null && (loop || Elapsed < clip.length);
		public bool isPlaying => enabled && (ClipPlaying || Time.time < oneShotEnd);
		public float time {
			get => !ClipPlaying ? 0 : loop && clip.length > 0 ? Elapsed % clip.length : Elapsed;
			set => started = Time.time - value / Mathf.Max(Mathf.Abs(pitch), 0.0001f);
		}
		public void Play() { playing = true; started = Time.time; }
		public void Stop() { playing = false; oneShotEnd = -1; }
		/// <summary>
		/// volumeScale is ignored; Unity scales the one-shot's loudness by it.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) {
			if (clip != null) oneShotEnd = Mathf.Max(oneShotEnd, Time.time + clip.length / Mathf.Max(Mathf.Abs(pitch), 0.0001f));
		}
	}
}
