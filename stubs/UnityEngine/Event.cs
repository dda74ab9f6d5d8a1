// Stand-in for the Unity engine (not Unity's code): Event, the input event an OnGUI pass handles, and EventType.
namespace UnityEngine
{
	public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, Ignore = 11, Used = 12, keyDown = 4 }

	public sealed class Event
	{
		internal Vector2 pos;   // screen position, GUI coordinates (top-left origin)
		public static Event current { get; set; }
		public EventType type { get; set; }
		// Inside OnGUI it is given in the space of the current GUI.matrix and scroll view, as the controls see it.
		public Vector2 mousePosition => this == GUI.ev ? GUI.ToLocal(pos) : pos;
		public Vector2 delta { get; set; }
		public KeyCode keyCode { get; set; }
		public char character { get; set; }
		public int button { get; set; }
		public bool capsLock { get; set; }
		public bool shift { get; set; }
		public bool isMouse => type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseMove || type == EventType.MouseDrag;
		public bool isKey => type == EventType.KeyDown || type == EventType.KeyUp;
		public void Use() { type = EventType.Used; }
	}
}
