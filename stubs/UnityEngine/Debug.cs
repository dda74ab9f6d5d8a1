// Stand-in for the Unity engine (not Unity's code): Debug, console logging.
using System;

namespace UnityEngine
{
	public sealed class Debug
	{
		static readonly object gate = new object();
		static void Write(string prefix, object message) { lock (gate) Console.Out.WriteLine(prefix + (message == null ? "Null" : message.ToString())); }
		public static void Log(object message) => Write("", message);
		public static void Log(object message, Object context) => Write("", message);
		public static void LogWarning(object message) => Write("Warning: ", message);
		public static void LogWarning(object message, Object context) => Write("Warning: ", message);
		public static void LogError(object message) => Write("Error: ", message);
		public static void LogError(object message, Object context) => Write("Error: ", message);
		// There is no scene view to draw into: lines are accepted and not shown.
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
	}
}
