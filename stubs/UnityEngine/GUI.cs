// Stand-in for the Unity engine (not Unity's code): GUI controls, run for each input event and once to draw, recording what is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUI
	{
		/// <summary>
		/// color, backgroundColor and contentColor are only stored and reset here, and no drawn
		/// item records them, while Unity tints what it draws with them.
		/// </summary>
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		/// <summary>
		/// depth is stored and never read in this stub, so OnGUI runs in the order of the list it
		/// is given; Unity uses it to order the GUI of different behaviours.
		/// </summary>
		public static int depth { get; set; }
		public static string tooltip { get; set; } = "";   // the tooltip of the control under the mouse
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		static GUISkin defaultSkin, setSkin;
		public static GUISkin skin { get => setSkin != null ? setSkin : defaultSkin ??= new GUISkin(); set => setSkin = value; }

		internal static Event ev;                  // the event of the running pass
		static bool paint;                         // a Repaint pass: record what is drawn
		static long owner; static int count;       // control key: the behaviour and the control's place among its controls
		internal static long hot;                  // the control holding the mouse between down and up
		static string nextName, focus = "";
		static Vector2 off; static Rect? clip;     // scroll views: offset of the content and visible area (before the matrix)
		static readonly Stack<(Vector2, Rect?)> views = new();
		static readonly Dictionary<long, string> names = new();
		internal static readonly Dictionary<long, string> typed = new();   // host-typed text by control key, for the next frame
		static List<DrawnItem> drawing = new();
		internal static List<DrawnItem> drawn = new();

		internal static void Run(List<MonoBehaviour> withOnGUI) {
			names.Clear();
			foreach (var e in Input.events.ToArray()) Pass(withOnGUI, e);
			// Unity also sends OnGUI a Layout event ahead of each of these events unless
			// useGUILayout is off; this stub sends none.
			Pass(withOnGUI, Input.Repaint());
			typed.Clear();
		}
		static void Pass(List<MonoBehaviour> list, Event e) {
			var type = e.type;
			ev = e; Event.current = e; paint = type == EventType.Repaint;
			if (paint) drawing = new List<DrawnItem>();
			for (int i = 0; i < list.Count; i++) {
				var mb = list[i];
				if (!mb || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
				owner = (long)mb.GetInstanceID() << 20; count = 0; nextName = null; off = new Vector2(0, 0); clip = null; views.Clear();
				matrix = Matrix4x4.identity; color = backgroundColor = contentColor = Color.white; enabled = true; tooltip = "";
				Messaging.Call(mb, "OnGUI");   // logs what the game throws and goes on
			}
			if (type == EventType.MouseUp) hot = 0;
			if (paint) drawn = drawing;
			ev = null; Event.current = null;
		}

		// Coordinates: screen = matrix * (local + off).
		static Vector2 Map(float x, float y) { var m = matrix; return new Vector2(m.m00 * x + m.m01 * y + m.m03, m.m10 * x + m.m11 * y + m.m13); }
		internal static Vector2 Unclip(Vector2 p) => new Vector2(p.x + off.x, p.y + off.y);
		internal static Vector2 ToLocal(Vector2 p) {
			var m = matrix;
			float d = m.m00 * m.m11 - m.m01 * m.m10, x = p.x - m.m03, y = p.y - m.m13;
			if (d != 0) p = new Vector2((m.m11 * x - m.m01 * y) / d, (m.m00 * y - m.m10 * x) / d);
			return new Vector2(p.x - off.x, p.y - off.y);
		}
		static bool Inside(Rect r) {
			if (ev == null) return false;
			var p = ToLocal(ev.pos);
			return r.Contains(p) && (clip == null || clip.Value.Contains(Unclip(p)));
		}
		static bool Hits(Rect r) => enabled && Inside(r);
		static long Id() {
			long id = owner + ++count;
			if (nextName != null) { names[id] = nextName; nextName = null; }
			return id;
		}
		static string Name(Texture t) => t != null ? t.name ?? "" : "";
		static string Text(GUIContent c) => c == null ? "" : !string.IsNullOrEmpty(c.text) ? c.text : Name(c.image);

		static void Draw(string kind, Rect r, string text, string tip, long id, string value = null) {
			if (!string.IsNullOrEmpty(tip) && Inside(r)) tooltip = tip;
			if (!paint) return;
			float x0 = r.x + off.x, y0 = r.y + off.y, x1 = x0 + r.width, y1 = y0 + r.height;
			if (clip is Rect c) {
				x0 = Math.Max(x0, c.x); y0 = Math.Max(y0, c.y); x1 = Math.Min(x1, c.x + c.width); y1 = Math.Min(y1, c.y + c.height);
				if (x1 <= x0 || y1 <= y0) return;
			}
			Vector2 a = Map(x0, y0), b = Map(x1, y0), e = Map(x0, y1), f = Map(x1, y1);
			float minX = Math.Min(Math.Min(a.x, b.x), Math.Min(e.x, f.x)), minY = Math.Min(Math.Min(a.y, b.y), Math.Min(e.y, f.y));
			float maxX = Math.Max(Math.Max(a.x, b.x), Math.Max(e.x, f.x)), maxY = Math.Max(Math.Max(a.y, b.y), Math.Max(e.y, f.y));
			drawing.Add(new DrawnItem(kind, text ?? "", new Rect(minX, minY, maxX - minX, maxY - minY), enabled, value, id));
		}
		// A click: mouse down inside takes the control, mouse up inside it again returns true.
		static bool Clicked(Rect r, long id) {
			if (ev == null) return false;
			if (ev.type == EventType.MouseDown && Hits(r)) { hot = id; ev.Use(); }
			else if (ev.type == EventType.MouseUp && hot == id) { hot = 0; ev.Use(); return Inside(r); }
			return false;
		}

		public static void Label(Rect position, string text) => Draw("Label", position, text, null, 0);
		public static void Label(Rect position, Texture image) => Draw("Label", position, Name(image), null, 0);
		public static void Label(Rect position, GUIContent content) => Draw("Label", position, Text(content), content?.tooltip, 0);
		/// <summary>
		/// The style is ignored here and in the other overloads that take one, so only kind, text
		/// and rect are recorded; Unity draws the control with that style.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) => Label(position, text);
		public static void Label(Rect position, Texture image, GUIStyle style) => Label(position, image);
		public static void Label(Rect position, GUIContent content, GUIStyle style) => Label(position, content);
		public static void Box(Rect position, string text) => Draw("Box", position, text, null, 0);
		public static void Box(Rect position, Texture image) => Draw("Box", position, Name(image), null, 0);
		public static void Box(Rect position, GUIContent content) => Draw("Box", position, Text(content), content?.tooltip, 0);
		public static void Box(Rect position, string text, GUIStyle style) => Box(position, text);
		public static void Box(Rect position, Texture image, GUIStyle style) => Box(position, image);
		public static void Box(Rect position, GUIContent content, GUIStyle style) => Box(position, content);
		/// <summary>
		/// Scale mode, alpha blending and aspect are ignored, so only the texture's name and the
		/// given rect are recorded; Unity fits the image into the rect by scaleMode.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill, bool alphaBlend = true, float imageAspect = 0)
			=> Draw("Texture", position, Name(image), null, 0);

		public static bool Button(Rect position, string text) => Button(position, new GUIContent(text), null);
		public static bool Button(Rect position, Texture image) => Button(position, new GUIContent(image), null);
		public static bool Button(Rect position, GUIContent content) => Button(position, content, null);
		public static bool Button(Rect position, string text, GUIStyle style) => Button(position, new GUIContent(text), style);
		public static bool Button(Rect position, Texture image, GUIStyle style) => Button(position, new GUIContent(image), style);
		public static bool Button(Rect position, GUIContent content, GUIStyle style) {
			long id = Id();
			Draw("Button", position, Text(content), content?.tooltip, id);
			return Clicked(position, id);
		}

		public static bool Toggle(Rect position, bool value, string text) => Toggle(position, value, new GUIContent(text), null);
		public static bool Toggle(Rect position, bool value, Texture image) => Toggle(position, value, new GUIContent(image), null);
		public static bool Toggle(Rect position, bool value, GUIContent content) => Toggle(position, value, content, null);
		public static bool Toggle(Rect position, bool value, string text, GUIStyle style) => Toggle(position, value, new GUIContent(text), style);
		public static bool Toggle(Rect position, bool value, Texture image, GUIStyle style) => Toggle(position, value, new GUIContent(image), style);
		public static bool Toggle(Rect position, bool value, GUIContent content, GUIStyle style) {
			long id = Id();
			Draw("Toggle", position, Text(content), content?.tooltip, id, value ? "on" : "off");
			return Clicked(position, id) ? !value : value;
		}

		public static string TextField(Rect position, string text) => Field("TextField", position, text, -1, '\0');
		public static string TextField(Rect position, string text, int maxLength) => Field("TextField", position, text, maxLength, '\0');
		public static string TextField(Rect position, string text, GUIStyle style) => Field("TextField", position, text, -1, '\0');
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style) => Field("TextField", position, text, maxLength, '\0');
		public static string PasswordField(Rect position, string password, char maskChar) => Field("PasswordField", position, password, -1, maskChar);
		public static string PasswordField(Rect position, string password, char maskChar, int maxLength) => Field("PasswordField", position, password, maxLength, maskChar);
		public static string PasswordField(Rect position, string password, char maskChar, GUIStyle style) => Field("PasswordField", position, password, -1, maskChar);
		public static string PasswordField(Rect position, string password, char maskChar, int maxLength, GUIStyle style) => Field("PasswordField", position, password, maxLength, maskChar);
		// Returns what the host typed into this field (HostInput.Type), else the text it was given.
		static string Field(string kind, Rect r, string text, int maxLength, char mask) {
			long id = Id();
			text ??= "";
			// Key events in the pass never edit the text in this stub; in Unity the focused field
			// is edited by the KeyDown events it receives.
			if (enabled && typed.TryGetValue(id, out var t)) { typed.Remove(id); text = maxLength >= 0 && t.Length > maxLength ? t.Substring(0, maxLength) : t; }
			Draw(kind, r, mask == '\0' ? text : new string(mask, text.Length), null, id);
			if (ev != null && ev.type == EventType.MouseDown && Hits(r)) { focus = names.TryGetValue(id, out var n) ? n : ""; ev.Use(); }
			return text;
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) => HorizontalSlider(position, value, leftValue, rightValue, null, null);
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb) {
			long id = Id();
			Draw("Slider", position, "", null, id, value.ToString("0.###", CultureInfo.InvariantCulture));
			if (ev == null) return value;
			// Only MouseDown sets the value here, so MouseDrag events leave it unchanged; Unity's
			// slider keeps following the mouse while the thumb is dragged.
			if (ev.type == EventType.MouseDown && Hits(position)) {
				hot = id; ev.Use();
				float x = position.width > 0 ? (ToLocal(ev.pos).x - position.x) / position.width : 0;
				value = leftValue + Math.Clamp(x, 0f, 1f) * (rightValue - leftValue);
			}
			else if (ev.type == EventType.MouseUp && hot == id) { hot = 0; ev.Use(); }
			return value;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) => BeginScrollView(position, scrollPosition, viewRect, false, false);
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical) {
			Draw("ScrollView", position, "", null, 0);
			float sx = scrollPosition.x, sy = scrollPosition.y;
			if (ev != null && ev.type == EventType.ScrollWheel && Hits(position)) { sy += ev.delta.y * 20; ev.Use(); }
			sx = Math.Clamp(sx, 0, Math.Max(0, viewRect.width - position.width));
			sy = Math.Clamp(sy, 0, Math.Max(0, viewRect.height - position.height));
			views.Push((off, clip));
			float x0 = position.x + off.x, y0 = position.y + off.y, x1 = x0 + position.width, y1 = y0 + position.height;
			if (clip is Rect c) { x0 = Math.Max(x0, c.x); y0 = Math.Max(y0, c.y); x1 = Math.Max(x0, Math.Min(x1, c.x + c.width)); y1 = Math.Max(y0, Math.Min(y1, c.y + c.height)); }
			clip = new Rect(x0, y0, x1 - x0, y1 - y0);
			off = new Vector2(off.x + position.x - sx - viewRect.x, off.y + position.y - sy - viewRect.y);
			return new Vector2(sx, sy);
		}
		public static void EndScrollView() { if (views.Count > 0) (off, clip) = views.Pop(); }

		public static void SetNextControlName(string name) { nextName = name; }
		public static void FocusControl(string name) { focus = name ?? ""; }
		public static string GetNameOfFocusedControl() => focus;
	}

	internal static partial class Hooks
	{
		static partial void GuiPass(List<MonoBehaviour> withOnGUI) { GUI.Run(withOnGUI); }
	}
}
