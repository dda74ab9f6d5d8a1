using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Co-op survival (issue 12) on EXT_Fields: what START SURVIVAL calls, with a guest login as PLAY AS GUEST does, and through the menus after a free login.
public class SurvivalTests
{
	static _globalGameSetup g;

	static PlayerScript_main StartSurvival() {
		World.Fresh(); Host.LoadLevel(0); World.Run(1.5f);
		g = GameObject.Find("_GlobalGameSetup").GetComponent<_globalGameSetup>();
		var nm = g.NETManagement_Script;
		nm.playerName = "Guest7"; nm.playerTag = "lazy"; g.doLogin();
		nm.NET_ServerConnectionPort = FreePort();
		nm.NET_startExtraction();
		World.Run(1f);
		g.EXTScript.CAMmanager.StopIntroduction();   // what the jump key does during the intro
		World.Run(1f);
		return g.SERVERManagement_Script.myPlayerScript;
	}
	static ai_ExtBoT[] Bots() => Object.FindObjectsOfType(typeof(ai_ExtBoT)).Cast<ai_ExtBoT>().ToArray();

	[Fact]
	public void AWaveOfBotsHuntsThePlayerAndDiesIntoLoot() {
		var me = StartSurvival();
		try {
			Assert.Equal("EXT_Fields", Application.loadedLevelName);
			World.Run(12);   // the 10 s intermission
			var ext = g.EXTScript;
			Assert.Equal(1, ext.ext_CurrentWave);
			Assert.Equal(2, Bots().Length);   // the alive cap of the first wave
			Vector3 start = Bots()[0].transform.position; var bot = Bots()[0];
			float hp = me.playerHealth;
			for (int i = 0; i < 40 && me.playerHealth == hp; i++) World.Run(0.5f);
			Assert.True(Vector3.Distance(start, bot.transform.position) > 5);   // walked in
			Assert.True(me.playerHealth < hp);   // and shot the player
			int left = ext.ext_crrntWave_remainingAI;
			while (bot != null && bot.playerHealth > 0) { bot.ai_client_request_Hit(me.networkView.viewID, -1); World.Run(0.1f); }
			World.Run(0.1f);
			Assert.True(bot == null);
			Assert.Equal(left - 1, ext.ext_crrntWave_remainingAI);
			Assert.NotEmpty(Object.FindObjectsOfType(typeof(WeaponPickupScript)));   // its rifle dropped
		} finally { Network.Disconnect(); }
	}

	[Fact]
	public void AnExtractorEjectsACanisterThatScoresAtTheCheckpoint() {
		var me = StartSurvival();
		try {
			var x = (ExtExtractorScript)Object.FindObjectOfType(typeof(ExtExtractorScript));
			x.Node_resourcesMined = 69;   // the last of its 70 mining cycles
			for (int i = 0; i < 50 && Object.FindObjectOfType(typeof(ext_CanisterScript)) == null; i++) World.Run(0.2f);
			var can = (ext_CanisterScript)Object.FindObjectOfType(typeof(ext_CanisterScript));
			Assert.NotNull(can);
			can.attemptPickup(me.networkView.viewID);
			World.Run(0.2f);
			Assert.True(me.playerHasCanister);
			int pts = g.NETManagement_Script.playerList.Cast<PlayerData>().First().playerPoints;
			me.transform.position = GameObject.Find("Checkpoint").transform.position; me.rigidbody.position = me.transform.position;
			World.Run(0.3f);
			Assert.False(me.playerHasCanister);
			Assert.Equal(pts + 50, g.NETManagement_Script.playerList.Cast<PlayerData>().First().playerPoints);
		} finally { Network.Disconnect(); }
	}

	// A registered account is free (the service refuses every serial): it logs in, clicks START SURVIVAL and lets the waves pass.
	[Fact]
	public void AFreeAccountStopsAfterTheFourthOfGrowingWaves() {
		string dir = Directory.CreateTempSubdirectory("survival").FullName;
		int port = FreePort(); var ready = new ManualResetEventSlim();
		var service = new Process { StartInfo = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "AccountServer.dll")}\" {port}") { WorkingDirectory = dir, RedirectStandardOutput = true } };
		service.OutputDataReceived += (_, e) => ready.Set(); service.Start(); service.BeginOutputReadLine();
		try {
			Assert.True(ready.Wait(20000));
			string url = $"http://127.0.0.1:{port}/";
			new HttpClient().GetStringAsync($"{url}gameReg.php?gameReg=true&name=Survivor&email=s@mail.test&username=survivor&password=secret1&gametag=SRVR&serial=----").Wait();
			World.Fresh(); Host.LoadLevel(0); World.Run(1.5f);
			g = GameObject.Find("_GlobalGameSetup").GetComponent<_globalGameSetup>();
			var nm = g.NETManagement_Script;
			foreach (var f in typeof(_NetworkManagement).GetFields().Where(f => f.Name.EndsWith("URL"))) f.SetValue(nm, url + ((string)f.GetValue(nm)).Split('/').Last());
			nm.NET_ServerConnectionPort = FreePort();
			World.Run(0.1f);
			if (g.currentGameMenu != g.GameMenu_Login) Click("Cancel");
			var fields = Enumerable.Range(0, HostInput.Drawn.Count).Where(i => HostInput.Drawn[i].Kind.EndsWith("Field")).ToList();
			HostInput.Type(fields[0], "survivor"); HostInput.Type(fields[1], "secret1"); World.Run(0.1f);
			Click("L O G I N");
			var sw = Stopwatch.StartNew();
			while (!HostInput.Drawn.Any(d => d.Text == "START SURVIVAL") && sw.Elapsed.TotalSeconds < 15) { Host.Step(0.02f); Thread.Sleep(2); }
			Assert.Equal("free", nm.playerTag);
			Click("START SURVIVAL"); Click("Accept");   // the firewall notice, then the match
			World.Run(1f);
			HostInput.PressKey(PlayerConfiguration.KeyJUMP); World.Run(1f);   // skips the intro
			Assert.Equal("EXT_Fields", Application.loadedLevelName);
			var ext = g.EXTScript; var total = new Dictionary<int, int>(); var me = g.SERVERManagement_Script.myPlayerScript;
			// The player shoots down one hunting bot at a time through the game's hit path; each wave's size is noted every frame.
			for (int i = 0; i < 6000 && ext != null; i++) {
				Host.Step(0.02f);
				if (ext != null && ext.ext_CurrentWave > 0) total[ext.ext_CurrentWave] = ext.ext_crrntWave_totalAI;
				var b = i % 15 == 0 ? Bots().FirstOrDefault(x => x.MOVEScript.enabled && x.MOVEScript.currentTarget != null && x.playerHealth > 0) : null;
				while (b != null && b.playerHealth > 0) b.ai_client_request_Hit(me.networkView.viewID, -1);
			}
			Assert.True(ext == null);   // the match ended and its objects were cleared for the lobby
			Assert.Equal(new[] { 1, 2, 3, 4 }, total.Keys.OrderBy(k => k));   // no fifth wave
			Assert.True(total[2] > total[1]);
			Assert.Equal(g.GameMenu_EndGame, g.currentGameMenu);
			Assert.Contains(HostInput.Drawn, d => d.Text.StartsWith("Support the creators"));
		} finally { Network.Disconnect(); service.Kill(); service.WaitForExit(); Directory.Delete(dir, true); }
	}
	static int FreePort() { var l = new TcpListener(IPAddress.Loopback, 0); l.Start(); int p = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop(); return p; }
	static void Click(string text) { var d = HostInput.Drawn.Last(i => i.Text == text && i.Kind == "Button"); HostInput.Click(d.Rect.center.x, d.Rect.center.y); World.Run(0.1f); }
}
