// Stand-in for the Unity engine (not Unity's code): Object, the base of everything the engine owns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		int id = ++nextId;
		string _name = "";
		internal bool dead;   // destroyed: == null from now on

		public virtual string name { get => _name; set => _name = value; }
		public int GetInstanceID() => id;
		public override string ToString() => dead ? "null" : name + " (" + GetType().FullName + ")";
		public override bool Equals(object o) => o is Object x ? this == x : o == null && dead;
		public override int GetHashCode() => id;

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.dead;
		public static bool operator ==(Object x, Object y) => IsNull(x) || IsNull(y) ? IsNull(x) && IsNull(y) : ReferenceEquals(x, y);
		public static bool operator !=(Object x, Object y) => !(x == y);
		public static implicit operator bool(Object o) => !IsNull(o);

		// A copy of a plain asset (material, texture, ...); GameObjects and components copy their hierarchy.
		internal virtual Object CloneAsset() { var o = (Object)MemberwiseClone(); o.id = ++nextId; return o; }

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) {
			if (IsNull(obj)) return;
			var go = obj as GameObject ?? (obj as Component)?.go;
			if (go != null && Host.IsAsset(go)) Debug.LogError("Destroying assets is not permitted to avoid data loss.");
			else Host.QueueDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Host.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target) {
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (!IsNull(go)) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original) => Cloner.Instantiate(original, false, default, default);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Instantiate(original, true, position, rotation);

		// Active objects of the scene (not prefabs); the array's element type is the one asked for.
		public static Object[] FindObjectsOfType(Type type) {
			var found = new List<Object>();
			foreach (var go in Host.AllGameObjects()) {
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (var c in go.comps) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			var a = Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return (Object[])a;
		}
		public static Object FindObjectOfType(Type type) { var a = FindObjectsOfType(type); return a.Length > 0 ? a[0] : null; }
	}

	// Instantiate: copies a hierarchy with its components' fields; references into the original point into the copy.
	internal static class Cloner
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
		static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static Object Instantiate(Object original, bool place, Vector3 pos, Quaternion rot) {
			if (original == null) throw new ArgumentException("The thing you want to instantiate is null.");
			var src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) { var a = original.CloneAsset(); a.name = original.name + "(Clone)"; return a; }
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component from, Component to)>();
			GameObject root;
			Host.BeginDefer();
			try {
				root = Copy(src, null, map, pairs);
				root.name = src.name + "(Clone)";
				root.transform.position = place ? pos : src.transform.position;
				root.transform.rotation = place ? rot : src.transform.rotation;
				foreach (var (from, to) in pairs)
					for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
						if (t != typeof(MonoBehaviour)) foreach (var f in Fields(t)) {
							object v = f.GetValue(from), r = Remap(v, map);
							// A container Unity wouldn't serialize (Dictionary, ArrayList, ...) stays the copy's own when its initializer made one.
							if (ReferenceEquals(r, v) && v != null && !(v is Object) && !(v is string) && !f.FieldType.IsValueType && f.GetValue(to) != null) continue;
							f.SetValue(to, r);
						}
				foreach (var (_, to) in pairs) to.CloneState();
			} finally { Host.EndDefer(); }
			return original is Component ? (Object)map[original] : root;
		}
		static GameObject Copy(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs) {
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			go.activeSelfField = src.activeSelfField;
			Transform st = src.transform, t = go.transform;
			map[src] = go; map[st] = t;
			if (parent != null) { t.parentT = parent; parent.children.Add(t); }
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			foreach (var c in src.comps.ToArray()) {
				if (c is Transform || c.dead) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				map[c] = n; pairs.Add((c, n)); go.Attach(n);
			}
			foreach (var ch in st.children.ToArray()) Copy(ch.go, t, map, pairs);
			return go;
		}
		static FieldInfo[] Fields(Type t) {
			if (!fields.TryGetValue(t, out var fs)) fields[t] = fs = t.GetFields(Declared);
			return fs;
		}
		// Engine objects of the copied hierarchy become their copies; arrays, lists and [Serializable]
		// game classes are copied (as Unity's serialization would), everything else is shared.
		static object Remap(object v, Dictionary<object, object> map) {
			if (v == null) return null;
			if (map.TryGetValue(v, out var seen)) return seen;
			if (v is Object) return v;
			var t = v.GetType();
			if (v is Array a && a.Rank == 1) {
				var copy = (Array)a.Clone(); map[v] = copy;
				if (!t.GetElementType().IsValueType) for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				var l = (IList)Activator.CreateInstance(t); map[v] = l;
				foreach (var e in (IList)v) l.Add(Remap(e, map));
				return l;
			}
			if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && t.Assembly != typeof(Object).Assembly && !(t.Namespace ?? "").StartsWith("System")) {
				var copy = memberwise.Invoke(v, null); map[v] = copy;
				for (var x = t; x != null && x != typeof(object); x = x.BaseType) foreach (var f in Fields(x)) f.SetValue(copy, Remap(f.GetValue(v), map));
				return copy;
			}
			return v;
		}
	}
}
