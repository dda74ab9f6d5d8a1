using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// Starts each test from an empty world with the player's scenes, and runs frames of 1/50 s.
static class World
{
	static bool registered;

	public static void Fresh() {
		Host.Reset();
		UnityEngine.Random.seed = 1;   // the engine seeds it from the clock: each test draws the same numbers, whatever ran before
		// The game's statics as a new process has them: the cursor at zero, the default keys (the start reads saved ones).
		PlayerConfiguration.GAME_CursorPositionX = PlayerConfiguration.GAME_CursorPositionY = 0;
		PlayerConfiguration.loadDefaultKeys(); PlayerConfiguration.setKeyCodes();
		MasterServer.dedicatedServer = false;   // as a player's process, not a dedicated server's
		if(!registered) { Scenes.Register(); registered = true; }
	}

	public static void Run(float seconds) {
		for(float t = 0; t < seconds; t += 0.02f) Host.Step(0.02f);
	}

	public static _globalGameSetup Game;

	// A free loopback port for a server of the test's own.
	public static int FreePort() {
		var l = new TcpListener(IPAddress.Loopback, 0); l.Start(); int port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
		return port;
	}

	// The account service stand-in as a child process on a free loopback port, its accounts.json in dir; returns its URL.
	public static string Accounts(string dir, out Process service) {
		int port = FreePort(); var ready = new ManualResetEventSlim();
		service = new Process { StartInfo = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "AccountServer.dll")}\" {port}") { WorkingDirectory = dir, RedirectStandardOutput = true } };
		service.OutputDataReceived += (_, e) => ready.Set(); service.Start(); service.BeginOutputReadLine();
		Assert.True(ready.Wait(20000));
		return $"http://127.0.0.1:{port}/";
	}

	// Frames in real time (the account service answers over HTTP) until done or the timeout.
	public static void RunUntil(Func<bool> done, float seconds = 15) {
		for (var sw = Stopwatch.StartNew(); !done() && sw.Elapsed.TotalSeconds < seconds; Thread.Sleep(2)) Host.Step(0.02f);
	}
	public static void Click(string text) { var d = HostInput.Drawn.Last(i => i.Text == text && i.Kind == "Button"); HostInput.Click(d.Rect.center.x, d.Rect.center.y); Run(0.1f); }

	// Registers a free account at the service (it refuses every serial).
	public static void Register(string url, string user, string pass = "secret1") =>
		new HttpClient().GetStringAsync($"{url}gameReg.php?gameReg=true&name=Test+User&email={user}@mail.test&username={user}&password={pass}&gametag=TEST&serial=----").Wait();
	// Points the game's account URLs at the service (a host also fetches its joiners' profiles there).
	public static void UseAccounts(_NetworkManagement nm, string url) {
		foreach (var f in typeof(_NetworkManagement).GetFields().Where(f => f.Name.EndsWith("URL"))) f.SetValue(nm, url + ((string)f.GetValue(nm)).Split('/').Last());
	}

	// Registers a free account and logs in with it through the login menu of a fresh game whose account URLs point at
	// the service; waits for the main menu's button `shown`.
	public static _globalGameSetup LogIn(string url, string user, string shown) {
		Register(url, user);
		Fresh(); Host.LoadLevel(0); Run(1.5f);
		Game = GameObject.Find("_GlobalGameSetup").GetComponent<_globalGameSetup>();
		var nm = Game.NETManagement_Script;
		UseAccounts(nm, url);
		nm.NET_ServerConnectionPort = FreePort();
		Run(0.1f);
		if (Game.currentGameMenu != Game.GameMenu_Login) Click("Cancel");
		var fields = Enumerable.Range(0, HostInput.Drawn.Count).Where(i => HostInput.Drawn[i].Kind.EndsWith("Field")).ToList();
		HostInput.Type(fields[0], user); HostInput.Type(fields[1], "secret1"); Run(0.1f);
		Click("L O G I N");
		RunUntil(() => HostInput.Drawn.Any(d => d.Text == shown));
		return Game;
	}

	// Frames in about real time (a second player process runs in real time) until done; false at the timeout.
	public static bool Until(Func<bool> done, float seconds) {
		for (var w = Stopwatch.StartNew(); w.Elapsed.TotalSeconds < seconds; Thread.Sleep(15)) { Run(0.02f); if (done()) return true; }
		return false;
	}

	// A second player process in its own folder (with the game's arguments), its account URLs at the service and the host
	// list in this process's UNITY_MASTERSERVER_DIR, driven by the start's commands as a user at its terminal; its output lines gathered.
	public sealed class Peer : IDisposable
	{
		readonly Process p;
		public readonly ConcurrentQueue<string> Out = new ConcurrentQueue<string>(), All = new ConcurrentQueue<string>();
		public Peer(string dir, string url, string args = "") {
			var si = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "player.dll")}\" {args}") { WorkingDirectory = Directory.CreateDirectory(dir).FullName, RedirectStandardInput = true, RedirectStandardOutput = true };
			si.Environment["ACCOUNT_SERVER"] = url;
			p = Process.Start(si); p.OutputDataReceived += (_, e) => { if (e.Data != null) { Out.Enqueue(e.Data); All.Enqueue(e.Data); } }; p.BeginOutputReadLine();
		}
		public void Say(string line) => p.StandardInput.WriteLine(line);
		// Says the command (again each second) until the peer prints a line that contains all the texts; returns it, or null.
		public string Ask(string command, float seconds, params string[] texts) {
			string hit = null;
			for (var w = Stopwatch.StartNew(); hit == null && w.Elapsed.TotalSeconds < seconds;) {
				Out.Clear(); Say(command);
				Until(() => (hit = Out.FirstOrDefault(l => texts.All(l.Contains))) != null, 1);
			}
			return hit;
		}
		// The number of the drawn item of that kind whose line contains the text.
		public int Find(string kind, string text, float seconds = 5) {
			var l = Ask("gui", seconds, kind + " \"", text) ?? throw new Exception($"the peer shows no {kind} {text}");
			return int.Parse(l.Substring(1, l.IndexOf(' ') - 1));
		}
		// Logs in through the login menu and opens JOIN A GAME.
		public void LogIn(string user, string pass) {
			Find("Button", "Cancel", 30); Say("click Cancel"); Say("type #5 " + user); Say("type #7 " + pass); Say("click L O G I N");
			Say("click #" + Find("Button", "JOIN A GAME", 20));
		}
		public void Dispose() { if (!p.HasExited) p.Kill(true); p.WaitForExit(); }
	}

	// Logs in as a guest (what PLAY AS GUEST does), hosts on a free port (what LAUNCH calls) with the host menu's
	// choices (saved options of other runs are read at start, so each is set) and waits for the spawn.
	public static PlayerScript_main Hosted(int mode = 0, int startWeapon = 2, int map = 0) {
		Fresh();
		Host.LoadLevel(0);
		Run(1.5f);
		Game = GameObject.Find("_GlobalGameSetup").GetComponent<_globalGameSetup>();
		var nm = Game.NETManagement_Script;
		nm.playerName = "Guest7"; nm.playerTag = "lazy"; Game.doLogin();
		nm.NET_ServerConnectionPort = FreePort();
		Game.currentGameMode = mode; Game.currentStartWeap = startWeapon; Game.currentSecondaryWeap = 0; Game.GAME_HostedMap = map;
		Game.NET_ServerPassword = ""; Game.gfxOptStr_CamModeState = "Top down";   // open, and the camera the walks are written for
		nm.NET_startServer();
		Run(1.5f);
		return Game.SERVERManagement_Script.myPlayerScript;
	}

	// A guest who joined: his player object, owned by another peer (player 1), announced to the server as a joining guest does.
	public static PlayerScript_main Joined(Vector3 pos) {
		var server = Game.SERVERManagement_Script;
		var me = server.myPlayerScript;
		var go = (GameObject)Network.Instantiate(Game.GetComponent<_Network_playerSpawn>().playerPrefab, pos, Quaternion.identity, 0);
		var id = new NetworkViewID(1, 900); Network.Register(go.networkView, id);
		server.myPlayerScript = me;
		Game.NETManagement_Script.sendInitialClientDataToServer(id, "Bob", "lazy", "");
		Run(1);
		return go.GetComponent<PlayerScript_main>();
	}
}
