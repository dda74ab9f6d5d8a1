// The scene "bootcamp" (the training camp, TRAINING on the main menu): BootCampManager on "_GameManager" and the course its
// scripts look up, stage by stage along +x: spawn and shooting range, the tier-1 door, the control pad and the timed
// tier-2 door (sprint test), the trip turrets (ability test), the jump over a trench, the frag that opens the bridge, the
// radar beacon and the end trigger; what Unity's editor would have saved, with blank placeholder art.
using System;
using UnityEngine;

public static partial class Scenes
{
	const float BcZ = -134.7f;   // the course's line: the bridge slides onto it (BridgeOnNade)

	static void Bootcamp() {
		new GameObject("Main Camera", typeof(Camera), typeof(AudioListener)).tag = "MainCamera";
		MapSetup();
		// The floor, broken by the jump's trench (74..78) and the chasm the bridge spans (97..103).
		foreach (var (a, b) in new[] { (-6f, 74f), (78f, 97f), (103f, 132f) }) BcBox("c_ground", new Vector3((a + b) / 2, -0.5f, BcZ), new Vector3(b - a, 1, 20), false);
		var bcm = new GameObject("_GameManager").AddComponent<BootCampManager>();
		bcm.tier1WeapPos = new Vector3(-4, 1, BcZ);   // behind the firing line, as the rifle swapped for it drops there
		// The weapon pickup the match uses (pickupsManager's); the range hands out the combat rifle with it.
		var pm = GlobalSetupPrefab.GetComponent<pickupsManager>();
		bcm.pickupPrefab = pm.pickupPrefab ??= Host.MakePrefab("weaponPickup", go => { go.AddComponent<NetworkView>(); go.AddComponent<BoxCollider>().isTrigger = true; go.AddComponent<WeaponPickupScript>(); });
		for (int i = 0; i < bcm.BCAnnouncerAudioClips.Length; i++) bcm.BCAnnouncerAudioClips[i] = AudioClip.Create("BC_announce" + i, 1.5f);
		for (int i = 0; i < bcm.BC_Medal_IconImages.Length; i++) bcm.BC_Medal_IconImages[i] = new Texture2D(64, 64);
		BcAt(new GameObject("SpawnSpot"), new Vector3(0, 1, BcZ));
		// Tier 1, the range: range 1 near, 2 below, 3 distant (moving once all are raised by range 0).
		for (int r = 1; r <= 3; r++)
			for (int i = 0; i < 3; i++) {
				// Raised (turned 90 on x) a dummy stands 2 high; the crosshair's box, lower, holds the aim on its body.
				var d = BcBox("target_dummy" + r + i, new Vector3(8 + 4 * r, 1, BcZ - 3 + 3 * i), new Vector3(0.3f, 1, 2), false);
				d.tag = "GameEquipment";
				var bc = d.AddComponent<BC_DummyScript>(); bc.myRange = r;
				bc.CrosshairCollider = BcBox("crosshairCollider", d.transform.position, new Vector3(0.6f, 1.4f, 1.4f), true, d);
				bc.CrosshairCollider.layer = 16; bc.CrosshairCollider.tag = "crosshairHitbox";
			}
		BcBox("c_rangeWall", new Vector3(-6.25f, 2, BcZ), new Vector3(0.5f, 4, 20), false);   // behind the range's line
		MapWeapons((5, new Vector3(-3, 0.5f, BcZ - 5)), (2, new Vector3(-3, 0.5f, BcZ + 5)));   // ammo for the range's shotgun and rifle
		var door1 = BcDoor("_tier1_door", 25); door1.tier1Door = true;
		BcMsg(BcZone<BC_UpdateSpawnPosition>("spawnUpdate_tier2", 29, true), "Activate the control pad [" + PlayerConfiguration.KeyUSE + "]", 27);
		// Tier 2: the control pad opens the door for 3 s; closing it behind you is the sprint test.
		var door2 = BcDoor("tier2_door", 40); door2.tier2Door = true;
		var pad = BcBox("controlPad", new Vector3(37, 1, BcZ), new Vector3(2, 2, 8), true, door2.gameObject);
		pad.AddComponent<door_manualOpen>();
		BcChild(pad, "light").AddComponent<Light>();
		BcBox("doorCloseTrigger", new Vector3(44, 1, BcZ), new Vector3(2, 2, 8), true, door2.gameObject).AddComponent<doorCloseTrigger>();
		// Tier 3: the turrets (use your ability), the jump, the melee door, the frag and the bridge, the beacon.
		BcZone<AbilityMsgOnTrigger>("abilityZone", 50, true);
		for (int i = 0; i < 2; i++) {
			var t = BcBox("TripTurret", new Vector3(56 + 5 * i, 1, BcZ + 5), new Vector3(2, 2, 10), true);
			t.transform.rotation = Quaternion.Euler(0, 180, 0);
			t.GetComponent<BoxCollider>().center = new Vector3(0, 0, 5);
			t.AddComponent<TripTurret>().RocketOBJ = TripRocketPrefab;
			BcChild(t, "Laser").AddComponent<MeshRenderer>();
			BcChild(t, "Launcher").transform.localPosition = new Vector3(0, 0, 0.5f);
		}
		BcBox("c_turretWall", new Vector3(58.5f, 1.5f, BcZ - 6), new Vector3(12, 3, 0.5f), false);
		BcMsg(BcBox("modTestZone", new Vector3(66, 1, BcZ), new Vector3(2, 4, 10), true), "modTest", -1);
		BcZone<JumpMsgOnTrigger>("jumpZone", 70, false);
		// The trench: falling in fails the jump test; its portal puts you back before it.
		BcMsg(BcBox("jumpFailZone", new Vector3(76, -1.5f, BcZ), new Vector3(4, 1, 20), true), "jumpFail", -1);
		BcBox("trenchFloor", new Vector3(76, -2.5f, BcZ), new Vector3(4, 1, 20), false);
		var portal = BcAt(new GameObject("Portal"), new Vector3(76, -1.5f, BcZ));
		portal.AddComponent<Portal>();
		BcAt(BcChild(portal, "OUT"), new Vector3(68, 0, BcZ));
		BcBox("portalTrigger", new Vector3(76, -1.8f, BcZ), new Vector3(4, 0.5f, 20), true, portal).AddComponent<ChildOnTrigger>();
		BcZone<MeleeMsgOnTrigger>("meleeZone", 82, true);
		BcZone<BC_UpdateSpawnPosition>("spawnUpdate_frag", 84, true);
		// The frag target sits in a building beside the path, open towards it; the bridge spans the chasm at 98..102 once a
		// blast reaches the target (on a layer of its own, so the blast's obstacle check doesn't stop at its own faces).
		var bridge = BcBox("bridge", new Vector3(100, -0.5f, BcZ + 12), new Vector3(6.2f, 1, 6), false);
		var target = BcBox("fragTarget", new Vector3(92, 1, BcZ + 8), new Vector3(4, 2, 2), false, bridge);
		target.layer = 13;
		foreach (var (c, size) in new[] { (new Vector3(92, 2, BcZ + 10), new Vector3(8.5f, 4, 0.5f)), (new Vector3(88, 2, BcZ + 7.5f), new Vector3(0.5f, 4, 5)), (new Vector3(96, 2, BcZ + 7.5f), new Vector3(0.5f, 4, 5)) })
			BcBox("c_buildingWall", c, size, false);
		target.AddComponent<Rigidbody>().isKinematic = true;
		target.AddComponent<BridgeOnNade>();
		BcBox("MsgZone", new Vector3(90, 1, BcZ), new Vector3(4, 4, 8), true, target).AddComponent<ItemMsgOnTrigger>();
		BcBox("bridgeBarrier", new Vector3(96, 1.5f, BcZ), new Vector3(0.5f, 3, 10), false);
		BcZone<RadarMsgOnTrigger>("radarZone", 108, false);
		BcZone<BC_EndTrigger>("endTrigger", 128, false);
		Objective(-1, new Vector3(115, 1, BcZ));   // the beacon (Beacon mode) the end trigger wants carried in
	}

	// A trigger zone across the course at x with the script T; `spawn` gives it the child SpawnPosition that moves SpawnSpot.
	static GameObject BcZone<T>(string name, float x, bool spawn) where T : Component {
		var z = BcBox(name, new Vector3(x, 1, BcZ), new Vector3(2, 4, 10), true);
		z.AddComponent<T>();
		if (spawn) BcAt(BcChild(z, "SpawnPosition"), new Vector3(x + 1, 1, BcZ));
		return z;
	}
	static GameObject BcMsg(GameObject zone, string msg, int announcement) {
		var m = zone.AddComponent<MsgOnTrigger>(); m.msg = msg; m.announcement = announcement; return zone;
	}
	// A door across the course at x: two leaves i_door1/i_door2 that slide apart along z.
	static DoorScript BcDoor(string name, float x) {
		var door = BcAt(new GameObject(name, typeof(AudioSource)), new Vector3(x, 0, BcZ));
		for (int i = 1; i <= 2; i++) BcBox("i_door" + i, new Vector3(x, 1.5f, BcZ + (i == 1 ? -0.6f : 0.6f)), new Vector3(0.3f, 3, 1.2f), false, door);
		var ds = door.AddComponent<DoorScript>();
		ds.sfxOpen = AudioClip.Create("door_open", 0.5f); ds.sfxClose = AudioClip.Create("door_close", 0.5f);
		return ds;
	}
	static GameObject BcBox(string name, Vector3 pos, Vector3 size, bool trigger, GameObject parent = null) {
		var go = Block(name, pos, size);   // a map's box, with the mesh bullet holes go on
		if (parent != null) go.transform.parent = parent.transform;
		go.GetComponent<BoxCollider>().isTrigger = trigger;
		return go;
	}
	static GameObject BcChild(GameObject parent, string name) { var go = new GameObject(name); go.transform.parent = parent.transform; go.transform.localPosition = Vector3.zero; return go; }
	static GameObject BcAt(GameObject go, Vector3 pos) { go.transform.position = pos; return go; }

	// The turret's rocket: pushed forward each physics step, it explodes on the first thing it hits.
	static GameObject tripRocket;
	static GameObject TripRocketPrefab => tripRocket ??= Host.MakePrefab("TripRocket", go => {
		var rb = go.AddComponent<Rigidbody>(); rb.useGravity = false;
		go.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.6f);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<TripRocketScript>().explosionVFXObj = Host.MakePrefab("TripRocket_explosion", e => e.AddComponent<ParticleSystem>());
	});
}
