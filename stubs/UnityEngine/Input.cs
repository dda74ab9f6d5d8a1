// Stand-in for the Unity engine (not Unity's code): Input, fed by the host through HostInput once per frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Input
	{
		static readonly HashSet<KeyCode> held = new(), down = new(), up = new();
		static readonly List<(KeyCode key, float until)> timed = new();
		internal static readonly List<Event> events = new();   // this frame's events for the GUI passes
		internal static Vector2 mouse;                          // GUI coordinates, top-left origin
		static Vector2 last, moved;
		static float scroll;
		static bool caps;
		// Keyboard axes: keys giving -1, keys giving +1, and whether the value eases (Unity's sensitivity/gravity 3 a second).
		static readonly Dictionary<string, (KeyCode[] neg, KeyCode[] pos, bool ease)> axes = new() {
			["Horizontal"] = (new[] { KeyCode.A, KeyCode.LeftArrow }, new[] { KeyCode.D, KeyCode.RightArrow }, true),
			["Vertical"] = (new[] { KeyCode.S, KeyCode.DownArrow }, new[] { KeyCode.W, KeyCode.UpArrow }, true),
			["Jump"] = (new KeyCode[0], new[] { KeyCode.Space }, false),
			["Use"] = (new KeyCode[0], new[] { KeyCode.F }, false),   // the game's own axis: F, its default use key
			["Fire1"] = (new KeyCode[0], new[] { KeyCode.Mouse0, KeyCode.LeftControl }, false),
			["Fire2"] = (new KeyCode[0], new[] { KeyCode.Mouse1, KeyCode.LeftAlt }, false),
		};
		static readonly Dictionary<string, float> eased = new();
		static readonly Dictionary<string, KeyCode> names = new() {
			["space"] = KeyCode.Space, ["return"] = KeyCode.Return, ["enter"] = KeyCode.KeypadEnter, ["escape"] = KeyCode.Escape, ["tab"] = KeyCode.Tab,
			["backspace"] = KeyCode.Backspace, ["delete"] = KeyCode.Delete, ["insert"] = KeyCode.Insert, ["home"] = KeyCode.Home, ["end"] = KeyCode.End,
			["page up"] = KeyCode.PageUp, ["page down"] = KeyCode.PageDown, ["up"] = KeyCode.UpArrow, ["down"] = KeyCode.DownArrow,
			["left"] = KeyCode.LeftArrow, ["right"] = KeyCode.RightArrow, ["left shift"] = KeyCode.LeftShift, ["right shift"] = KeyCode.RightShift,
			["left ctrl"] = KeyCode.LeftControl, ["right ctrl"] = KeyCode.RightControl, ["left alt"] = KeyCode.LeftAlt, ["right alt"] = KeyCode.RightAlt,
			["caps lock"] = KeyCode.CapsLock, ["pause"] = KeyCode.Pause,
		};

		public static Vector3 mousePosition => new Vector3(mouse.x, Screen.height - mouse.y, 0);
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static bool GetKey(string name) => held.Contains(Key(name));
		public static bool GetKeyDown(string name) => down.Contains(Key(name));
		public static bool GetKeyUp(string name) => up.Contains(Key(name));
		public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonUp(int button) => up.Contains(KeyCode.Mouse0 + button);
		public static float GetAxis(string name) => eased.TryGetValue(name, out var v) ? v : GetAxisRaw(name);
		public static float GetAxisRaw(string name) {
			switch (name) {
				// Mouse X and Mouse Y come only from the pointer moves the host sets, times 0.1,
				// so they stay 0 when nothing moves it; Unity reads the device's own motion, which
				// keeps coming while the cursor is locked.
				case "Mouse X": return moved.x * 0.1f;
				case "Mouse Y": return -moved.y * 0.1f;
				case "Mouse ScrollWheel": return scroll * 0.1f;
			}
			if (!axes.TryGetValue(name, out var a)) throw new ArgumentException("Input Axis " + name + " is not setup.");
			return (Array.Exists(a.pos, held.Contains) ? 1 : 0) - (Array.Exists(a.neg, held.Contains) ? 1 : 0);
		}
		/// <summary>
		/// An axis name that is not set up throws here with the message for an axis, where Unity's
		/// GetButton names a button.
		/// </summary>
		public static bool GetButton(string name) => GetAxisRaw(name) != 0;
		public static bool GetButtonDown(string name) => Button(name, down);
		public static bool GetButtonUp(string name) => Button(name, up);
		static bool Button(string name, HashSet<KeyCode> set) {
			if (!axes.TryGetValue(name, out var a)) throw new ArgumentException("Input Button " + name + " is not setup.");
			return Array.Exists(a.pos, set.Contains) || Array.Exists(a.neg, set.Contains);
		}

		// Unity's key names: "a", "1", "f9", "[1]" (keypad), "mouse 0", "left shift", ...
		internal static KeyCode Key(string name) {
			string s = name.ToLowerInvariant();
			if (s.Length == 1 && s[0] > ' ' && s[0] < 127 && Enum.IsDefined(typeof(KeyCode), (int)s[0])) return (KeyCode)s[0];
			if (s.Length == 3 && s[0] == '[' && s[2] == ']' && char.IsDigit(s[1])) return KeyCode.Keypad0 + (s[1] - '0');
			if (s.Length > 1 && s[0] == 'f' && int.TryParse(s.Substring(1), out int f) && f >= 1 && f <= 15) return KeyCode.F1 + f - 1;
			if (s.StartsWith("mouse ") && int.TryParse(s.Substring(6), out int b) && b >= 0 && b <= 6) return KeyCode.Mouse0 + b;
			if (names.TryGetValue(s, out var k)) return k;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		static bool Shift => held.Contains(KeyCode.LeftShift) || held.Contains(KeyCode.RightShift);
		static Event Make(EventType t, KeyCode k) {
			bool m = k >= KeyCode.Mouse0 && k <= KeyCode.Mouse6;
			return new Event { type = t, pos = mouse, keyCode = m ? KeyCode.None : k, button = m ? k - KeyCode.Mouse0 : 0, character = t == EventType.KeyDown ? Char(k) : '\0', capsLock = caps, shift = Shift };
		}
		internal static Event Repaint() => new Event { type = EventType.Repaint, pos = mouse, capsLock = caps, shift = Shift };
		static char Char(KeyCode k) {
			// Shift and caps lock change only letters here, so shift with Alpha1 still gives '1';
			// in Unity the typed character comes from the system's keyboard layout, such as '!'.
			if (k >= KeyCode.A && k <= KeyCode.Z) return Shift != caps ? char.ToUpperInvariant((char)k) : (char)k;
			if (k >= KeyCode.Space && k < KeyCode.Delete) return (char)k;
			if (k >= KeyCode.Keypad0 && k <= KeyCode.Keypad9) return (char)('0' + (k - KeyCode.Keypad0));
			return k == KeyCode.Return || k == KeyCode.KeypadEnter ? '\n' : k == KeyCode.Tab ? '\t' : '\0';
		}
		static void Press(KeyCode k) {
			if (!held.Add(k)) return;
			down.Add(k);
			if (k == KeyCode.CapsLock) caps = !caps;
			events.Add(Make(k >= KeyCode.Mouse0 && k <= KeyCode.Mouse6 ? EventType.MouseDown : EventType.KeyDown, k));
		}
		static void Release(KeyCode k) {
			if (!held.Remove(k)) return;
			up.Add(k);
			events.Add(Make(k >= KeyCode.Mouse0 && k <= KeyCode.Mouse6 ? EventType.MouseUp : EventType.KeyUp, k));
		}

		internal static void BeginFrame() {
			for (int i = timed.Count - 1; i >= 0; i--) if (Time.time >= timed[i].until) { Release(timed[i].key); timed.RemoveAt(i); }
			if (HostInput.slots.Count > 0) {
				var acts = HostInput.slots[0];
				HostInput.slots.RemoveAt(0);
				foreach (var a in acts) switch (a.kind) {
					case HostInput.Act.Down: Press(a.key); if (a.f > 0) timed.Add((a.key, Time.time + a.f)); break;
					case HostInput.Act.Up: Release(a.key); break;
					case HostInput.Act.Move: mouse = a.pos; break;
					case HostInput.Act.Scroll: scroll += a.f; events.Add(new Event { type = EventType.ScrollWheel, pos = mouse, delta = new Vector2(0, -3 * a.f) }); break;
				}
			}
			moved = new Vector2(mouse.x - last.x, mouse.y - last.y);
			last = mouse;
			foreach (var kv in axes) {
				if (!kv.Value.ease) continue;
				float t = GetAxisRaw(kv.Key), v = eased.TryGetValue(kv.Key, out var e) ? e : 0, step = 3 * Time.deltaTime;
				if (t != 0 && v != 0 && Math.Sign(t) != Math.Sign(v)) v = 0;
				eased[kv.Key] = v < t ? Math.Min(v + step, t) : Math.Max(v - step, t);
			}
		}
		internal static void EndFrame() { down.Clear(); up.Clear(); events.Clear(); scroll = 0; }
		internal static void Reset() { held.Clear(); timed.Clear(); HostInput.slots.Clear(); EndFrame(); }   // Host.Reset: nothing held or queued
	}

	internal static partial class Hooks
	{
		static partial void InputBeginFrame() { Input.BeginFrame(); }
		static partial void InputEndFrame() { Input.EndFrame(); }
	}
}
