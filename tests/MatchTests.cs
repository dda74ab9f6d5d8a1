using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// A hosted match on the player's maps: the menus' own calls (PLAY AS GUEST, then LAUNCH), and the player's keys and mouse.
public class MatchTests
{
	static _globalGameSetup g;

	static PlayerScript_main Launch(int startWeapon = 2, int map = 0) { var me = World.Hosted(0, startWeapon, map); g = World.Game; return me; }
	static int Clip(PlayerScript_main me) => me.weaponSysScript.weapArray[me.currentWeapon].inclipAmmo;
	static bool Drawn(string text) => HostInput.Drawn.Any(d => d.Text == text);

	[Fact]
	public void TheHostSpawnsOnTheMapAndWalksJumpsSprintsAndAims() {
		var me = Launch();
		try {
			Assert.Equal("trainingGrounds_it1", Application.loadedLevelName);
			Assert.Contains(me.transform.position, GameObject.FindObjectsOfType(typeof(SpawnerManager)).Select(s => ((SpawnerManager)s).transform.position));
			Assert.True(Drawn("Health 100") && Drawn("30") && GameObject.Find("playerRadar(Clone)") != null);
			Vector3 start = me.transform.position;
			HostInput.Hold(KeyCode.W, 0.5f); World.Run(0.6f);   // W walks up the screen (-z) at the walk speed
			Assert.InRange(start.z - me.transform.position.z, 4.5f, 6.5f);
			HostInput.Hold(KeyCode.LeftShift, 0.3f); World.Run(0.1f);
			Assert.True(me.isSprinting);
			Assert.InRange(me.rigidbody.velocity.magnitude, 16, 18);
			World.Run(0.5f);
			HostInput.PressKey(KeyCode.Space); World.Run(0.1f);
			Assert.True(me.transform.position.y > start.y + 1);
			World.Run(2);
			Assert.Equal(start.y, me.transform.position.y, 1);
			HostInput.MoveMouse(200, 600); World.Run(0.3f);
			Vector3 aim = me.targetDirTrans.position;
			HostInput.MoveMouse(1100, 100); World.Run(1);
			Assert.True(Vector3.Distance(aim, me.targetDirTrans.position) > 10);
			Vector3 look = me.targetDirTrans.position - me.transform.position; look.y = 0;
			Assert.InRange(Vector3.Angle(me.transform.forward, look), 0, 5);   // the body turns to the crosshair
			HostInput.PressKey(KeyCode.Escape); World.Run(0.1f);
			World.Click("LEAVE GAME"); World.Run(1.5f);
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.False(Drawn("Disconnected from server!"));   // a client's alert, not the host's
		} finally { g.NETManagement_Script.NET_closeServer(); }
	}

	[Fact]
	public void TheHostFiresReloadsSwitchesAndMeleesInTheArchive() {
		var me = Launch(2, 1);
		try {
			Assert.Equal("Archive", Application.loadedLevelName);
			HostInput.MoveMouse(640, 150); World.Run(0.5f);
			HostInput.Hold(KeyCode.Mouse0, 0.05f); World.Run(0.04f);
			Assert.Equal(29, Clip(me));
			var shot = GameObject.FindObjectsOfType(typeof(stndrd_tracerRayshotScript)).Cast<stndrd_tracerRayshotScript>().Single(t => t.gameObject.activeSelf);
			Vector3 p = shot.transform.position; World.Run(0.02f);
			Assert.True(Vector3.Distance(p, shot.transform.position) > 1);   // the tracer flies
			Assert.True(Drawn("29"));
			HostInput.PressKey(KeyCode.R); World.Run(3);
			Assert.Equal(30, Clip(me));
			Assert.Equal(119, me.weaponSysScript.weapArray[2].carriedAmmo);
			HostInput.PressKey(KeyCode.Q); World.Run(0.2f);
			Assert.Equal(0, me.currentWeapon);   // the secondary, the magnum
			Assert.NotNull(GameObject.Find("mdl_Magnum(Clone)"));
			HostInput.PressKey(KeyCode.E);
			bool swung = false;   // the melee hit box lives a few frames once the swing passes 0.15 s of its clip
			for (int i = 0; i < 40 && !swung; i++) { World.Run(0.02f); swung = GameObject.Find("MeleeShot(Clone)") != null; }
			Assert.True(swung);
		} finally { g.NETManagement_Script.NET_closeServer(); }
	}

	[Fact]
	public void TheHostDiesByHisOwnRocketsAndRespawnsAtASpawnSpot() {
		var me = Launch(11);
		try {
			var data = (PlayerData)g.NETManagement_Script.playerList[0];
			for (int i = 0; i < 4 && me.playerHealth > 0; i++) {
				for (int f = 0; f < 25; f++) {   // the cursor (which the mouse moves) held on himself while the camera settles
					Vector3 feet = Camera.main.WorldToScreenPoint(me.transform.position);
					PlayerConfiguration.GAME_CursorPositionX = feet.x; PlayerConfiguration.GAME_CursorPositionY = feet.y;
					World.Run(0.02f);
				}
				HostInput.Hold(KeyCode.Mouse0, 0.05f); World.Run(1);
			}
			Assert.True(me.playerHealth <= 0 && me.isRespawning);
			Assert.Equal(1, data.playerDeaths);
			Assert.NotNull(GameObject.Find("ragdoll_armor(Clone)"));
			Assert.NotNull(GameObject.Find("pckup_Weapon_Rocket Launcher"));   // the dead drop what they own
			World.Run(g.MATCH_RespawnTime);
			Assert.Contains("press [Space] to respawn", me.playerCurrentOnscreenMessage);
			HostInput.PressKey(KeyCode.Space); World.Run(0.5f);
			Assert.Equal(100, me.playerHealth);
			Assert.False(me.isRespawning);
			// at a spawn spot (the drops and the ragdoll left there may shove him a little)
			Assert.InRange(GameObject.FindObjectsOfType(typeof(SpawnerManager)).Min(s => Vector3.Distance(((SpawnerManager)s).transform.position, me.transform.position)), 0, 2);
		} finally { g.NETManagement_Script.NET_closeServer(); }
	}

	[Fact]
	public void AnAcidStickOnAPlayerWhoDiesFallsOff() {
		var me = Launch();
		try {
			me.SCRIPTplayerData.equipmentType = 2; me.equipment_Initialize();   // the acid stick, dropped onto his head
			me.weaponSysScript.equipmentToss_Global(Network.AllocateViewID(), 2, me.transform.position + Vector3.up * 2, Quaternion.LookRotation(-Vector3.up), 0);
			World.Run(0.5f);
			var stick = (StickyScript)GameObject.FindObjectOfType(typeof(StickyScript));
			Assert.Same(me.transform, stick.transform.parent);
			g.SERVERManagement_Script.SERVER_dealInstantDamage_player(me.networkView.viewID, me.networkView.viewID, 0, 200);
			World.Run(0.1f);
			Assert.True(me.isRespawning);
			Assert.False(stick.transform.IsChildOf(me.transform));   // detached (it may stick to what it falls on next)
		} finally { g.NETManagement_Script.NET_closeServer(); }
	}
}
