// Stand-in for the Unity engine (not Unity's code): PlayerPrefs, kept in PlayerPrefs.txt in the working folder.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";   // one key a line: type (i, f, s), tab, key, tab, value; \ escapes \, tab and line breaks
		static Dictionary<string, (char, string)> map;
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		static Dictionary<string, (char, string)> Map { get {
			if (map != null) return map;
			map = new Dictionary<string, (char, string)>();
			if (File.Exists(FileName)) foreach (var line in File.ReadAllLines(FileName)) {
				var p = line.Split('\t');
				if (p.Length == 3 && p[0].Length == 1) map[Unescape(p[1])] = (p[0][0], Unescape(p[2]));
			}
			return map;
		} }
		static bool Get(string key, char type, out string v) { bool ok = Map.TryGetValue(key, out var e) && e.Item1 == type; v = ok ? e.Item2 : null; return ok; }
		/// <summary>
		/// Every set rewrites the whole file at once, whereas Unity keeps changes in memory and
		/// writes them to disk only on Save or when the application quits.
		/// </summary>
		static void Set(string key, char type, string v) { Map[key] = (type, v); Save(); }

		public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i', out var v) ? int.Parse(v, Inv) : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Get(key, 'f', out var v) ? float.Parse(v, Inv) : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Get(key, 's', out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(Inv));
		public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", Inv));
		public static void SetString(string key, string value) => Set(key, 's', value ?? "");
		public static bool HasKey(string key) => Map.ContainsKey(key);
		public static void DeleteKey(string key) { if (Map.Remove(key)) Save(); }
		public static void DeleteAll() { Map.Clear(); Save(); }
		public static void Save() {
			var sb = new StringBuilder();
			foreach (var kv in Map) sb.Append(kv.Value.Item1).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.Item2)).Append('\n');
			File.WriteAllText(FileName, sb.ToString());
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s) {
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}
}
