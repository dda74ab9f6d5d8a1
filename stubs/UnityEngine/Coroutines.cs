// Stand-in for the Unity engine (not Unity's code): coroutines, yield instructions and Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string method;                                   // set when started by name
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;                                     // what the innermost routine yielded
		internal int frame;                                       // frame it yielded in
		internal double until;                                     // end of a WaitForSeconds
		internal bool done;
	}

	internal static class Coroutines
	{
		static readonly List<Coroutine> running = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<Type, MemberInfo> isDone = new Dictionary<Type, MemberInfo>();
		class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; public bool off; }

		internal static void Reset() { running.Clear(); invokes.Clear(); }

		// Runs the routine up to its first yield now, as Unity does, then once a frame when what it waits for is over.
		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method) {
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); return null; }
			var c = new Coroutine { owner = owner, method = method };
			c.stack.Push(routine); running.Add(c); Advance(c);
			return c;
		}
		internal static void Stop(MonoBehaviour owner, string method) {
			foreach (var c in running) if (c.owner == (object)owner && (method == null || c.method == method)) c.done = true;
		}
		static void Advance(Coroutine c) {
			while (!c.done) {
				var top = c.stack.Peek(); bool more;
				try { more = top.MoveNext(); } catch (Exception e) { Debug.LogError(e); c.done = true; return; }
				if (c.done) return;
				if (!more) { c.stack.Pop(); if (c.stack.Count == 0) c.done = true; continue; }
				var y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.wait = y; c.frame = Time.frameCount;
				if (y is WaitForSeconds w) c.until = Time.Now + w.seconds;
				return;
			}
		}
		static bool Ready(Coroutine c) {
			if (Time.frameCount <= c.frame) return false;
			switch (c.wait) {
				case null: return true;
				case WaitForSeconds _: return Time.Now >= c.until - 1e-6;
				case Coroutine n: return n.done;
			}
			// WWW, AsyncOperation, Ping: anything with a bool isDone is waited for until it is true.
			var t = c.wait.GetType();
			if (!isDone.TryGetValue(t, out var m)) isDone[t] = m = (MemberInfo)t.GetProperty("isDone") ?? t.GetField("isDone");
			return m switch { PropertyInfo p => p.GetValue(c.wait) is true, FieldInfo f => f.GetValue(c.wait) is true, _ => true };
		}
		// One pass after Update; routines of destroyed or inactive objects end.
		internal static void Resume() {
			foreach (var c in running.ToArray()) {
				if (c.done) continue;
				if (c.owner.dead || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if (Ready(c)) Advance(c);
			}
			running.RemoveAll(c => c.done);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) =>
			invokes.Add(new Invocation { owner = owner, method = method, due = Time.Now + time, rate = rate });
		internal static void CancelInvoke(MonoBehaviour owner, string method) {
			foreach (var i in invokes) if (i.owner == (object)owner && (method == null || i.method == method)) i.off = true;
		}
		internal static bool IsInvoking(MonoBehaviour owner, string method) {
			foreach (var i in invokes) if (!i.off && i.owner == (object)owner && (method == null || i.method == method)) return true;
			return false;
		}
		// Calls each due Invoke once; a repeating one is due again after its rate (at most once a frame).
		internal static void RunInvokes() {
			foreach (var i in invokes.ToArray()) {
				if (i.off || i.owner.dead) { i.off = true; continue; }
				if (Time.Now < i.due - 1e-6) continue;
				if (i.rate > 0) i.due = Math.Max(i.due + i.rate, Time.Now); else i.off = true;
				if (!Messaging.Call(i.owner, i.method)) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
			}
			invokes.RemoveAll(i => i.off);
		}
	}
}
