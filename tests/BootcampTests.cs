// The training camp (issue 11): TRAINING after a log-in, then the stages driven by the game's own triggers and keys.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class BootcampTests : IDisposable
{
	readonly string dir = Directory.CreateTempSubdirectory("bootcamp").FullName;
	Process service;

	static int FreePort() { var l = new TcpListener(IPAddress.Loopback, 0); l.Start(); int p = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop(); return p; }
	public void Dispose() { service?.Kill(); service?.WaitForExit(); Network.Disconnect(); Directory.Delete(dir, true); }

	// Frames in real time (the account service answers over HTTP) until `done` or the timeout.
	static void RunUntil(Func<bool> done, float seconds = 15) {
		var sw = Stopwatch.StartNew();
		while (!done() && sw.Elapsed.TotalSeconds < seconds) { Host.Step(0.02f); Thread.Sleep(2); }
	}
	static void Click(string text) { var d = HostInput.Drawn.Last(i => i.Text == text && i.Kind == "Button"); HostInput.Click(d.Rect.center.x, d.Rect.center.y); World.Run(0.1f); }

	// The account service on a free port with a registered player; the game logs in through its menu and clicks TRAINING.
	BootCampManager StartTraining(out PlayerScript_main me) {
		int port = FreePort();
		var ready = new ManualResetEventSlim();
		service = new Process { StartInfo = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "AccountServer.dll")}\" {port}") { WorkingDirectory = dir, RedirectStandardOutput = true } };
		service.OutputDataReceived += (_, e) => ready.Set();
		service.Start(); service.BeginOutputReadLine();
		Assert.True(ready.Wait(20000));
		string url = $"http://127.0.0.1:{port}/";
		new HttpClient().GetStringAsync($"{url}gameReg.php?gameReg=true&name=Trainee&email=t@mail.test&username=trainee&password=secret1&gametag=TRNE&serial=----").Wait();
		World.Fresh(); Host.LoadLevel(0); World.Run(1.5f);
		var g = GameObject.Find("_GlobalGameSetup").GetComponent<_globalGameSetup>();
		var nm = g.NETManagement_Script;
		foreach (var f in typeof(_NetworkManagement).GetFields().Where(f => f.Name.EndsWith("URL"))) f.SetValue(nm, url + ((string)f.GetValue(nm)).Split('/').Last());
		nm.NET_ServerConnectionPort = FreePort();
		World.Run(0.1f);
		if (g.currentGameMenu != g.GameMenu_Login) Click("Cancel");
		var fields = Enumerable.Range(0, HostInput.Drawn.Count).Where(i => HostInput.Drawn[i].Kind.EndsWith("Field")).ToList();
		HostInput.Type(fields[0], "trainee"); HostInput.Type(fields[1], "secret1"); World.Run(0.1f);
		Click("L O G I N");
		RunUntil(() => HostInput.Drawn.Any(d => d.Text == "TRAINING"));
		Click("TRAINING");
		RunUntil(() => GameObject.Find("_GameManager")?.GetComponent<BootCampManager>().tmpPlayerScript != null);
		var bcm = GameObject.Find("_GameManager").GetComponent<BootCampManager>();
		me = bcm.tmpPlayerScript;
		return bcm;
	}

	static bool Shows(string text) => HostInput.Drawn.Any(d => d.Text.Contains(text));
	// Puts the player at x on the course and lets the physics send the trigger messages.
	static void WalkTo(PlayerScript_main me, float x, float y = 1) { me.transform.position = new Vector3(x, y, -134.7f); me.rigidbody.velocity = Vector3.zero; World.Run(0.3f); }

	[Fact]
	public void ZonesChangeTheTextAndTheTestsIssueTheirMedals() {
		var bcm = StartTraining(out var me);
		Assert.Equal("bootcamp", Application.loadedLevelName);
		Assert.True(Shows("[W] - to move Forward"));
		HostInput.PressKey(PlayerConfiguration.KeyUP); World.Run(0.2f);
		Assert.True(Shows("[S] - to move Backward"));
		var medals = bcm.savedBC_perfections;
		WalkTo(me, 37);   // the control pad: use opens the tier-2 door for 3 s, closing it behind you is the sprint test
		// The pad reads the key in OnTriggerStay, which a frame without a physics step misses: press again, as a player would.
		for (int i = 0; i < 5 && !bcm.tier2DoorActive; i++) { HostInput.PressKey(PlayerConfiguration.KeyUSE); World.Run(0.1f); }
		Assert.True(bcm.tier2DoorActive);
		WalkTo(me, 44);
		Assert.True(bcm.tier3Started && medals[(int)Medals.BC_mobility - 6]);
		WalkTo(me, 50);
		Assert.True(Shows("to avoid the turrets"));
		Assert.Equal(new Vector3(51, 1, -134.7f), GameObject.Find("SpawnSpot").transform.position);
		WalkTo(me, 66);   // past the turrets untouched: the ability's medal
		Assert.True(medals[me.SCRIPTplayerData.abilityType + 2]);
		WalkTo(me, 70);
		Assert.True(Shows("to next area"));
		WalkTo(me, 82);   // landed past the trench: the jump medal
		Assert.True(medals[(int)Medals.BC_jump - 6] && Shows("door") && Shows("to proceed"));
		WalkTo(me, 90);
		Assert.True(Shows("into building"));
		HostInput.PressKey(PlayerConfiguration.KeyUSEEQUIP); World.Run(0.1f);
		GameObject.Find("fragTarget").SendMessage("OnHitByExplosion", new Vector3(92, 1, -126));
		World.Run(3f);
		Assert.True(medals[(int)Medals.BC_frag - 6] && GameObject.Find("bridgeBarrier") == null);
		Assert.InRange(GameObject.Find("bridge").transform.position.z, -135.5f, -134f);
		WalkTo(me, 108);
		Assert.True(Shows("[RADAR]"));
	}
}
