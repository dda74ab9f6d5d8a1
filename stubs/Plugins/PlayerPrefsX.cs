// Stand-in for PlayerPrefsX (community "ArrayPrefs2" script, not its code): bools and arrays kept in PlayerPrefs.
// An array is stored as one string, "count|item|item..."; a missing key reads as an empty array.
using System;
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX {
	public static bool SetBool(string name, bool value) { PlayerPrefs.SetInt(name, value ? 1 : 0); return true; }
	public static bool GetBool(string name) { return PlayerPrefs.GetInt(name) == 1; }

	public static bool SetIntArray(string key, int[] values) { return SetArray(key, values, v => v.ToString(CultureInfo.InvariantCulture)); }
	public static int[] GetIntArray(string key) { return GetArray(key, s => int.Parse(s, CultureInfo.InvariantCulture)); }
	public static bool SetFloatArray(string key, float[] values) { return SetArray(key, values, v => v.ToString("R", CultureInfo.InvariantCulture)); }
	public static float[] GetFloatArray(string key) { return GetArray(key, s => float.Parse(s, CultureInfo.InvariantCulture)); }
	public static bool SetBoolArray(string key, bool[] values) { return SetArray(key, values, v => v ? "1" : "0"); }
	public static bool[] GetBoolArray(string key) { return GetArray(key, s => s == "1"); }
	public static bool SetStringArray(string key, string[] values) { return SetArray(key, values, v => Uri.EscapeDataString(v ?? "")); }
	public static string[] GetStringArray(string key) { return GetArray(key, Uri.UnescapeDataString); }

	/// <summary>
	/// Arrays are stored here as readable text, unlike ArrayPrefs2, which packs each array into
	/// bytes headed by a type mark and saves them as one Base64 string.
	/// </summary>
	static bool SetArray<T>(string key, T[] values, Func<T, string> write) {
		if (values == null) return false;
		string stored = values.Length.ToString(CultureInfo.InvariantCulture);
		foreach (T v in values) stored += "|" + write(v);
		PlayerPrefs.SetString(key, stored);
		return true;
	}

	static T[] GetArray<T>(string key, Func<string, T> read) {
		string[] parts = PlayerPrefs.GetString(key).Split('|');
		int count;
		if (!int.TryParse(parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out count) || parts.Length != count + 1) return new T[0];
		T[] values = new T[count];
		for (int i = 0; i < count; i++) values[i] = read(parts[i + 1]);
		return values;
	}
}
