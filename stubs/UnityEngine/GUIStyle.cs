// Stand-in for the Unity engine (not Unity's code): GUIStyle, GUIStyleState, GUIContent, GUISkin, GUIUtility, GUIElement, GUIText and the text enums.
namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class GUIStyleState
	{
		public Texture2D background { get; set; }
		public Color textColor { get; set; }
	}

	public class GUIStyle
	{
		public static GUIStyle none => new GUIStyle();
		public string name { get; set; } = "";
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public GUIStyleState hover { get; set; } = new GUIStyleState();
		public GUIStyleState active { get; set; } = new GUIStyleState();
		public GUIStyleState onNormal { get; set; } = new GUIStyleState();
		public TextAnchor alignment { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public float fixedWidth { get; set; }
		public float fixedHeight { get; set; }
		public bool wordWrap { get; set; }
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) {
			name = other.name; alignment = other.alignment; fontSize = other.fontSize; fontStyle = other.fontStyle;
			fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight; wordWrap = other.wordWrap;
			normal = Copy(other.normal); hover = Copy(other.hover); active = Copy(other.active); onNormal = Copy(other.onNormal);
		}
		static GUIStyleState Copy(GUIStyleState s) => new GUIStyleState { background = s.background, textColor = s.textColor };
	}

	public class GUIContent
	{
		public static GUIContent none => new GUIContent();
		public string text { get; set; } = "";
		public Texture image { get; set; }
		public string tooltip { get; set; } = "";
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
		public GUIContent(Texture image, string tooltip) { this.image = image; this.tooltip = tooltip; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
		public GUIContent(string text, Texture image, string tooltip) { this.text = text; this.image = image; this.tooltip = tooltip; }
		public GUIContent(GUIContent src) { text = src.text; image = src.image; tooltip = src.tooltip; }
	}

	/// <summary>
	/// An empty skin in this stub: Unity's GUISkin holds styles such as box, button and label, and
	/// none of the GUI controls here read it.
	/// </summary>
	public sealed class GUISkin : ScriptableObject { }

	public class GUIUtility
	{
		// Turns what is drawn next by angle degrees (clockwise on screen) around pivot.
		public static void RotateAroundPivot(float angle, Vector2 pivot) {
			var p = GUI.Unclip(pivot);
			GUI.matrix = Matrix4x4.TRS(p, Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(new Vector3(-p.x, -p.y, 0), Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}

	public class GUIElement : Behaviour { }
	public sealed class GUIText : GUIElement { }
}
