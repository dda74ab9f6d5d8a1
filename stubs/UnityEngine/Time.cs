// Stand-in for the Unity engine (not Unity's code): Time, the player loop's clock (advanced by Host.Step).
using System.Diagnostics;

namespace UnityEngine
{
	public sealed class Time
	{
		static readonly Stopwatch clock = Stopwatch.StartNew();
		internal static double now, fixedNow;
		internal static float delta;
		internal static bool inFixed;
		internal static double Now => inFixed ? fixedNow : now;
		// Inside FixedUpdate, time and deltaTime are those of the fixed step, as in Unity.
		public static float time => (float)(inFixed ? fixedNow : now);
		public static float deltaTime => inFixed ? fixedDeltaTime : delta;
		public static float fixedTime => (float)fixedNow;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
		public static int frameCount { get; internal set; }
		internal static void Reset() { now = fixedNow = 0; delta = 0; frameCount = 0; inFixed = false; timeScale = 1f; fixedDeltaTime = 0.02f; }
	}
}
