// Stand-in for the Unity engine (not Unity's code): Component, Behaviour and MonoBehaviour.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public override string name { get => go == null ? base.name : go.name; set { if (go == null) base.name = value; else go.name = value; } }
		public string tag { get => go.tag; set => go.tag = value; }
		/// <summary>
		/// A plain string comparison, so an undefined tag simply gives false, while Unity reports
		/// an error for it.
		/// </summary>
		public bool CompareTag(string t) => go.tag == t;
		// Called on each new component right after Instantiate copied its fields: deep-copy what must not be shared.
		internal virtual void CloneState() { }

		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public Component GetComponent(string type) => go.GetComponent(type);
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public Component[] GetComponents(Type type) => go.GetComponents(type);
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public Component GetComponentInChildren(Type type) => go.GetComponentInChildren(type);
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
		public Component[] GetComponentsInChildren(Type type) => go.GetComponentsInChildren(type);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) => go.GetComponentsInChildren(type, includeInactive);

		public void SendMessage(string methodName) => go.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);
		public void BroadcastMessage(string methodName) => go.BroadcastMessage(methodName);
		public void BroadcastMessage(string methodName, object parameter) => go.BroadcastMessage(methodName, parameter);
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) => go.BroadcastMessage(methodName, parameter, options);
		public void SendMessageUpwards(string methodName) => go.SendMessageUpwards(methodName);
		public void SendMessageUpwards(string methodName, object value) => go.SendMessageUpwards(methodName, value);
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) => go.SendMessageUpwards(methodName, value, options);

		public Rigidbody rigidbody => go.rigidbody;
		public Collider collider => go.collider;
		public Renderer renderer => go.renderer;
		public AudioSource audio => go.audio;
		public Animation animation => go.animation;
		public Camera camera => go.camera;
		public Light light => go.light;
		public NetworkView networkView => go.networkView;
		public ParticleSystem particleSystem => go.particleSystem;
		public ParticleEmitter particleEmitter => go.particleEmitter;
		public GUIText guiText => go.guiText;
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled { get => _enabled; set { if (_enabled == value) return; _enabled = value; if (this is MonoBehaviour b) Host.Refresh(b); } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;   // Awake done, Start done, OnEnable done (and no OnDisable since)

		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null, false);
		public Coroutine StartCoroutine(string methodName, object value) => StartCoroutine(methodName, value, true);
		Coroutine StartCoroutine(string methodName, object value, bool hasValue) {
			var args = hasValue ? new[] { value } : Array.Empty<object>();
			var m = Messaging.Find(GetType(), methodName, args);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Coroutines.Start(this, Messaging.Run(m, this, args) as IEnumerator, methodName);
		}
		public void StopCoroutine(string methodName) => Coroutines.Stop(this, methodName);
		public void StopAllCoroutines() => Coroutines.Stop(this, null);

		public void Invoke(string methodName, float time) => Coroutines.AddInvoke(this, methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Coroutines.AddInvoke(this, methodName, time, repeatRate);
		public void CancelInvoke() => Coroutines.CancelInvoke(this, null);
		public void CancelInvoke(string methodName) => Coroutines.CancelInvoke(this, methodName);
		public bool IsInvoking() => Coroutines.IsInvoking(this, null);
		public bool IsInvoking(string methodName) => Coroutines.IsInvoking(this, methodName);
	}
}
