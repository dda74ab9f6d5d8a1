// The start's terminal commands (see DESIGN.md "The start"): drive input, look at the GUI and the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Run turns one text line into an input action or a printout on the console, and its return value
/// tells the caller how many seconds of frames to run before reading the next line; the other
/// members are helpers for click, scene and show.
/// </summary>
public static class Commands
{
	/// <summary>
	/// Returned by every command that feeds input (type, key, hold, mouse, click), so the game runs
	/// frames before the next command is read.
	/// </summary>
	const float Settle = 0.2f;   // seconds to run after an input so the game sees it (a click takes two frames)
	/// <summary>
	/// Printed for an unknown command and for every case that breaks out of the switch because its
	/// arguments are missing or don't parse.
	/// </summary>
	const string Usage = "commands: gui | click TEXT | click #N | type #N TEXT | key NAME | hold NAME SECONDS | mouse X Y | wait SECONDS | scene | show OBJECT COMPONENT FIELD | quit";
	/// <summary>
	/// Numbers are parsed and printed with the invariant culture, so "0.5" reads the same on any
	/// machine's locale.
	/// </summary>
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
	/// <summary>
	/// Used with DeclaredOnly in TryMember, so each class in a hierarchy is searched on its own,
	/// private and static members included.
	/// </summary>
	const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

	// Runs one command line; returns the seconds of frames to run before the next one, -1 to end.
	public static float Run(string line) {
		// The split keeps at most two pieces, so everything after the command word stays whole:
		// "type #3 hello world" gives "type" and "#3 hello world". A null line counts as empty.
		var parts = (line ?? "").Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		// A blank line runs no frames, so the next line is read at once.
		if (parts.Length == 0) return 0;
		string cmd = parts[0].ToLowerInvariant(), rest = parts.Length > 1 ? parts[1].Trim() : "";
		var args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (cmd) {
			case "quit": return -1;
			// The indices printed here are the ones that "click #N" and "type #N" take.
			case "gui":
				var drawn = HostInput.Drawn;
				for (int i = 0; i < drawn.Count; i++) Console.WriteLine("#" + i + " " + drawn[i]);
				return 0;
			case "click": return Click(rest);
			case "type":
				// "type" needs a first token of the form #N; anything else falls through to the
				// usage text.
				if (args.Length < 1 || !args[0].StartsWith("#") || !int.TryParse(args[0].Substring(1), out int n)) break;
				// The text is what follows the #N token, with leading spaces dropped and inner
				// spaces kept: "#2  a b" types "a b".
				string text = rest.Substring(args[0].Length).TrimStart();
				if (!HostInput.Type(n, text)) { Console.WriteLine("#" + n + " is not an enabled text or password field"); return 0; }
				Console.WriteLine("typed into #" + n + " " + HostInput.Drawn[n]);
				return Settle;
			case "key":
			case "hold":
				// "key" needs a name, "hold" a name and seconds; fewer arguments give the usage
				// text.
				if (args.Length < (cmd == "key" ? 1 : 2)) break;
				// An unknown key name gets its own message and returns 0 rather than the usage
				// text.
				if (!TryKey(args[0], out var key)) { Console.WriteLine("no key named " + args[0]); return 0; }
				// For "hold", seconds that don't parse fall through to the usage text.
				if (cmd == "key") HostInput.PressKey(key);
				else if (float.TryParse(args[1], NumberStyles.Float, Inv, out float s)) HostInput.Hold(key, s);
				else break;
				return Settle;
			case "mouse":
				if (args.Length < 2 || !float.TryParse(args[0], NumberStyles.Float, Inv, out float x) || !float.TryParse(args[1], NumberStyles.Float, Inv, out float y)) break;
				HostInput.MoveMouse(x, y);
				return Settle;
			case "wait":
				if (args.Length < 1 || !float.TryParse(args[0], NumberStyles.Float, Inv, out float w)) break;
				// A negative wait runs no frames.
				return Math.Max(0, w);
			case "scene": Scene(); return 0;
			case "show":
				if (args.Length < 3) break;
				Show(args[0], args[1], string.Join(" ", args.Skip(2)));
				return 0;
		}
		Console.WriteLine(Usage);
		return 0;
	}

	/// <summary>
	/// First tries a KeyCode name, ignoring case. Enum.TryParse also accepts numbers, so IsDefined
	/// drops values KeyCode lacks, and names starting with a digit always go to Input.Key, whose
	/// ArgumentException means there is no such key.
	/// </summary>
	static bool TryKey(string name, out KeyCode key) {
		if (Enum.TryParse(name, true, out key) && Enum.IsDefined(typeof(KeyCode), key) && !char.IsDigit(name[0])) return true;
		try { key = Input.Key(name); return true; } catch (ArgumentException) { return false; }
	}

	// Clicks item #N, or the first drawn control (else any item) whose text contains TEXT.
	static float Click(string what) {
		var drawn = HostInput.Drawn;
		int n = -1;
		// An index is used only when it is in range. An out-of-range or unparsable "#N" goes on to
		// text matching with "#N" as the text.
		if (what.StartsWith("#") && int.TryParse(what.Substring(1), out int k) && k >= 0 && k < drawn.Count) n = k;
		else if (what.Length > 0) {
			// The match is a substring that ignores case.
			Func<DrawnItem, bool> match = d => d.Text.IndexOf(what, StringComparison.OrdinalIgnoreCase) >= 0;
			var controls = new[] { "Button", "Toggle", "TextField", "PasswordField", "Slider" };
			// Controls win: with a label "Join" at #0 and a button "Join game" at #3, "click join"
			// picks #3. FirstOrDefault returns -1 when nothing fits.
			n = Enumerable.Range(0, drawn.Count).FirstOrDefault(i => match(drawn[i]) && controls.Contains(drawn[i].Kind), -1);
			if (n < 0) n = Enumerable.Range(0, drawn.Count).FirstOrDefault(i => match(drawn[i]), -1);
		}
		// Empty text never matches, because n stays -1.
		if (n < 0) { Console.WriteLine("nothing drawn matches \"" + what + "\""); return 0; }
		var r = drawn[n].Rect;
		// Clicks the centre of the item's rect: x 10, y 20, width 100, height 30 gives (60, 35).
		HostInput.Click(r.x + r.width / 2, r.y + r.height / 2);
		Console.WriteLine("clicked #" + n + " " + drawn[n]);
		return Settle;
	}

	static void Scene() {
		Console.WriteLine("level " + Application.loadedLevelName);
		// Only roots are printed here, from a list taken before printing; Print walks their
		// children.
		foreach (var go in Host.AllGameObjects().Where(g => g.transform.parent == null).ToList()) Print(go.transform, 1);
	}
	static void Print(Transform t, int depth) {
		var go = t.gameObject;
		// Null component entries are skipped, so reading their type can't throw.
		var comps = go.GetComponents<Component>().Where(c => c != null).Select(c => c.GetType().Name);
		// Two spaces per level. activeSelf marks an object switched off itself, not one hidden by
		// an inactive parent.
		Console.WriteLine(new string(' ', depth * 2) + go.name + (go.activeSelf ? "" : " (inactive)") + " [" + string.Join(", ", comps) + "]");
		for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), depth + 1);
	}

	// show OBJECT COMPONENT FIELD: FIELD may be a dotted path (e.g. transform.position); COMPONENT GameObject means the object itself.
	static void Show(string objName, string compName, string path) {
		// GameObject.Find returns only active objects, so an inactive one is then looked up by
		// exact name.
		var go = GameObject.Find(objName);
		if (go == null) go = Host.AllGameObjects().FirstOrDefault(g => g.name == objName);
		if (go == null) { Console.WriteLine("no object named " + objName); return; }
		object target = compName.Equals("GameObject", StringComparison.OrdinalIgnoreCase) ? go
			: go.GetComponents<Component>().FirstOrDefault(c => c != null && c.GetType().Name.Equals(compName, StringComparison.OrdinalIgnoreCase));
		if (target == null) { Console.WriteLine(objName + " has no component " + compName); return; }
		foreach (var name in path.Split('.')) {
			if (target == null) { Console.WriteLine(path + ": null on the way"); return; }
			// On a miss TryMember leaves target as the object that lacked the member, so the
			// message names that object's type.
			if (!TryMember(target, name, out target)) { Console.WriteLine(target.GetType().Name + " has no field or property " + name); return; }
		}
		Console.WriteLine(objName + " " + compName + " " + path + " = " + Format(target, 2));
	}
	/// <summary>
	/// Walks from the object's type up through its base types. At each level it tries an exact-case
	/// name before ignoring case, and a field before a property, so a derived class's member wins.
	/// Indexers and write-only properties are skipped.
	/// </summary>
	static bool TryMember(object o, string name, out object value) {
		for (var t = o.GetType(); t != null; t = t.BaseType) {
			foreach (var cmp in new[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase }) {
				var f = t.GetFields(All | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name.Equals(name, cmp));
				if (f != null) { value = f.GetValue(f.IsStatic ? null : o); return true; }
				var p = t.GetProperties(All | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name.Equals(name, cmp) && m.GetIndexParameters().Length == 0 && m.CanRead);
				if (p != null) { value = p.GetValue(o); return true; }
			}
		}
		value = o;
		return false;
	}
	static string Format(object v, int depth) {
		// Checked before the null test because a destroyed Unity object compares equal to null
		// while the reference is still set.
		if (v is UnityEngine.Object u) return u == null ? "null (destroyed)" : "\"" + u.name + "\" (" + v.GetType().Name + ")";
		if (v == null) return "null";
		// Strings come before IEnumerable so they aren't listed one char at a time.
		if (v is string s) return "\"" + s + "\"";
		if (v is IFormattable f && (v.GetType().IsPrimitive || v is decimal)) return f.ToString(null, Inv);
		if (v is IEnumerable e) {
			var items = e.Cast<object>().ToList();
			string head = v.GetType().Name + " (" + items.Count + " items)";
			// At depth 0 a collection shows only its type and count. Show starts at depth 2, so
			// items are indented 4 spaces and their own items 6.
			if (depth <= 0) return head;
			return head + string.Concat(items.Select((x, i) => "\n" + new string(' ', 6 - 2 * depth) + "  [" + i + "] " + Format(x, depth - 1)));
		}
		var type = v.GetType();
		// Enums and types that override ToString print through it; a ToString declared on object
		// or ValueType means no override.
		if (type.IsPrimitive || type.IsEnum || type.GetMethod("ToString", Type.EmptyTypes).DeclaringType is var d && d != typeof(object) && d != typeof(ValueType))
			return Convert.ToString(v, Inv);
		if (depth <= 0) return "{" + type.Name + "}";
		// Any other object lists its instance fields, each formatted one level shallower.
		return "{" + string.Join(", ", type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Select(x => x.Name + "=" + Format(x.GetValue(v), depth - 1))) + "}";
	}
}
