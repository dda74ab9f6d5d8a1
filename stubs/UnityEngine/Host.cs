// Stand-in for the Unity engine (not Unity's code): the player loop, scenes and the object registry.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();          // every GameObject not yet destroyed, prefabs too
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();  // in the order they were added
		internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly List<(Object obj, double due)> doomed = new List<(Object, double)>();
		static readonly List<GameObject> pending = new List<GameObject>();                   // created while Awake is deferred
		static int deferDepth, prefabDepth, nextLevel = -1;
		static readonly object[] none = new object[0];

		public static Action<string> MissingLevel;
		public static bool QuitRequested { get; internal set; }

		public static void RegisterScene(string name, Action build) => scenes.Add((name, build));
		// An asset: never updated, not found by Find, kept over level loads; Instantiate makes live copies of it.
		public static GameObject MakePrefab(string name, Action<GameObject> build) {
			prefabDepth++;
			try { var go = new GameObject(name); build?.Invoke(go); return go; } finally { prefabDepth--; }
		}
		public static IEnumerable<GameObject> AllGameObjects() { foreach (var go in objects.ToArray()) if (!go.dead && !IsAsset(go)) yield return go; }
		internal static bool IsAsset(GameObject go) => go.asset || go.transform.root.go.asset;

		public static void LoadLevel(string name) { int i = scenes.FindIndex(s => s.name == name); if (i < 0) Missing(name); else nextLevel = i; }
		public static void LoadLevel(int index) { if (index < 0 || index >= scenes.Count) Missing(index.ToString()); else nextLevel = index; }
		static void Missing(string name) {
			if (MissingLevel != null) MissingLevel(name);
			else Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
		}

		internal static void Register(GameObject go) {
			objects.Add(go);
			if (prefabDepth > 0) go.asset = true;
			else if (deferDepth > 0) { go.deferred = true; pending.Add(go); }
		}
		internal static void BeginDefer() => deferDepth++;
		// Awake/OnEnable for what was created while deferred, once nothing defers any more.
		internal static void EndDefer() {
			if (--deferDepth > 0) return;
			var list = pending.ToArray(); pending.Clear();
			foreach (var go in list) go.deferred = false;
			foreach (var go in list) if (!go.dead) foreach (var c in go.comps.ToArray()) if (c is MonoBehaviour b) Refresh(b);
		}

		// Brings a script in line with its object's state: Awake once first active, OnEnable/OnDisable on changes.
		internal static void Refresh(MonoBehaviour b) {
			var go = b.go;
			if (b.dead || go == null || go.dead || go.deferred || IsAsset(go)) return;
			bool act = go.activeInHierarchy;
			if (act && !b.awoken) { b.awoken = true; Send(b, "Awake"); if (b.dead) return; act = go.activeInHierarchy; }
			bool want = act && b.enabled;
			if (want != b.live) { b.live = want; Send(b, want ? "OnEnable" : "OnDisable"); }
			if (!act) Coroutines.Stop(b, null);
		}
		internal static void RefreshTree(GameObject root) {
			foreach (var t in root.transform.GetComponentsInChildren<Transform>(true))
				foreach (var c in t.go.comps.ToArray()) if (c is MonoBehaviour b) Refresh(b);
		}
		static void Send(MonoBehaviour b, string message) {
			var m = Messaging.Message(b.GetType(), message);
			if (m != null && Messaging.Run(m, b, none) is IEnumerator e) Coroutines.Start(b, e, null);
		}

		internal static void QueueDestroy(Object obj, float t) => doomed.Add((obj, Time.Now + t));
		internal static void DestroyNow(Object o) {
			if (o.dead) return;
			if (o is GameObject go) {
				var all = go.transform.GetComponentsInChildren<Transform>(true);
				foreach (var t in all) foreach (var c in t.go.comps.ToArray()) if (c is MonoBehaviour b && b.live) { b.live = false; Send(b, "OnDisable"); }
				foreach (var t in all) foreach (var c in t.go.comps.ToArray()) if (c is MonoBehaviour b && b.awoken && !b.dead) Send(b, "OnDestroy");
				var tr = go.transform; tr.parentT?.children.Remove(tr); tr.parentT = null;
				foreach (var t in all) { t.go.dead = true; foreach (var c in t.go.comps) c.dead = true; }
			} else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (o is Component c) {
				if (c is MonoBehaviour b) { if (b.live) { b.live = false; Send(b, "OnDisable"); } if (b.awoken) Send(b, "OnDestroy"); }
				c.dead = true; c.go?.comps.Remove(c);
			} else o.dead = true;
		}

		// One frame of the player loop.
		public static void Step(float deltaTime) {
			Time.frameCount++;
			Hooks.BeginFrame();
			Time.delta = deltaTime * Time.timeScale; Time.now += Time.delta;
			foreach (var b in behaviours.ToArray()) Started(b);   // Start comes before the first FixedUpdate and collision message too
			float fdt = Time.fixedDeltaTime;
			if (fdt > 0) {
				// Catch-up is capped at one second of fixed steps here and deltaTime itself is
				// never capped; Unity caps both by Time.maximumDeltaTime, a third of a second by
				// default.
				if (Time.now - Time.fixedNow > 1.0) Time.fixedNow = Time.now - 1.0;   // don't try to catch up more than a second
				while (Time.fixedNow + fdt <= Time.now + 1e-7) {
					Time.fixedNow += fdt; Time.inFixed = true;
					try {
						foreach (var b in behaviours.ToArray()) if (b.live && b.started) Send(b, "FixedUpdate");
						Hooks.FixedStep(fdt);
					} finally { Time.inFixed = false; }
				}
			}
			foreach (var b in behaviours.ToArray()) Started(b);
			foreach (var b in behaviours.ToArray()) if (b.live && b.started) Send(b, "Update");
			Coroutines.Resume();
			Coroutines.RunInvokes();
			Hooks.Animate(Time.deltaTime);
			foreach (var b in behaviours.ToArray()) if (b.live && b.started) Send(b, "LateUpdate");
			var gui = new List<MonoBehaviour>();
			foreach (var b in behaviours) if (b.live && b.started && Messaging.Message(b.GetType(), "OnGUI") != null) gui.Add(b);
			Hooks.Gui(gui);
			var due = doomed.FindAll(d => d.due <= Time.now + 1e-6); doomed.RemoveAll(d => d.due <= Time.now + 1e-6);
			foreach (var d in due) DestroyNow(d.obj);
			if (nextLevel >= 0) Load();
			objects.RemoveAll(g => g.dead); behaviours.RemoveAll(b => b.dead);
			Hooks.EndFrame();
		}
		static void Started(MonoBehaviour b) { if (b.live && !b.started) { b.started = true; Send(b, "Start"); } }

		static void Load() {
			int i = nextLevel, was = Application.loadedLevel; nextLevel = -1;
			foreach (var go in objects.ToArray()) if (!go.dead && go.transform.parentT == null && !go.keepOnLoad && !IsAsset(go)) DestroyNow(go);
			doomed.RemoveAll(d => d.obj.dead);
			Application.loadedLevel = i; Application.loadedLevelName = scenes[i].name;
			BeginDefer();
			try {
				try { scenes[i].build?.Invoke(); } catch (Exception e) { Debug.LogError(e); }
				Hooks.Unloaded();
			} finally { EndDefer(); }
			if (was >= 0)   // as in a player, the first scene gets no OnLevelWasLoaded
			foreach (var b in behaviours.ToArray())
				if (!b.dead && b.awoken && b.go.activeInHierarchy && Messaging.Has(b.GetType(), "OnLevelWasLoaded")) Messaging.CallWith(b, "OnLevelWasLoaded", i);
		}

		// For tests: an empty world at time 0, no level loaded, nothing pending; registered scenes and made prefabs stay.
		public static void Reset() {
			foreach (var go in objects.ToArray()) if (!go.dead && go.transform.parentT == null && !IsAsset(go)) DestroyNow(go);
			objects.RemoveAll(go => !IsAsset(go)); behaviours.Clear(); doomed.Clear(); pending.Clear(); Coroutines.Reset();
			deferDepth = prefabDepth = 0; nextLevel = -1; QuitRequested = false;
			Time.Reset(); Input.Reset(); Application.loadedLevel = -1; Application.loadedLevelName = "";
			Hooks.Unloaded();
		}
	}
}
