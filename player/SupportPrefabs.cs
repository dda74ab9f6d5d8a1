// The co-op shop's air-dropped support pods (pickupsManager.ext_SupportObjects, in the shop's order Health, Ammo, Weapon,
// Sentry; "Respawn" drops nothing): a networked pod that waits, falls, lands and opens; with blank placeholder art.
using System;
using UnityEngine;

public static partial class Scenes
{
	static void SupportObjects(pickupsManager pm) {
		string[] names = { "Health station", "Ammo station", "Weapon drop" };
		for (int i = 0; i < 3; i++) pm.ext_SupportObjects[i] = Pod<supObj_SpawnObject>("supObj_" + i, names[i], s => {
			s.playerOnlyCol = Players;
			// The shell pieces (tagged VFX) the opening blows off, their colliders off until then.
			foreach (var n in new[] { "shell_L", "shell_R" }) { var p = Child(s.supportPodObject, n, typeof(MeshRenderer)); p.tag = "VFX"; p.AddComponent<BoxCollider>().enabled = false; }
			s.supportPodObject.animation.AddClip(AnimationClip.Create("supObj_open", 1), "supObj_open");
		});
		pm.ext_SupportObjects[3] = Pod<supObj_Turret>("supObj_Sentry", "Sentry", t => {
			var anim = t.supportPodObject.animation;
			anim.AddClip(AnimationClip.Create("turretDeploy", 1), "turretDeploy"); anim.AddClip(AnimationClip.Create("turretShot", 0.2f), "turretShot");
			t.audio.clip = AudioClip.Create("sfx_turretDeploy", 1); t.turretShotSfx = AudioClip.Create("sfx_turretShot", 0.3f);
			t.potentialTargets = -1; t.turret_tracerTargets = Level | Players;
			t.horizontalController = Bone(t.supportPodObject, "turret_yaw", 0, 1, 0).transform;
			t.verticalController = Bone(t.horizontalController.gameObject, "turret_pitch", 0, 0.3f, 0).transform;
			// The pitch pivot carries the model's -90 X offset plus 180 (supObj_Turret.LateUpdate); the muzzle turns it back along the barrel.
			var muzzle = Bone(t.verticalController.gameObject, "turret_muzzle", 0, 0, 0.8f); muzzle.transform.localRotation = Quaternion.Euler(-90, 0, 0);
			var e = muzzle.AddComponent<CompoundParticleEmitter>();
			e.ParticleSystemsList = new[] { muzzle.AddComponent<ParticleSystem>() }; e.ParticleEmissionRate = new[] { 5 };
			t.turret_muzzleTrans = muzzle.transform;
		});
	}

	// A pod: kinematic and without collisions until GLOBAL_Activated drops it; its model (supportPodObject) hidden till then.
	static GameObject Pod<T>(string name, string label, Action<T> more) where T : supportObject => Host.MakePrefab(name, go => {
		go.tag = "GameSupport";
		go.AddComponent<NetworkView>(); go.AddComponent<AudioSource>();
		go.AddComponent<Rigidbody>().isKinematic = true;
		var box = go.AddComponent<BoxCollider>(); box.size = new Vector3(1.5f, 2, 1.5f); box.enabled = false;
		var s = go.AddComponent<T>(); s.myTrans = go.transform; s.defaultName = label;
		s.placementMarker = Host.MakePrefab(name + "_marker", m => m.AddComponent<MeshRenderer>());
		s.supportPodObject = Child(go, "pod", typeof(MeshRenderer), typeof(Animation));
		s.empVFX = Child(go, "empVFX", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		more(s);
		s.supportPodObject.SetActive(false);
	});
}
