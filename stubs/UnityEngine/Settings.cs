// Stand-in for the Unity engine (not Unity's code): QualitySettings, RenderSettings, Resources, Gizmos and LayerMask.
using System;

namespace UnityEngine
{
	public enum AnisotropicFiltering { Disable, Enable, ForceEnable }
	public enum BlendWeights { OneBone = 1, TwoBones = 2, FourBones = 4 }
	public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

	public static class QualitySettings
	{
		static int level = 3;
		public static string[] names { get; } = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		public static AnisotropicFiltering anisotropicFiltering { get; set; } = AnisotropicFiltering.Enable;
		public static int pixelLightCount { get; set; } = 2;
		public static BlendWeights blendWeights { get; set; } = BlendWeights.TwoBones;
		public static float lodBias { get; set; } = 1;
		public static int maximumLODLevel { get; set; }
		public static int vSyncCount { get; set; } = 1;
		public static int antiAliasing { get; set; }
		public static int masterTextureLimit { get; set; }
		public static int GetQualityLevel() => level;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => level = Mathf.Clamp(index, 0, names.Length - 1);
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
		public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
		public static float fogDensity { get; set; } = 0.01f;
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; } = 300;
		public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1);
	}

	public static class Resources
	{
		/// <summary>
		/// Nothing is unloaded in this stub, whereas Unity frees assets that are no longer
		/// referenced.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
	}

	public static class Gizmos
	{
		/// <summary>
		/// An empty body: nothing is drawn, whereas Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public struct LayerMask
	{
		static readonly string[] layerNames = new string[32];
		static LayerMask() { layerNames[0] = "Default"; layerNames[1] = "TransparentFX"; layerNames[2] = "Ignore Raycast"; layerNames[4] = "Water"; }
		int mask;
		public int value { get => mask; set => mask = value; }
		public static implicit operator int(LayerMask m) => m.mask;
		public static implicit operator LayerMask(int v) => new LayerMask { mask = v };
		public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(layerNames, layerName);
		public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? layerNames[layer] ?? "" : "";
		// Not Unity's: the start names the project's layers here, as Unity's tag manager would.
		internal static void SetLayerName(int layer, string name) => layerNames[layer] = name;
	}
}
