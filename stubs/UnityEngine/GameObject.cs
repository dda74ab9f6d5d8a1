// Stand-in for the Unity engine (not Unity's code): GameObject, a named, tagged holder of components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool activeSelfField = true, keepOnLoad, asset, deferred;
		Transform _transform;
		/// <summary>
		/// Any string is taken as a tag here and CompareTag only compares strings; Unity throws
		/// when a tag that is not defined is assigned and reports an error when CompareTag is given
		/// one.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is stored in this stub; Unity reports an error for a layer outside 0 to 31.
		/// </summary>
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components) {
			this.name = name;
			_transform = new Transform { go = this };
			comps.Add(_transform);
			Host.Register(this);
			foreach (var t in components) AddComponent(t);
		}

		public Transform transform => _transform;
		public GameObject gameObject => this;
		public bool activeSelf => activeSelfField;
		public bool activeInHierarchy { get { for (var t = _transform; t != null; t = t.parentT) if (!t.go.activeSelfField) return false; return true; } }
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public bool CompareTag(string t) => tag == t;
		public void SetActive(bool value) {
			if (activeSelfField == value) return;
			activeSelfField = value; Host.RefreshTree(this);
		}
		public void SetActiveRecursively(bool state) {
			foreach (var t in _transform.GetComponentsInChildren<Transform>(true)) t.go.activeSelfField = state;
			Host.RefreshTree(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(string className) {
			var t = Messaging.ComponentType(className);
			if (t == null) { Debug.LogError("AddComponent: no script class named '" + className + "'"); return null; }
			return AddComponent(t);
		}
		public Component AddComponent(Type componentType) {
			var c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c); return c;
		}
		internal void Attach(Component c) {
			c.go = this; comps.Add(c);
			if (c is MonoBehaviour b) { Host.behaviours.Add(b); Host.Refresh(b); }
		}

		public T GetComponent<T>() { foreach (var c in comps) if (c is T x && !c.dead) return x; return default; }
		public Component GetComponent(Type type) { foreach (var c in comps) if (type.IsInstanceOfType(c) && !c.dead) return c; return null; }
		public Component GetComponent(string type) { var t = Messaging.ComponentType(type); return t == null ? null : GetComponent(t); }
		public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in comps) if (c is T x && !c.dead) l.Add(x); return l.ToArray(); }
		public Component[] GetComponents(Type type) => Collect(type, false, false);
		public T GetComponentInChildren<T>() { var a = GetComponentsInChildren<T>(); return a.Length > 0 ? a[0] : default; }
		public Component GetComponentInChildren(Type type) { var a = Collect(type, true, false); return a.Length > 0 ? a[0] : null; }
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => (T[])Collect(typeof(T), true, includeInactive, typeof(T));
		public Component[] GetComponentsInChildren(Type type) => Collect(type, true, false);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) => Collect(type, true, includeInactive);
		// Depth first from this object; the array's element type is the type asked for.
		Component[] Collect(Type type, bool children, bool includeInactive) => (Component[])Collect(type, children, includeInactive, typeof(Component).IsAssignableFrom(type) ? type : typeof(Component));
		Array Collect(Type type, bool children, bool includeInactive, Type element) {
			var l = new List<Component>();
			void Walk(GameObject g) {
				if (!includeInactive && children && !g.activeInHierarchy) return;
				foreach (var c in g.comps) if (type.IsInstanceOfType(c) && !c.dead) l.Add(c);
				if (children) foreach (var ch in g._transform.children.ToArray()) Walk(ch.go);
			}
			Walk(this);
			var a = Array.CreateInstance(element, l.Count);
			for (int i = 0; i < l.Count; i++) a.SetValue(l[i], i);
			return a;
		}

		public void SendMessage(string methodName) => Messaging.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => Messaging.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => Messaging.Send(this, methodName, null, false, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => Messaging.Send(this, methodName, value, true, options);
		public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, object parameter) => BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) {
			bool any = false;
			foreach (var t in _transform.GetComponentsInChildren<Transform>()) any |= Messaging.Send(t.go, methodName, parameter, parameter != null, SendMessageOptions.DontRequireReceiver);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		public void SendMessageUpwards(string methodName) => SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessageUpwards(string methodName, object value) => SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) {
			bool any = false;
			for (var t = _transform; t != null; t = t.parentT) any |= Messaging.Send(t.go, methodName, value, value != null, SendMessageOptions.DontRequireReceiver);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Scene lookups: active scene objects only. "a/b/c" is a path of names from parent to child; a leading '/' anchors at a root.
		public static GameObject Find(string name) {
			if (name == null) return null;
			var parts = name.TrimStart('/').Split('/');
			foreach (var go in Host.AllGameObjects()) {
				if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
				var t = go._transform; int i = parts.Length - 2;
				for (; i >= 0; i--) { t = t.parentT; if (t == null || t.go.name != parts[i]) break; }
				if (i < 0 && (!name.StartsWith("/") || t.parentT == null)) return go;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { foreach (var go in Host.AllGameObjects()) if (go.tag == tag && go.activeInHierarchy) return go; return null; }
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			var l = new List<GameObject>();
			foreach (var go in Host.AllGameObjects()) if (go.tag == tag && go.activeInHierarchy) l.Add(go);
			return l.ToArray();
		}

		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();
		public Camera camera => GetComponent<Camera>();
		public Light light => GetComponent<Light>();
		public NetworkView networkView => GetComponent<NetworkView>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
		public GUIText guiText => GetComponent<GUIText>();
	}
}
