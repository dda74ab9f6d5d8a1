using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The bike and tank of a hosted map, driven through the game's own player and server scripts.
public class VehicleTests
{
	static PlayerScript_main me;
	static _NetworkServerEvents_Script server;

	// Logs in as a guest and hosts deathmatch on Courtyard on a free port as LAUNCH does; the host's player.
	static void Host_Match() {
		me = World.Hosted();
		server = World.Game.SERVERManagement_Script;
		Assert.NotNull(me);
	}

	// Another player, instantiated as the spawn does for a newcomer (owned by the host here: one engine per process).
	static PlayerScript_main Other(Vector3 pos) {
		var spawn = GameObject.Find("_GlobalGameSetup").GetComponent<_Network_playerSpawn>();
		var go = (GameObject)Network.Instantiate(spawn.playerPrefab, pos, Quaternion.identity, 0);
		World.Run(0.5f);
		return go.GetComponent<PlayerScript_main>();
	}

	static T Vehicle<T>(string name) where T : Vehicle => GameObject.Find(name).GetComponent<T>();

	static void Press(KeyCode key) { HostInput.PressKey(key); World.Run(0.1f); }

	[Fact]
	public void PlayerBoardsTheBikeDrivesItWithTheMovementKeysAndExits() {
		Host_Match();
		try {
		var bike = Vehicle<Script_veh_bike>("veh_Bike");
		Vector3 parked = bike.transform.position;
		me.transform.position = bike.transform.Find("DriverSeat").position - bike.transform.right * 4;
		HostInput.Hold(KeyCode.A, 0.6f); World.Run(0.8f);   // he walks up to it (A is +x in this camera); on its wheels it hardly gives way
		Assert.True(Vector3.Distance(parked, bike.transform.position) < 2);
		Press(PlayerConfiguration.KeyUSE);
		Assert.Equal(1, me.playerInVehicle_seat);
		Assert.True(bike.hasDriver);
		Assert.Same(me, bike.veh_PassengersScripts[0]);
		Vector3 start = bike.transform.position; float health = me.playerHealth;
		HostInput.Hold(KeyCode.W, 1.5f); HostInput.Hold(KeyCode.D, 1.2f);
		World.Run(1.1f);
		Assert.True(Vector3.Distance(start, bike.transform.position) > 3);
		Assert.Equal(health, me.playerHealth);   // his own bike doesn't run him over
		Assert.Equal(20f, bike.frontWheelTransfrom.GetComponent<WheelCollider>().steerAngle);
		Assert.InRange(bike.transform.eulerAngles.y, 5, 90);   // steered to the right
		World.Run(1);
		Press(PlayerConfiguration.KeyUSE);
		Assert.False(bike.hasDriver);
		World.Run(1.5f);
		Assert.Equal(0, me.playerInVehicle_seat);
		Assert.Null(me.transform.parent);
		Vector3 off = me.transform.position;   // and he walks again
		HostInput.Hold(KeyCode.S, 0.5f); World.Run(0.6f);
		Assert.True(Vector3.Distance(off, me.transform.position) > 1);
		me.transform.position = bike.transform.position + new Vector3(-25, 0, 0); World.Run(0.3f);
		Press(PlayerConfiguration.KeyUSE);   // far from it, the use key boards it no more
		Assert.Equal(0, me.playerInVehicle_seat);
		} finally { Network.Disconnect(); }
	}

	[Fact]
	public void HitsDestroyTheTankWhichEjectsItsRiderAndRespawns() {
		Host_Match();
		try {
		var tank = Vehicle<Script_veh_tank>("veh_Tank");
		server.client_VehicleEntranceRequest(me.networkView.viewID, tank.networkView.viewID, 0);
		World.Run(0.2f);
		Assert.Equal(1, me.playerInVehicle_seat);
		float before = tank.veh_Health;
		server.client_requestVehicleHit(me.networkView.viewID, 0, tank.networkView.viewID);
		World.Run(0.1f);
		Assert.True(tank.veh_Health < before);
		// An explosion beside it takes splash damage off it too.
		var blast = new GameObject("blast").AddComponent<exp_ExplosionForce>();
		blast.transform.position = tank.transform.position + new Vector3(4, 0, 0); blast.ownerViewID = me.networkView.viewID;
		before = tank.veh_Health; blast.doExplosionDamageAndForce(); World.Run(0.1f);
		Assert.True(tank.veh_Health < before);
		while (tank.veh_Health >= 0) server.client_requestVehicleHit(me.networkView.viewID, 0, tank.networkView.viewID);
		World.Run(0.5f);
		Assert.Equal(0, me.playerInVehicle_seat);
		Assert.False(tank.renderer.enabled);
		World.Run(11);
		Assert.Equal(1000f, tank.veh_Health);
		Assert.True(tank.renderer.enabled);
		} finally { Network.Disconnect(); }
	}

	[Fact]
	public void AnotherPlayerHijacksTheTankAndKicksItsDriverOut() {
		Host_Match();
		try {
		var tank = Vehicle<Script_veh_tank>("veh_Tank");
		server.client_VehicleEntranceRequest(me.networkView.viewID, tank.networkView.viewID, 0);
		var other = Other(tank.transform.position + new Vector3(3, 0, 0));
		server.client_VehicleHijackRequest(other.networkView.viewID, tank.networkView.viewID, 0);
		World.Run(0.1f);
		Assert.Equal(5, other.playerInVehicle_seat);
		World.Run(1.5f);
		Assert.Equal(0, me.playerInVehicle_seat);
		Assert.Null(tank.veh_PassengersScripts[0]);
		World.Run(0.5f);
		Assert.Equal(0, other.playerInVehicle_seat);
		World.Run(2);
		foreach (var p in new[] { me, other }) Assert.InRange(p.transform.position.y, 0.9f, 3.1f);   // on the floor or on the tank, not through it
		} finally { Network.Disconnect(); }
	}

	[Fact]
	public void TheBikeRunsAPlayerOverAndHurtsHim() {
		Host_Match();
		try {
		var bike = Vehicle<Script_veh_bike>("veh_Bike");
		server.client_VehicleEntranceRequest(me.networkView.viewID, bike.networkView.viewID, 0);
		var other = Other(bike.transform.position + new Vector3(0, 0, 12));
		other.transform.position = bike.transform.position + new Vector3(0, 0, 12);   // the spawn put him on a spawn spot
		float health = other.playerHealth;
		HostInput.Hold(KeyCode.W, 2); World.Run(2);   // he walks too (his keys are the host's here), into the bike
		Assert.True(other.playerHealth < health);
		// His shots bring the bike down, which kills its rider.
		while (bike.veh_Health >= 0) server.client_requestVehicleHit(other.networkView.viewID, 0, bike.networkView.viewID);
		World.Run(0.5f);
		Assert.True(me.playerHealth <= 0 && !bike.hasDriver);
		} finally { Network.Disconnect(); }
	}

	// This process hosts and drives the bike; a child player process, logged in at a child account service, joins through
	// JOIN A GAME and reads the bike with the start's `show`: it follows the drive, with the host's player on it, then
	// without him. About 8 s.
	[Fact]
	public void AJoinedPlayerSeesTheHostDriveTheBikeAndLeaveIt() {
		string dir = Directory.CreateTempSubdirectory("vehicles").FullName;
		Environment.SetEnvironmentVariable("UNITY_MASTERSERVER_DIR", Path.Combine(dir, "master"));
		Process acc = null; World.Peer peer = null;
		// Says cmd (again each second) until the peer prints a line with text; returns it.
		string Ask(string cmd, string text, float seconds) => peer.Ask(cmd, seconds, text) ?? throw new Exception("the peer printed no " + text + " for " + cmd);
		Vector3 Pos(string line) { var v = line.Split('(', ')')[1].Split(',').Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray(); return new Vector3(v[0], v[1], v[2]); }
		try {
		Host_Match();
		string url = World.Accounts(Directory.CreateDirectory(Path.Combine(dir, "accounts")).FullName, out acc);
		var nm = GameObject.Find("_GlobalGameSetup").GetComponent<_NetworkManagement>();
		World.Register(url, "kuser", "kpass1"); World.UseAccounts(nm, url);
		peer = new World.Peer(Path.Combine(dir, "peer"), url);
		peer.LogIn("kuser", "kpass1");
		peer.Say("click #" + peer.Find("Button", "\"JOIN\"", 20));
		Assert.True(World.Until(() => nm.playerList.Count == 2, 20));
		var bike = Vehicle<Script_veh_bike>("veh_Bike");
		Ask("show veh_Bike Script_veh_bike hasDriver", "hasDriver = False", 20);   // the joiner is in the map
		me.transform.position = bike.transform.Find("DriverSeat").position + bike.transform.right;
		World.Run(0.2f);
		Press(PlayerConfiguration.KeyUSE);
		Assert.True(bike.hasDriver);
		Ask("show veh_Bike Script_veh_bike vehicleDriver", "Guest7", 5);   // the joiner sees him mounted, on its seat
		Assert.True(Pos(Ask("show veh_Bike Script_veh_bike vehicleDriver.transform.localPosition", "localPosition = ", 5)).magnitude < 1);
		Vector3 start = Pos(Ask("show veh_Bike Transform position", "position = ", 5));
		HostInput.Hold(KeyCode.W, 1.5f); World.Until(() => false, 3);
		Assert.True(Vector3.Distance(start, bike.transform.position) > 3);
		Vector3 seen = Pos(Ask("show veh_Bike Transform position", "position = ", 5));
		Assert.True(Vector3.Distance(seen, bike.transform.position) < 0.5f, $"the joiner sees the bike at {seen}, the host has it at {bike.transform.position}");
		Press(PlayerConfiguration.KeyUSE);
		Assert.True(World.Until(() => me.playerInVehicle_seat == 0, 5));
		Ask("show veh_Bike Script_veh_bike hasDriver", "hasDriver = False", 5);   // and sees him leave it
		Assert.DoesNotContain(peer.All, l => l.Contains("Exception"));
		} finally {
			Network.Disconnect();
			peer?.Dispose(); if (acc != null) { acc.Kill(); acc.WaitForExit(); }
			Directory.Delete(dir, true);
		}
	}
}
