using UnityEngine;

/// <summary>
/// Picks an impact effect and sound from the prefix of the hit object's name.
/// </summary>
public class proj_bulletCollisionEffects : MonoBehaviour {
	public GameObject projectileHitEffect;
	public GameObject bloodHitEffect;
	public GameObject shieldHitEffect;
	public GameObject concreteHitEffect;
	public GameObject dirtHitEffect;
	
	public AudioClip bloodHitSound;
	public AudioClip shieldHitSound;
	public AudioClip concreteHitSound;
	public AudioClip dirtHitSound;
	public AudioClip snowHitSound;
	public AudioClip ironHitSound;
	
	private Transform myTrans;
	
	// intantiate a single-shot AudioSource with a given AudioClip at a given position
	// return a refrence to the AudioSource object created
	AudioSource PlayAudioClip (AudioClip clip, Vector3 position, float volume) {
		GameObject go = new GameObject("oneShot tracerAudio");
		go.transform.position = position;
		AudioSource source = go.AddComponent<AudioSource>();
		source.spread = 360;
		source.clip = clip;
		source.volume = volume;
		source.priority = 200;
		source.dopplerLevel = 2.0f;
		source.rolloffMode = AudioRolloffMode.Linear;
		source.minDistance = 0f;
		source.maxDistance = 50f;
		source.Play();
		Destroy(go,clip.length);
		return source;
	}

		// called to notify of valid hit on an object.  instantiates an impact particle
		// oriented along the contact normal and plays the matching impact sound
	public void OnBulletHit(string objectName, Vector3 contactPoint, Vector3 contactNormal) {
		// Turns +Z onto the contact normal; it is applied on top of each prefab's own rotation.
		Quaternion contactDirection = Quaternion.FromToRotation(Vector3.forward,contactNormal);
		GameObject bulletDecal = null;
		myTrans = transform;
		int MySpecialEffectType = -1;

		// Branches are tried in order and the first matching prefix wins; names matching none get
		// no effect and no sound.
		if (objectName.StartsWith ("b_")| objectName.StartsWith ("__pl") | objectName.StartsWith ("ai_b_") | objectName.StartsWith ("acamoi_")) {
			bulletDecal = Instantiate (bloodHitEffect, contactPoint, bloodHitEffect.transform.rotation) as GameObject;
			Transform myTransform = bulletDecal.transform; //my transform MUST equal GameObject(bulletDecal) transform - CO-OP PLAYERS FIX
			myTransform.rotation = contactDirection * myTransform.rotation;
			// Sounds play at this component's position, not at contactPoint.
			PlayAudioClip (bloodHitSound, myTrans.position, 1f);
			Destroy (bulletDecal, 0.5f);
		} else if (objectName.StartsWith ("_shld") | objectName.StartsWith ("ashldi_")) {
			// The shield effect is spawned with projectileHitEffect's rotation, not its own.
			bulletDecal = Instantiate (shieldHitEffect, contactPoint, projectileHitEffect.transform.rotation) as GameObject;
			Transform myTransform = bulletDecal.transform; //my transform MUST equal GameObject(bulletDecal) transform - CO-OP PLAYERS FIX
			myTransform.rotation = contactDirection * myTransform.rotation;
			PlayAudioClip (shieldHitSound, myTrans.position, 1f);
			Destroy (bulletDecal, 0.5f);
		} else if (objectName.StartsWith ("c_")) {
			bulletDecal = Instantiate (concreteHitEffect, contactPoint, concreteHitEffect.transform.rotation) as GameObject;
			Transform myTransform = bulletDecal.transform; //my transform MUST equal GameObject(bulletDecal) transform - CO-OP PLAYERS FIX
			myTransform.rotation = contactDirection * myTransform.rotation;
			// Random.Range with ints excludes the maximum: 0 or 1 here, 13 or 14 for dirt, 10 or
			// 11 for iron.
			MySpecialEffectType = Random.Range(0,2);
			PlayAudioClip (concreteHitSound, myTrans.position, 0.6f);
			Destroy (bulletDecal, 0.5f);
		} else if (objectName.StartsWith ("d_")) {
			bulletDecal = Instantiate (dirtHitEffect, contactPoint, dirtHitEffect.transform.rotation) as GameObject;
			Transform myTransform = bulletDecal.transform; //my transform MUST equal GameObject(bulletDecal) transform - CO-OP PLAYERS FIX
			myTransform.rotation = contactDirection * myTransform.rotation;
			MySpecialEffectType = Random.Range(13,15);
			PlayAudioClip (dirtHitSound, myTrans.position, 0.6f);
			Destroy (bulletDecal, 0.5f);
		} else if (objectName.StartsWith ("s_")) {
			bulletDecal = Instantiate (projectileHitEffect, contactPoint, projectileHitEffect.transform.rotation) as GameObject;
			Transform myTransform = bulletDecal.transform; //my transform MUST equal GameObject(bulletDecal) transform - CO-OP PLAYERS FIX
			myTransform.rotation = contactDirection * myTransform.rotation;
			PlayAudioClip (snowHitSound, myTrans.position, 0.6f);
			Destroy (bulletDecal, 0.5f);
		} else if (objectName.StartsWith ("i_")) {
			bulletDecal = Instantiate (projectileHitEffect, contactPoint, projectileHitEffect.transform.rotation) as GameObject;
			Transform myTransform = bulletDecal.transform; //my transform MUST equal GameObject(bulletDecal) transform - CO-OP PLAYERS FIX
			myTransform.rotation = contactDirection * myTransform.rotation;
			MySpecialEffectType = Random.Range(10, 12);
			PlayAudioClip (ironHitSound, myTrans.position, 0.6f);
			// The iron effect lives 0.6 s, the others 0.5 s.
			Destroy (bulletDecal, 0.6f);
		}
	}
}
