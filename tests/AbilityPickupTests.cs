using System.Linq;
using UnityEngine;
using Xunit;

// The suit abilities, the pickups and the support objects in a hosted match.
public class AbilityPickupTests
{
	static _globalGameSetup g;
	static _NetworkServerEvents_Script server;

	static PlayerScript_main Launch(int mode = 0) { var me = World.Hosted(mode); g = World.Game; server = g.SERVERManagement_Script; return me; }

	static PlayerScript_main Other(Vector3 pos) => World.Joined(pos);
	static void Put(PlayerScript_main p, Vector3 at) { p.transform.position = at; p.rigidbody.velocity = Vector3.zero; }
	static void Hurt(PlayerScript_main p, float damage) => server.SERVER_dealInstantDamage_player(p.networkView.viewID, p.networkView.viewID, 0, damage);
	// Picks the module (as the loadout menu does) and presses the ability key.
	static void Ability(PlayerScript_main me, int type) {
		me.SCRIPTplayerData.abilityType = type; me.ability_Initialize();
		HostInput.PressKey(KeyCode.Z); World.Run(0.1f);
	}

	[Fact]
	public void CamoAegisFlashAndImpulseWorkAndRecharge() {
		var me = Launch();
		try {
			var bob = Other(Vector3.zero);
			Put(me, new Vector3(-20, 1, 20)); Put(bob, new Vector3(20, 1, -20)); World.Run(0.5f);
			Ability(me, 1);   // Aegis: 6 s of damage x 0.7
			Assert.True(me.charAbilityEnabled[1] && me.name.Contains("shld"));
			Hurt(me, 10); World.Run(0.1f);
			Assert.Equal(93, me.playerHealth, 1);
			World.Run(6.5f);
			Assert.False(me.charAbilityEnabled[1]); Assert.Equal(1, me.ShieldDamageREDUCTION);
			HostInput.PressKey(KeyCode.Z); World.Run(0.1f);   // still recharging: nothing
			Assert.False(me.charAbilityEnabled[1]);
			World.Run(11);
			Assert.Equal(-11, me.char_ABILITYTime);   // its 11 s recharge done
			Ability(me, 0);   // Camo: 9 s, blurred on the radar
			Assert.True(me.charAbilityEnabled[0] && me.name.Contains("camo"));
			World.Run(2);
			Assert.True(me.ability_PercentageValue == 1 && me.gameRadarBlip.renderer.enabled);
			World.Run(10);
			Assert.False(me.charAbilityEnabled[0]);
			World.Run(12);
			Ability(me, 2);   // Flash: a 0.4 s thrust
			World.Run(0.3f);
			Assert.True(me.playerAbilityBoosting && me.rigidbody.velocity.magnitude > 15);
			World.Run(7);
			Put(bob, me.transform.position + new Vector3(3, 0, 0)); World.Run(0.1f);
			Ability(me, 3);   // Impulse: the wave pushes him away
			World.Run(0.3f);
			Assert.True(bob.rigidbody.velocity.x > 1);
			Assert.True(me.char_ABILITYTime <= 0 && me.char_ABILITYTime > -7);
		} finally { Network.Disconnect(); }
	}

	[Fact]
	public void MapWeaponTakenWithUseKeyAndDeathDropsGiveAmmoHealthAndItems() {
		var me = Launch();
		try {
			var bob = Other(new Vector3(20, 1, -20));
			var sniper = (WeaponPickupScript)GameObject.FindObjectsOfType(typeof(WeaponPickupScript)).Single(w => ((WeaponPickupScript)w).typeOfWeapon == 3);
			Put(me, sniper.transform.position + new Vector3(0, 0.5f, 0)); World.Run(0.5f);
			Assert.Contains(HostInput.Drawn, d => d.Text == "Press [F] to take \n[Sniper Rifle]");
			HostInput.PressKey(KeyCode.F); World.Run(0.5f);
			Assert.True(me.currentWeapon == 3 && me.weaponSysScript.weapArray[3].Owned && !me.weaponSysScript.weapArray[2].Owned);
			Assert.True(sniper.weapon_WasTaken && GameObject.Find("pckup_Weapon_Assault Rifle") != null);   // his rifle left in its place
			Put(me, new Vector3(-4, 1, -24));
			World.Run(me.WEAPONSManagerScript.weapArray[3].respawnTime + 2);
			Assert.False(sniper.weapon_WasTaken);   // back on the map
			bob.livesTillDrop = 1;   // his 4th death: an item drops too
			Hurt(bob, 200); World.Run(0.5f);
			var health = GameObject.Find("pckup_Health(Clone)");
			var magnum = GameObject.Find("pckup_Weapon_Magnum pistol");
			me.weaponSysScript.weapArray[0].carriedAmmo = 0; Hurt(me, 30); World.Run(0.1f);
			var data = g.NETManagement_Script.GetPlayerData(me.networkView.viewID);
			Put(me, health.transform.position + Vector3.up); World.Run(0.5f);
			Assert.Equal(85, me.playerHealth, 1);   // +15
			Put(me, magnum.transform.position + Vector3.up); World.Run(0.5f);
			Assert.True(me.weaponSysScript.weapArray[0].carriedAmmo > 0);   // his magnum's ammo
			Assert.Single(data.itemsGainedEntries);
			Assert.True(health == null);
		} finally { Network.Disconnect(); }
	}

	// Co-op survival: the shop (the shop key, then a button of "PURCHASE EQUIPMENT") drops a support pod in front of the player.
	static void Buy(PlayerScript_main me, int item, Vector3 at) {
		Put(me, at); World.Run(0.1f);
		HostInput.PressKey(KeyCode.B); World.Run(0.1f);
		int from = HostInput.Drawn.ToList().FindLastIndex(d => d.Text == "PURCHASE EQUIPMENT");
		var b = HostInput.Drawn.Skip(from).Where(d => d.Kind == "Button").ElementAt(item);
		HostInput.Click(b.Rect.center.x, b.Rect.center.y); World.Run(0.1f);
	}

	[Fact]
	public void ShopDropsHealthAmmoWeaponPodsAndASentryThatShootsBots() {
		World.Fresh(); Host.LoadLevel(0); World.Run(1.5f);
		g = GameObject.Find("_GlobalGameSetup").GetComponent<_globalGameSetup>();
		var nm = g.NETManagement_Script;
		nm.playerName = "Guest7"; nm.playerTag = "lazy"; g.doLogin();
		nm.NET_ServerConnectionPort = World.FreePort();
		nm.NET_startExtraction(); World.Run(1);
		g.EXTScript.CAMmanager.StopIntroduction(); World.Run(1);
		server = g.SERVERManagement_Script;
		var me = server.myPlayerScript;
		try {
			var home = me.transform.position;
			me.SCRIPTplayerData.playerPoints = 1000;   // as if earned
			g.EXTScript.ext_intermission_time = 1000;   // the first wave waits until the turret is up
			Hurt(me, 50); World.Run(0.1f);
			Buy(me, 0, home);   // Health, 75
			Assert.Equal(925, me.SCRIPTplayerData.playerPoints);
			var pod = (supObj_SpawnObject)GameObject.FindObjectOfType(typeof(supObj_SpawnObject));
			Assert.True(pod.transform.position.y > home.y + 15);   // it waits high up, then falls
			Put(me, new Vector3(pod.transform.position.x + 2.5f, home.y, pod.transform.position.z));   // beside where it lands, not under it
			for (int i = 0; i < 40 && !pod.initialized; i++) World.Run(0.25f);   // landed
			World.Run(2.5f);   // opens after 1 s
			Assert.True(pod.initialized && me.playerHealth > 60);   // +10 a second beside it
			int guns = GameObject.FindObjectsOfType(typeof(WeaponPickupScript)).Length;
			Buy(me, 2, home + new Vector3(8, 0, 0)); World.Run(7);   // Weapon, 100
			Assert.Equal(guns + 2, GameObject.FindObjectsOfType(typeof(WeaponPickupScript)).Length);
			me.weaponSysScript.weapArray[me.currentWeapon].carriedAmmo = 0;
			Buy(me, 1, home + new Vector3(-8, 0, 0)); World.Run(7);   // Ammo, 50
			Assert.True(me.weaponSysScript.weapArray[me.currentWeapon].carriedAmmo > me.WEAPONSManagerScript.weapArray[me.currentWeapon].weapClipSize);   // a clip a second on top of what he carries
			Buy(me, 3, home + new Vector3(0, 0, 8));   // Sentry, 275
			g.EXTScript.ext_intermission_time = 1;
			Assert.Equal(500, me.SCRIPTplayerData.playerPoints);
			var turret = (supObj_Turret)GameObject.FindObjectOfType(typeof(supObj_Turret));
			for (int i = 0; i < 40 && turret.myHealth == 1000; i++) World.Run(0.5f);   // the first wave comes after the intermission
			var bot = (ai_ExtBoT)turret.currentTarget.GetComponent<ai_ExtBoT>();
			float hp = bot.playerHealth;
			Assert.True(turret.myHealth < 1000 && hp > 0);   // it turned on the nearest bot and fires (2 of its health a shot)
			for (int i = 0; i < 20 && bot != null && bot.playerHealth >= hp; i++) World.Run(0.5f);
			Assert.True(bot == null || bot.playerHealth < hp);   // its tracers hit
		} finally { Network.Disconnect(); }
	}
}
