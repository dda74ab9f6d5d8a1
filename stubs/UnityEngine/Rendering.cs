// Stand-in for the Unity engine (not Unity's code): textures, shaders, materials, meshes, renderers, lights and text meshes; nothing is drawn, values are kept.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
		public static Shader Find(string name) {
			// Any name gives a shader here, created on first request and cached, whereas Unity's
			// Shader.Find returns null for a shader it cannot find.
			if (!found.TryGetValue(name, out var s)) found[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		internal Renderer owner;
		public Shader shader { get; set; }
		public Material(Shader shader) { this.shader = shader; props["_Color"] = Color.white; props["_MainTex"] = null; }
		public Material(Material source) { name = source.name; shader = source.shader; props = new Dictionary<string, object>(source.props); }
		internal override Object CloneAsset() => new Material(this);
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => Get<Texture>("_MainTex", null); set => props["_MainTex"] = value; }
		public Vector2 mainTextureScale { get => Get("_MainTex scale", new Vector2(1, 1)); set => props["_MainTex scale"] = value; }
		/// <summary>
		/// True only for keys this material has set or copied, whereas Unity asks the material's
		/// shader whether it declares the property.
		/// </summary>
		public bool HasProperty(string propertyName) => props.ContainsKey(propertyName);
		T Get<T>(string key, T none) => props.TryGetValue(key, out var v) && v is T t ? t : none;
		public void SetColor(string propertyName, Color color) => props[propertyName] = color;
		public Color GetColor(string propertyName) => Get(propertyName, new Color(0, 0, 0, 0));
		public void SetFloat(string propertyName, float value) => props[propertyName] = value;
		public void SetTextureOffset(string propertyName, Vector2 offset) => props[propertyName + " offset"] = offset;
	}

	public sealed class Mesh : Object
	{
		public Bounds bounds { get; set; }
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
		/// <summary>
		/// Reading mesh gives the shared mesh itself, whereas Unity's getter makes an instance copy
		/// for this filter on first access.
		/// </summary>
		public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
	}

	// Materials are shared until `material` or `materials` is read: then this renderer gets its own copies, as in Unity
	// (a clone made by Instantiate gets its own copies when it first reads them). A new renderer starts with a blank material.
	public class Renderer : Component
	{
		static Material blank;
		Material[] mats = { blank ??= new Material(Shader.Find("Diffuse")) { name = "Default-Diffuse" } };
		public bool enabled { get; set; } = true;
		/// <summary>
		/// Only the renderer's own enabled flag and its object's activeness count here, whereas
		/// Unity's isVisible reports whether any camera sees the renderer.
		/// </summary>
		public bool isVisible => enabled && gameObject.activeInHierarchy;
		public Material sharedMaterial { get => mats.Length > 0 ? mats[0] : null; set => mats = new[] { value }; }
		public Material[] sharedMaterials { get => (Material[])mats.Clone(); set => mats = (Material[])value.Clone(); }
		public Material material { get => Own(0); set => sharedMaterial = value; }
		public Material[] materials {
			get { for (int i = 0; i < mats.Length; i++) Own(i); return (Material[])mats.Clone(); }
			set => sharedMaterials = value;
		}
		Material Own(int i) {
			if (i >= mats.Length || mats[i] == null) return null;
			if (mats[i].owner != this) mats[i] = new Material(mats[i]) { name = mats[i].name + " (Instance)", owner = this };
			return mats[i];
		}
	}

	public sealed class MeshRenderer : Renderer { }

	public sealed class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[2];
		Color startColor = Color.white, endColor = Color.white;
		public void SetPosition(int index, Vector3 position) => points[index] = position;
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public sealed class TrailRenderer : Renderer { }

	public sealed class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1;
	}

	public sealed class TextMesh : Component
	{
		public string text { get; set; } = "";
	}
}
