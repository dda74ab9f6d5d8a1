// Stand-in for the Unity engine (not Unity's code): Application, a standalone player on this machine.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public sealed class Application
	{
		/// <summary>
		/// Only player platforms come back, chosen by the host operating system, so code checking
		/// for an editor or web player never matches.
		/// </summary>
		public static RuntimePlatform platform => OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
		public static bool isWebPlayer => false;
		public static bool isEditor => false;
		// A standalone player is not embedded in a web page: no page URL, no src value.
		public static string absoluteURL => "";
		public static string srcValue => "";
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";
		public static void LoadLevel(int index) => Host.LoadLevel(index);
		public static void LoadLevel(string name) => Host.LoadLevel(name);
		/// <summary>
		/// Only prints the URL to standard output; Unity opens it in the system's browser.
		/// </summary>
		public static void OpenURL(string url) => Console.Out.WriteLine("OpenURL: " + url);
		public static void Quit() { Host.QuitRequested = true; }

		// Writes a blank (black) PNG of the screen's size (times superSize).
		public static void CaptureScreenshot(string filename) => CaptureScreenshot(filename, 1);
		public static void CaptureScreenshot(string filename, int superSize) {
			int k = Math.Max(1, superSize), w = Math.Max(1, Screen.width * k), h = Math.Max(1, Screen.height * k);
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true)) { var row = new byte[1 + w * 3]; for (int y = 0; y < h; y++) z.Write(row, 0, row.Length); }
			using var f = new BinaryWriter(File.Create(filename));
			f.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var ihdr = new byte[13]; Put(ihdr, 0, (uint)w); Put(ihdr, 4, (uint)h); ihdr[8] = 8; ihdr[9] = 2;
			Chunk(f, "IHDR", ihdr); Chunk(f, "IDAT", raw.ToArray()); Chunk(f, "IEND", new byte[0]);
		}
		static void Put(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
		static void Chunk(BinaryWriter f, string type, byte[] data) {
			var buf = new byte[8 + data.Length + 4];
			Put(buf, 0, (uint)data.Length); for (int i = 0; i < 4; i++) buf[4 + i] = (byte)type[i];
			Array.Copy(data, 0, buf, 8, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++) { crc ^= buf[i]; for (int j = 0; j < 8; j++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1; }
			Put(buf, 8 + data.Length, ~crc); f.Write(buf);
		}
	}
}
