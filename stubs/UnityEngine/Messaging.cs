// Stand-in for the Unity engine (not Unity's code): calling script methods by name, as SendMessage, Invoke and the player loop do.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messaging
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string), MethodInfo[]> byName = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		// Instance methods of that name on the type and its bases, most derived first.
		static MethodInfo[] Named(Type t, string name) {
			if (byName.TryGetValue((t, name), out var ms)) return ms;
			var l = new List<MethodInfo>();
			for (var x = t; x != null; x = x.BaseType) foreach (var m in x.GetMethods(Declared)) if (m.Name == name && !m.IsGenericMethodDefinition) l.Add(m);
			return byName[(t, name)] = l.ToArray();
		}
		static bool Fits(MethodInfo m, object[] args) {
			var ps = m.GetParameters(); if (ps.Length != args.Length) return false;
			for (int i = 0; i < ps.Length; i++) {
				var pt = ps[i].ParameterType;
				if (args[i] == null ? pt.IsValueType && Nullable.GetUnderlyingType(pt) == null : !pt.IsInstanceOfType(args[i])) return false;
			}
			return true;
		}
		// The first method whose parameters take these arguments.
		internal static MethodInfo Find(Type t, string name, object[] args) {
			foreach (var m in Named(t, name)) if (Fits(m, args)) return m;
			return null;
		}
		internal static bool Has(Type t, string name) => Named(t, name).Length > 0;
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		// The parameterless method of that name (Update, Start, OnGUI, ...), or null.
		internal static MethodInfo Message(Type t, string name) {
			if (!messages.TryGetValue((t, name), out var m)) messages[(t, name)] = m = Find(t, name, Array.Empty<object>());
			return m;
		}
		// Runs game code; an exception is logged, as Unity does, and the caller goes on.
		internal static object Run(MethodInfo m, object target, object[] args) {
			try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e) { Debug.LogError(e); return null; }
		}
		internal static bool Call(object target, string method, params object[] args) {
			args ??= Array.Empty<object>();
			var m = Find(target.GetType(), method, args);
			if (m == null) return false;
			Run(m, target, args); return true;
		}
		// A message that may be declared with the one value or with no parameter; the most derived class that declares it wins.
		internal static bool CallWith(object target, string method, object value) {
			object[] one = { value }, args = null; MethodInfo best = null;
			foreach (var m in Named(target.GetType(), method)) {
				if (best != null && m.DeclaringType != best.DeclaringType) break;
				if (Fits(m, one)) { best = m; args = one; break; }
				if (best == null && Fits(m, Array.Empty<object>())) { best = m; args = Array.Empty<object>(); }
			}
			if (best == null) return false;
			Run(best, target, args); return true;
		}

		// SendMessage on one object: every script on it (disabled ones too) that has the method; none on an inactive object.
		internal static bool Send(GameObject go, string method, object value, bool hasValue, SendMessageOptions options) {
			bool any = false;
			if (go != null && go.activeInHierarchy)
				foreach (var c in go.comps.ToArray())
					if (c is MonoBehaviour && !c.dead && (hasValue ? CallWith(c, method, value) : Call(c, method))) any = true;
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
			return any;
		}

		// A component class by its name (engine or game script), as AddComponent(string) and GetComponent(string) take it.
		internal static Type ComponentType(string name) {
			if (types.TryGetValue(name, out var t)) return t;
			foreach (var a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type[] all;
				try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types; }
				foreach (var x in all) if (x != null && x.Name == name && typeof(Component).IsAssignableFrom(x)) { t = x; break; }
				if (t != null) break;
			}
			if (t != null) types[name] = t;
			return t;
		}
	}
}
