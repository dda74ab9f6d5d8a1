// Stand-in for the Unity engine (not Unity's code): Screen (a 1280x720 window unless set) and Resolution.
namespace UnityEngine
{
	public struct Resolution {
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }
		internal Resolution(int w, int h) { width = w; height = h; refreshRate = 60; }
	}

	public sealed class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static bool fullScreen { get; set; }
		public static bool lockCursor { get; set; }
		public static bool showCursor { get; set; } = true;
		public static Resolution currentResolution => new Resolution(width, height);
		public static Resolution[] resolutions => new[] { new Resolution(800, 600), new Resolution(1024, 768), new Resolution(1280, 720),
			new Resolution(1280, 1024), new Resolution(1366, 768), new Resolution(1600, 900), new Resolution(1920, 1080) };
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
		/// <summary>
		/// The preferred refresh rate is ignored here, and currentResolution keeps reporting 60,
		/// unlike Unity, which tries to use the requested rate.
		/// </summary>
		public static void SetResolution(int w, int h, bool full, int preferredRefreshRate) => SetResolution(w, h, full);
	}
}
