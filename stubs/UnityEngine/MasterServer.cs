// Stand-in for the Unity engine (not Unity's code): MasterServer, HostData and Ping. Registered hosts are files in one
// folder that every game process on this machine shares (UNITY_MASTERSERVER_DIR, else a folder in the temp dir).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class HostData
	{
		public string gameType = "", gameName = "", comment = "";
		public string[] ip = new string[0];
		public int port, connectedPlayers, playerLimit;
		public bool passwordProtected;
	}

	public static class MasterServer
	{
		static string[] registered;   // game type, name, comment while this server is listed
		static bool dedicated;
		static readonly List<HostData> hosts = new List<HostData>();

		public static int updateRate { get; set; } = 60;
		public static bool dedicatedServer { get => dedicated; set { dedicated = value; Refresh(); } }

		static string Folder { get { var d = Environment.GetEnvironmentVariable("UNITY_MASTERSERVER_DIR"); return string.IsNullOrEmpty(d) ? Path.Combine(Path.GetTempPath(), "unity-masterserver") : d; } }
		static string HostFile => Path.Combine(Folder, Network.listenPort + ".host");

		public static void RegisterHost(string gameTypeName, string gameName, string comment) {
			if (!Network.isServer) { Network.Post("OnMasterServerEvent", MasterServerEvent.RegistrationFailedNoServer, true); return; }
			registered = new[] { gameTypeName, gameName, comment };
			Refresh();
			Network.Post("OnMasterServerEvent", MasterServerEvent.RegistrationSucceeded, true);
		}
		public static void UnregisterHost() {
			if (registered == null) return;
			registered = null;
			try { File.Delete(HostFile); } catch (Exception) { }
		}
		// Rewrites this server's entry (players joined or left); one field a line.
		internal static void Refresh() {
			if (registered == null || !Network.isServer) return;
			int self = dedicated ? 0 : 1;
			var lines = new List<string>(registered) { Network.player.ipAddress, "" + Network.listenPort, "" + (Network.connections.Length + self),
				"" + (Network.maxConnections + self), string.IsNullOrEmpty(Network.incomingPassword) ? "0" : "1", "" + Environment.ProcessId };
			for (int i = 0; i < lines.Count; i++) lines[i] = (lines[i] ?? "").Replace('\n', ' ').Replace('\r', ' ');
			try {
				Directory.CreateDirectory(Folder);
				File.WriteAllLines(HostFile + ".tmp", lines); File.Move(HostFile + ".tmp", HostFile, true);
			} catch (Exception e) { Debug.LogWarning("MasterServer: can't write " + HostFile + ": " + e.Message); }
		}

		// Reads the hosts of that game type whose process still runs.
		public static void RequestHostList(string gameTypeName) {
			hosts.Clear();
			if (Directory.Exists(Folder))
				foreach (var f in Directory.GetFiles(Folder, "*.host")) {
					try {
						var l = File.ReadAllLines(f);
						if (l[0] != gameTypeName || !Running(int.Parse(l[8]))) continue;
						hosts.Add(new HostData { gameType = l[0], gameName = l[1], comment = l[2], ip = new[] { l[3] }, port = int.Parse(l[4]),
							connectedPlayers = int.Parse(l[5]), playerLimit = int.Parse(l[6]), passwordProtected = l[7] == "1" });
					} catch (Exception) { }
				}
			Network.Post("OnMasterServerEvent", MasterServerEvent.HostListReceived, true);
		}
		static bool Running(int pid) { try { using var p = Process.GetProcessById(pid); return !p.HasExited; } catch (Exception) { return false; } }
		public static HostData[] PollHostList() => hosts.ToArray();
		public static void ClearHostList() => hosts.Clear();
	}

	// An ICMP echo to the address; where ICMP isn't allowed, a loopback address completes with the time it took.
	public sealed class Ping
	{
		volatile bool done;
		int ms = -1;
		public Ping(string address) {
			var clock = Stopwatch.StartNew();
			Task.Run(async () => {
				try {
					using var p = new System.Net.NetworkInformation.Ping();
					var r = await p.SendPingAsync(address, 3000);
					if (r.Status == System.Net.NetworkInformation.IPStatus.Success) { ms = (int)r.RoundtripTime; done = true; }
				} catch (Exception) {
					if (IPAddress.TryParse(address, out var a) && IPAddress.IsLoopback(a)) { ms = (int)clock.ElapsedMilliseconds; done = true; }
				}
			});
		}
		public bool isDone => done;
		public int time => done ? ms : -1;
	}
}
