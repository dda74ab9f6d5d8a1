// Stand-in for the Unity engine (not Unity's code): small core enums and classes.
namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	public enum Space { World = 0, Self = 1 }
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5, WindowsEditor = 7, LinuxPlayer = 13 }

	// A reference to engine-side data (AnimationState): compares and tests as a plain reference.
	public class TrackedReference
	{
		public static bool operator ==(TrackedReference x, TrackedReference y) => ReferenceEquals(x, y);
		public static bool operator !=(TrackedReference x, TrackedReference y) => !ReferenceEquals(x, y);
		public static implicit operator bool(TrackedReference x) => !ReferenceEquals(x, null);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
	}

	public class ScriptableObject : Object { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}
}
