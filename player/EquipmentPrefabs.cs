// The equipment a player throws or deploys (pickupsManager.equipmentPrefabs, by equipment id): a networked body with the
// equipment's script, its particles and sound, and the explosion or effect it spawns; with blank placeholder art.
// (A dying player detaches the children whose names start with "Sticky".)
using System;
using UnityEngine;

public static partial class Scenes
{
	static void Equipment(pickupsManager pm) {
		var p = pm.equipmentPrefabs;
		p[0] = Equip<FragShotScript>("eq_Frag", s => s.explosionVFXObj = Fx("explosion"));
		p[1] = Equip<ThermalScript>("eq_Thermal", s => { s.explosionEffect = Fx("lightFlash"); s.expObstacles = Level; });
		p[2] = Equip<StickyScript>("StickyAcid", s => s.explosionVFXObj = Fx("explosion"));
		p[3] = Equip<EmpScript>("eq_Emp", s => { s.explosionEffect = Fx("empBurst"); s.expObstacles = Level; });
		p[4] = Equip<RegenScript>("eq_Regen", s => s.expObstacles = Level);
		p[5] = Equip<SmokeScript>("eq_SabotBlade", s => s.Obj_Disk = Child(s.gameObject, "disk").transform);
		p[6] = Equip<SonarScript>("eq_MotionTracker", s => s.potentialLTargets = Players);
		p[7] = Equip<ShieldScript>("eq_DropShield", s => s.GetComponent<BoxCollider>().size = new Vector3(4, 3, 0.5f));
		p[8] = Equip<LiftScript>("eq_JumpPad", s => Trigger(s.gameObject, "liftSensor", 2, typeof(LiftSensorScript)));
		p[9] = Equip<MineScript>("eq_TripMine", s => { s.explosionEffect = Fx("explosion"); Child(s.gameObject, "tripMine", typeof(MeshRenderer)); Trigger(s.gameObject, "tripSensor", 0.6f, typeof(ChildOnTrigger)); });
		for (int i = 0; i < 10; i++) pm.equipmentSfx[i] = AudioClip.Create("sfx_" + p[i].name, 1);
	}

	// Thrown equipment lies on a layer of its own, off the level's: the casts for the level (the explosion's ray for the
	// surface below it, the obstacle checks) pass it by; tracers hit it.
	const int Thrown = 14;

	// A thrown piece of equipment; those that blow up carry the explosion's forces and damage.
	static GameObject Equip<T>(string name, Action<T> more) where T : equipmentObject => Host.MakePrefab(name, go => {
		go.tag = "GameEquipment"; go.layer = Thrown;
		go.AddComponent<NetworkView>(); go.AddComponent<MeshRenderer>(); go.AddComponent<Rigidbody>(); go.AddComponent<BoxCollider>().size = Vector3.one * 0.3f;
		go.AddComponent<ParticleSystem>().duration = 1; go.AddComponent<AudioSource>();
		var s = go.AddComponent<T>();
		if (s is FragShotScript || s is StickyScript || s is MineScript) go.AddComponent<exp_ExplosionForce>().expObstacles = Level;
		more(s);
	});
	static void Trigger(GameObject parent, string name, float size, Type script) {
		var t = Child(parent, name, typeof(BoxCollider), script);
		var b = t.GetComponent<BoxCollider>(); b.isTrigger = true; b.size = Vector3.one * size;
	}
}
