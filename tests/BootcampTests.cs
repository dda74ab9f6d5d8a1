// The training camp: TRAINING after a log-in, then the stages driven by the game's own triggers and keys.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Edelweiss.DecalSystem;
using UnityEngine;
using Xunit;
using static World;

public class BootcampTests : IDisposable
{
	readonly string dir = Directory.CreateTempSubdirectory("bootcamp").FullName;
	Process service;

	public void Dispose() { service?.Kill(); service?.WaitForExit(); Network.Disconnect(); Directory.Delete(dir, true); }

	// The account service on a free port with a registered player; the game logs in through its menu and clicks TRAINING.
	BootCampManager StartTraining(out PlayerScript_main me) {
		LogIn(Accounts(dir, out service), "trainee", "TRAINING");
		Click("TRAINING");
		RunUntil(() => GameObject.Find("_GameManager")?.GetComponent<BootCampManager>().tmpPlayerScript != null);
		var bcm = GameObject.Find("_GameManager").GetComponent<BootCampManager>();
		me = bcm.tmpPlayerScript;
		return bcm;
	}

	static bool Shows(string text) => HostInput.Drawn.Any(d => d.Text.Contains(text));
	// Frames of game time until `done` (or the limit).
	static void Until(Func<bool> done, float seconds = 10) { for (float t = 0; t < seconds && !done(); t += 0.1f) World.Run(0.1f); }
	// Puts the player at x on the course (dz beside its line) and lets the physics send the trigger messages.
	static void WalkTo(PlayerScript_main me, float x, float dz = 0) { me.transform.position = new Vector3(x, 1, -134.7f + dz); me.rigidbody.velocity = Vector3.zero; World.Run(0.3f); }
	// Holds the cursor on a point while the camera, which leads towards the cursor, settles.
	static void Aim(Vector3 at) {
		for (int f = 0; f < 20; f++) { var s = Camera.main.WorldToScreenPoint(at); PlayerConfiguration.GAME_CursorPositionX = s.x; PlayerConfiguration.GAME_CursorPositionY = s.y; World.Run(0.02f); }
	}
	static void Press(KeyCode key) { HostInput.PressKey(key); World.Run(0.2f); }

	// Shoots the raised dummies of a stage down from the range's line, one at a time with the trigger held; an empty gun is
	// reloaded, with ammo from the map's pickup of that weapon (beside the line) when none is carried.
	static void ShootDummies(BootCampManager bcm, PlayerScript_main me) {
		Until(() => bcm.ActiveDummies > 0);
		WalkTo(me, 0);   // back on the line: the shots' recoil pushes the shooter back
		for (int n = 0; n < 40 && bcm.ActiveDummies > 0; n++) {
			var gun = me.weaponSysScript.weapArray[me.currentWeapon];
			if (gun.inclipAmmo == 0) {
				if (gun.carriedAmmo == 0) { WalkTo(me, -3, me.currentWeapon == (int)WeaponType.Shotgun ? -5 : 5); WalkTo(me, 0); }
				Press(PlayerConfiguration.KeyRELOAD); Until(() => gun.inclipAmmo > 0, 4);
			}
			var dummy = GameObject.FindObjectsOfType(typeof(BC_DummyScript)).Cast<BC_DummyScript>().First(d => d.myHealth > 0);
			Aim(dummy.transform.position);
			for (float t = 0; t < 3 && dummy.myHealth > 0 && gun.inclipAmmo > 0; t += 0.1f) { HostInput.Hold(PlayerConfiguration.KeyPRI, 0.1f); World.Run(0.1f); }
		}
		Assert.Equal(0, bcm.ActiveDummies);
	}

	[Fact]
	public void TierOneTeachesTheKeysThenTheRangeIssuesTimeAndAccuracyMedalsAndOpensTheDoor() {
		var bcm = StartTraining(out var me);
		Assert.Equal("bootcamp", Application.loadedLevelName);
		// The keys count at once, but the announcer's start (StartTut, 7 s in) re-arms the move stage: wait for it, as a
		// player listening would (keys done before it run the weapon stage twice and raise each range-1 dummy twice).
		Until(() => bcm.BCAnnounced[16]);
		foreach (var (key, next) in new[] { (PlayerConfiguration.KeyUP, "[S] - to move Backward"), (PlayerConfiguration.KeyDOWN, "[A] - to move Left"), (PlayerConfiguration.KeyLEFT, "[D] - to move Right") }) {
			Press(key); Assert.True(Shows(next));
		}
		Press(PlayerConfiguration.KeyRIGHT);
		Until(() => Shows("Press [LMB] to Shoot"));
		HostInput.Hold(PlayerConfiguration.KeyPRI, 0.1f); World.Run(0.2f);
		Assert.True(Shows("[R] - to Reload"));
		Press(PlayerConfiguration.KeyRELOAD);
		Assert.True(Shows("Press [Q] to Switch weapons"));
		Press(PlayerConfiguration.KeyCYCLEWEAP);
		Until(() => Shows("Shoot the targets"));
		Assert.Equal((int)WeaponType.Shotgun, me.currentWeapon);
		ShootDummies(bcm, me);   // range 1, the shotgun (it comes with one clip: the map's shotgun gives the ammo)
		Assert.NotEmpty(((DS_Decals)GameObject.FindObjectOfType(typeof(DS_Decals))).vertices);   // its misses left bullet holes (_MapSetup)
		Until(() => Shows("Switch to your Assault Rifle"));
		Press(PlayerConfiguration.KeyCYCLEWEAP);
		ShootDummies(bcm, me);   // range 2
		Until(() => Shows("Grab the combat Rifle"));
		WalkTo(me, -4); Press(PlayerConfiguration.KeyUSE); WalkTo(me, 0);   // the pickup that stage 2's end placed
		Assert.Equal((int)WeaponType.CombatRifle, me.currentWeapon);
		ShootDummies(bcm, me);   // range 3
		Until(() => Shows("Destroy all targets"));
		ShootDummies(bcm, me);   // all nine, the far ones moving
		Until(() => Shows("Proceed to next area"));
		World.Run(1.5f);   // startTier2Phase1: the medals by time and by shots fired, and the door
		Assert.InRange(bcm.BC_shootingRangeMedals[0], 0, 2);
		Assert.True(GameObject.Find("_tier1_door").transform.Find("i_door1").position.z < -135.5f);
		Until(() => Shows("accuracy\n"));   // each medal's name comes up in turn
		Assert.True(Shows("accuracy\n") && Shows("Activate the control pad"));
	}

	[Fact]
	public void ZonesChangeTheTextTheTestsIssueTheirMedalsAndTheBeaconEndsTheCamp() {
		var bcm = StartTraining(out var me);
		var medals = bcm.savedBC_perfections;
		WalkTo(me, 29);
		Assert.True(Shows("Activate the control pad [F]"));   // the use key, which the pad reads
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
		Aim(GameObject.Find("fragTarget").transform.position);
		Press(PlayerConfiguration.KeyUSEEQUIP);   // one frag into the building: it goes off 2.5 s after the toss
		World.Run(5);
		Assert.True(medals[(int)Medals.BC_frag - 6] && GameObject.Find("bridgeBarrier") == null);
		Assert.InRange(GameObject.Find("bridge").transform.position.z, -135.5f, -134f);
		WalkTo(me, 108);
		Assert.True(Shows("[RADAR]"));
		WalkTo(me, 128);   // the end wants the beacon carried in
		Assert.True(bcm.enabled);
		WalkTo(me, 115); Press(PlayerConfiguration.KeyUSE);
		Assert.True(me.playerHasObjective);
		WalkTo(me, 128);
		Assert.True(!bcm.enabled && medals[13 - 6] && Shows("MEDALS EARNED"));   // medal 13, the completion
		Until(() => Shows("Completion Time:"));   // the campaign stats card
		Click("GO TO MENU");
		RunUntil(() => Application.loadedLevelName == "MainMenu" && Shows("TRAINING"));
		Assert.True(Shows("TRAINING"));
	}
}
