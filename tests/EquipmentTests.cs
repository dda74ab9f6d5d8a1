using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// Equipment, suit abilities, pickups, support objects and healing in a hosted match.
public class EquipmentTests
{
	static _globalGameSetup g;
	static _NetworkServerEvents_Script server;

	static PlayerScript_main Launch() { var me = World.Hosted(); g = World.Game; server = g.SERVERManagement_Script; return me; }

	static PlayerScript_main Other(Vector3 pos) => World.Joined(pos);

	// Picks the item (as the loadout menu does) and throws it with the equipment key; returns it once the toss let it go,
	// stopped there, so it drops close by (the prefabs' bodies keep Unity's default mass of 1: thrown ones fly 30-80 m).
	static T Toss<T>(PlayerScript_main me, int item) where T : equipmentObject {
		me.SCRIPTplayerData.equipmentType = item; me.equipment_Initialize();
		HostInput.PressKey(KeyCode.Mouse2); World.Run(0.3f);
		Assert.Empty(GameObject.FindObjectsOfType(typeof(T)));   // still in the toss animation
		World.Run(0.3f);
		var t = (T)GameObject.FindObjectsOfType(typeof(T)).Single();
		t.rigidbody.velocity = Vector3.zero;
		return t;
	}
	static void Put(PlayerScript_main p, Vector3 at) { p.transform.position = at; p.rigidbody.velocity = Vector3.zero; }
	static void Hurt(PlayerScript_main p, float damage) => server.SERVER_dealInstantDamage_player(p.networkView.viewID, p.networkView.viewID, 0, damage);

	[Fact]
	public void ThrownExplosivesHurtAndPushByDistanceBurnAndEmpTheOtherPlayer() {
		var me = Launch();
		try {
			var bob = Other(Vector3.zero);
			Put(me, new Vector3(-20, 1, 20)); Put(bob, new Vector3(20, 1, -20)); World.Run(0.5f);
			var frag = Toss<FragShotScript>(me, 0);
			Assert.Equal(12, me.char_EQUIPMENTTime);   // the frag's recharge
			World.Run(1);
			Put(bob, frag.transform.position + new Vector3(3, 0.8f, 0));
			float dBob = Vector3.Distance(bob.transform.position, frag.transform.position), dMe = Vector3.Distance(me.transform.position, frag.transform.position);
			bool blast = false;   // it goes off 2.5 s after the toss: (10 - distance) x 9, and blasts the floor below it
			for (float t = 0; t < 1.5f; t += 0.02f) { World.Run(0.02f); blast |= Host.AllGameObjects().Any(o => o.name.StartsWith("surfaceBlast")); }
			Assert.True(frag == null && blast);
			Assert.Equal(100 - (10 - dBob) * 9, bob.playerHealth, 0);
			Assert.Equal(100 - Mathf.Max(0, 10 - dMe) * 9, me.playerHealth, 0);   // no damage past 10 m
			Assert.True(bob.rigidbody.velocity.x > 0);   // pushed away
			// beside where it lands, out of its path (it goes off on the first thing it hits)
			Put(bob, me.transform.position + me.transform.forward * 8 + me.transform.right * 3); World.Run(0.1f);
			Toss<EmpScript>(me, 3); World.Run(1);   // it goes off where it lands
			Assert.True(bob.myEMPTime > 9 && me.myEMPTime > 9);
			Put(bob, new Vector3(20, 1, -20));
			var thermal = Toss<ThermalScript>(me, 1); World.Run(1);
			Put(bob, thermal.transform.position + new Vector3(2, 0.8f, 0)); float h = bob.playerHealth;
			for (int i = 0; i < 75 && bob.fireBurnTime <= 0; i++) World.Run(0.02f);   // the flames start 0.8 s after it lands
			Assert.True(bob.fireBurnTime > 0 && bob.playerHealth < h);
		} finally { Network.Disconnect(); }
	}

	[Fact]
	public void RegenBladeTrackerShieldJumpPadAndTripMineDoTheirWork() {
		var me = Launch();
		try {
			var bob = Other(Vector3.zero);
			Put(me, new Vector3(-20, 1, 20)); Put(bob, new Vector3(20, 1, -20)); World.Run(0.5f);
			Hurt(me, 50); World.Run(0.1f);
			Toss<RegenScript>(me, 4); World.Run(5);
			Assert.InRange(me.playerHealth, 70, 80);   // 1.1 each 0.2 s once it lies
			var blade = Toss<SmokeScript>(me, 5);
			var disk = blade.Obj_Disk.rotation; World.Run(0.5f);
			Assert.True(Quaternion.Angle(disk, blade.Obj_Disk.rotation) > 30);   // the sabot disk spins
			World.Run(6);
			Assert.True(blade == null);
			var tracker = Toss<SonarScript>(me, 6);
			Put(bob, tracker.transform.position + new Vector3(30, 0.8f, 0)); World.Run(2);
			Assert.True(bob.gameRadarBlip.renderer.enabled);   // shown on the radar
			Put(me, new Vector3(-20, 1, 0)); World.Run(0.2f);
			var shield = Toss<ShieldScript>(me, 7); World.Run(1);
			Assert.InRange(Vector3.Distance(me.transform.position, shield.transform.position), 1, 4);   // deployed in front, it stands
			Assert.True(shield.collider.enabled && !shield.collider.isTrigger);
			Put(me, new Vector3(0, 1, 20)); World.Run(0.2f);
			var pad = Toss<LiftScript>(me, 8); World.Run(1);
			Put(bob, pad.transform.position + Vector3.up); World.Run(0.3f);
			Assert.True(bob.rigidbody.velocity.y > 10);   // thrown up by the pad
			Put(me, new Vector3(20, 1, 20)); World.Run(0.2f);
			var mine = Toss<MineScript>(me, 9); World.Run(1);
			Put(bob, new Vector3(20, 1, -20)); World.Run(2);
			Assert.True(mine != null && bob.playerHealth == 100);
			Put(bob, mine.transform.position + Vector3.up); World.Run(1.5f);   // he steps on it
			Assert.True(mine == null && bob.playerHealth < 50);
		} finally { Network.Disconnect(); }
	}
}
