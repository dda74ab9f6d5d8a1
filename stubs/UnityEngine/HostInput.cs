// Stand-in for the Unity engine (not Unity's code): the host's side of input (keys, mouse, typing) and of the drawn GUI.
using System.Collections.Generic;

namespace UnityEngine
{
	// One thing the last Repaint pass drew: its kind (Button, Label, Box, Texture, TextField, PasswordField, Toggle, Slider,
	// ScrollView), its text (a texture's name for images), its rect on screen and, for toggles and sliders, its value.
	public class DrawnItem
	{
		public string Kind { get; }
		public string Text { get; }
		public Rect Rect { get; }
		public bool Enabled { get; }
		public string Value { get; }
		internal readonly long Key;
		internal DrawnItem(string kind, string text, Rect rect, bool enabled, string value, long key) { Kind = kind; Text = text; Rect = rect; Enabled = enabled; Value = value; Key = key; }
		public override string ToString() => Kind + " \"" + Text.Replace("\n", "\\n") + "\" (" + (int)Rect.x + "," + (int)Rect.y + "," + (int)Rect.width + "," + (int)Rect.height + ")"
			+ (Value != null ? " = " + Value : "") + (Enabled ? "" : " disabled");
	}

	public static class HostInput
	{
		internal struct Act { public const int Down = 0, Up = 1, Move = 2, Scroll = 3; public int kind; public KeyCode key; public Vector2 pos; public float f; }
		internal static readonly List<List<Act>> slots = new();   // what happens at the start of the next frames, one list a frame
		static List<Act> Slot(int i) { while (slots.Count <= i) slots.Add(new List<Act>()); return slots[i]; }

		// A key or mouse button (Mouse0..Mouse6, at the mouse's place): down in the next frame, up in the one after.
		public static void PressKey(KeyCode key) { Slot(0).Add(new Act { kind = Act.Down, key = key }); Slot(1).Add(new Act { kind = Act.Up, key = key }); }
		public static void Hold(KeyCode key, float seconds) => Slot(0).Add(new Act { kind = Act.Down, key = key, f = seconds });
		public static void MoveMouse(float x, float y) => Slot(0).Add(new Act { kind = Act.Move, pos = new Vector2(x, y) });   // GUI coordinates
		public static void Click(float x, float y) { MoveMouse(x, y); PressKey(KeyCode.Mouse0); }
		public static void Scroll(float notches) => Slot(0).Add(new Act { kind = Act.Scroll, f = notches });   // up is positive
		public static Vector2 MousePosition => Input.mouse;
		public static IReadOnlyList<DrawnItem> Drawn => GUI.drawn;
		// Enters text into the text or password field drawn as item N of the last pass; the field returns it in the next frame.
		public static bool Type(int drawnIndex, string text) {
			if (drawnIndex < 0 || drawnIndex >= GUI.drawn.Count) return false;
			var d = GUI.drawn[drawnIndex];
			if (!d.Enabled || (d.Kind != "TextField" && d.Kind != "PasswordField")) return false;
			GUI.typed[d.Key] = text ?? "";
			return true;
		}
	}
}
