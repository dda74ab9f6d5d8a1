// Stand-in for the Unity engine (not Unity's code): Random, a seedable generator.
using System;

namespace UnityEngine
{
	public sealed class Random
	{
		static int _seed = Environment.TickCount;
		static System.Random rng = new System.Random(_seed);
		public static int seed { get => _seed; set { _seed = value; rng = new System.Random(value); } }
		// The float form includes max; the int form excludes it (and gives min when max <= min).
		public static float Range(float min, float max) => min + (max - min) * (float)(rng.Next(0x1000001) / (double)0x1000000);
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		public static Vector3 insideUnitSphere { get { Vector3 v; do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f); return v; } }
	}
}
