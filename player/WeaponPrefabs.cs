// The weapon system (weaponCore) held in the player's right palm, and the models, projectiles and effects it spawns;
// what Unity's editor would have saved, with blank placeholder art.
using System;
using UnityEngine;

public static partial class Scenes
{
	static GameObject weaponSystem;
	internal static GameObject WeaponSystemPrefab => weaponSystem ??= Host.MakePrefab("weaponSystem", go => {
		go.AddComponent<AudioSource>(); go.AddComponent<MeshRenderer>(); go.AddComponent<LineRenderer>();   // weaponCore.Start destroys the first renderer, keeping the laser
		var wc = go.AddComponent<weaponCore>();
		wc.laserLayerMask = Level | Players;
		wc.CameraHelper = Host.MakePrefab("CameraHelper", c => {
			var cd = c.AddComponent<cam_CameraDynamics>();
			cd.guiLayerPREF = Host.MakePrefab("guiLayer", g => g.AddComponent<Camera>());
			cd.screenNoisePREFAB = Host.MakePrefab("screenNoise", n => n.AddComponent<MeshRenderer>());
		});
		wc.MagnumModel = Gun("mdl_Magnum", true); wc.SmgModel = Gun("mdl_Smg", true); wc.ArifleModel = Gun("mdl_Arifle", true);
		wc.SniperModel = Gun("mdl_Sniper", true); wc.BoltModel = Gun("mdl_Bolt", false); wc.ShotgunModel = Gun("mdl_Shotgun", true);
		wc.CRModel = Gun("mdl_CR", true); wc.LightningModel = Gun("mdl_Lightning", false); wc.NadeModel = Gun("mdl_Nade", false);
		wc.RpgModel = Gun("mdl_Rpg", false);
		wc.SwordModel = Gun("mdl_Sword", false, s => s.AddComponent<MeleeWeaponTrail>());
		wc.ChemGunModel = Gun("mdl_ChemGun", false, m => FlameStream(Child(m, "stream", typeof(AudioSource))));
		wc.MagnumEmptyShell = wc.SmgEmptyShell = wc.ArifleEmptyShell = wc.SniperEmptyShell = wc.ShotgunEmptyShell = wc.CREmptyShell = Fx("spentShell");
		wc.standardBulletPREF = Tracer("tracer_standard"); wc.sniperBulletPREF = Tracer("tracer_sniper"); wc.rifleBulletPREF = Tracer("tracer_rifle");
		wc.PlasmaSG_Projectiles = Tracer("tracer_plasma"); wc.LightningProjectiles = Tracer("tracer_lightning");
		wc.BoltProjectile = Shot<BolterShotScript>("BoltShot", true, s => s.bulletCollisionsScript = Hits(s.gameObject));
		wc.SwordProjectile = Shot<SwordShotScript>("SwordShot", false, s => s.bulletCollisionsScript = Hits(s.gameObject));
		wc.MeleeProjectile = Shot<MeleeShotScript>("MeleeShot", false, s => s.bulletCollisionsScript = Hits(s.gameObject));
		wc.RpgProjectile = Shot<RocketShotScript>("RocketShot", true, s => {
			s.rigidbody.drag = 15;   // the thrust (1050 each fixed step) levels off near 50 m/s
			s.rocketTrail = Fx("particles"); s.explosionVFXObj = Fx("explosion"); s.tmpBlip = Host.MakePrefab("rocketBlip", b => b.AddComponent<MeshRenderer>());
			s.gameObject.AddComponent<exp_ExplosionForce>().expObstacles = Level;
		});
		wc.NadeProjectile = Shot<GL_nadeScript>("GLNade", true, s => {
			s.rigidbody.useGravity = true; s.explosionVFXObj = Fx("explosion");
			(s.forcesAndDamageScript = s.gameObject.AddComponent<exp_ExplosionForce>()).expObstacles = Level;
			s.gameObject.AddComponent<proj_globalHit_request>();
		});
		Blank(wc);
	});

	// A weapon model: the collider weaponCore removes, "visualObject" (whose material the camo fades), the muzzle emitter
	// and, for guns that eject shells, "shelleject".
	// A chem gun's stream (the player's and the bots'): the flames reach about 10 m and hit the level and players
	// (WaterStreamScript burns those OnParticleCollision).
	static void FlameStream(GameObject go) {
		var e = go.AddComponent<ParticleEmitter>(); e.localVelocity = new Vector3(0, 0, 10); e.maxEnergy = 1;
		go.AddComponent<WaterStreamScript>();
		var wpc = go.AddComponent<WorldParticleCollider>(); wpc.collidesWith = Level | Players; wpc.sendCollisionMessage = true;
	}

	static GameObject Gun(string name, bool shells, Action<GameObject> more = null) => Host.MakePrefab(name, go => {
		go.AddComponent<BoxCollider>();
		Child(go, "visualObject", typeof(MeshRenderer));
		var muzzle = Child(go, "muz_fireEffect", typeof(ParticleSystem)).AddComponent<CompoundParticleEmitter>();
		muzzle.ParticleSystemsList = new[] { muzzle.GetComponent<ParticleSystem>() }; muzzle.ParticleEmissionRate = new[] { 3 };
		if (shells) Child(go, "shelleject");
		more?.Invoke(go);
	});

	// A tracer: moves itself and sphere-casts for hits against the level, players, vehicles and thrown equipment.
	static GameObject Tracer(string name) => Host.MakePrefab(name, go => {
		var t = go.AddComponent<stndrd_tracerRayshotScript>();
		t.myTrans = go.transform; t.myRenderer = go.AddComponent<MeshRenderer>();
		t.myTrail = Child(go, "trail", typeof(LineRenderer)).GetComponent<LineRenderer>();
		t.bulletCollisionsScript = Hits(go); t.mLayerMask = Level | Players | 1 << 12 | 1 << Thrown;
		// proj_globalPro's bullet holes: a body whose box trails the head 0.02 of its length scale (3 m at full length), so
		// where a shot stops past a wall (it moves up to a frame's flight, 3 m at 150 m/s) it still touches the wall.
		go.AddComponent<BoxCollider>().size = new Vector3(0.05f, 0.05f, 0.02f); go.GetComponent<BoxCollider>().center = new Vector3(0, 0, -0.01f);
		TracerHits(go);
	});

	// A physical shot on the bullets' layer: a rigidbody (without gravity) with a collider and, for networked ones, a NetworkView.
	static GameObject Shot<T>(string name, bool networked, Action<T> more) where T : MonoBehaviour => Host.MakePrefab(name, go => {
		go.layer = 10;
		go.AddComponent<MeshRenderer>(); go.AddComponent<SphereCollider>().radius = 0.2f; go.AddComponent<Rigidbody>().useGravity = false;
		if (networked) go.AddComponent<NetworkView>();
		more(go.AddComponent<T>());
	});

	static proj_bulletCollisionEffects Hits(GameObject go) { var h = go.AddComponent<proj_bulletCollisionEffects>(); HitEffects(h); return h; }
}
