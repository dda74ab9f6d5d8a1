/*
 * Plays a character's sounds and briefly shows an item model in its left hand, driven by animation
 * events and gameplay calls. Every sound goes through the one AudioSource on the root object. init
 * must run first, because it caches the transform and audio source that the playback methods and
 * on-screen checks use. Footsteps choose a clip set from the prefix of belowGroundSurface.
 * Footstep, jump and fall sounds are throttled by timestamps, so repeats within 0.3 seconds are
 * dropped.
 */
using UnityEngine;

public class AnimEventScript : MonoBehaviour
{
	public int equipmentType;

	public Transform plLeft_hand;

	public _globalGameSetup GAMEManagement_Script;

	public pickupsManager PICKUPSManagementScript;

	/// <summary>
	/// The prefix "c_", "d_" or "i_" selects stepSnd_conc, stepSnd_dirt or stepSnd_iron; any other
	/// value makes footsteps silent.
	/// </summary>
	public string belowGroundSurface;

	/// <summary>
	/// Jump and fall sounds share this timestamp, so a fall sound within 0.3 seconds of a jump
	/// sound is skipped, and the reverse.
	/// </summary>
	private float jumpsndDelay;

	private float footstepDelay;

	public float pl_anm_ItemTossLength = 1f;

	public AudioClip jumpSound;

	public AudioClip fallSound;

	public AudioClip[] stepSnd_conc = new AudioClip[3];

	public AudioClip[] stepSnd_dirt = new AudioClip[2];

	public AudioClip[] stepSnd_iron = new AudioClip[2];

	public AudioClip[] attackSounds = new AudioClip[4];

	public AudioClip[] hurtSounds = new AudioClip[5];

	public AudioClip[] painSounds = new AudioClip[2];

	public AudioClip[] grenadeThrowVO = new AudioClip[2];

	public AudioClip[] characterIntroVO = new AudioClip[2];

	public AudioClip[] characterGotTarget = new AudioClip[2];

	public AudioClip[] characterKilledTarget = new AudioClip[2];

	public AudioClip[] teammateGotKilled = new AudioClip[2];

	public AudioClip[] ammoLow = new AudioClip[2];

	private Transform myTrans;

	private AudioSource myAudioSource;

	public AudioClip shotgunFeedSound;

	public AudioClip sniperFeedSound;

	public void init(int equipType, Transform leftHand, float item_anm_time)
	{
		myTrans = base.transform;
		// The source comes from the root of the hierarchy, so all sounds of this character share
		// it.
		myAudioSource = base.transform.root.audio;
		equipmentType = equipType;
		plLeft_hand = leftHand;
		pl_anm_ItemTossLength = item_anm_time;
	}

	private void animEvent_doStepSound(float volume)
	{
		// Example: a step at Time.time 5.0 sets the delay to 5.3; a step at 5.2 is skipped, and
		// one at 5.3 plays.
		if (!(Time.time < footstepDelay))
		{
			footstepDelay = Time.time + 0.3f;
			if (belowGroundSurface.StartsWith("c_"))
			{
				// Random.Range with ints excludes its maximum, so this picks indices 0 to 2 and
				// the array needs at least three clips.
				PlayAudioOneShot(stepSnd_conc[Random.Range(0, 3)], volume, 255);
			}
			else if (belowGroundSurface.StartsWith("d_"))
			{
				PlayAudioOneShot(stepSnd_dirt[Random.Range(0, 2)], volume, 255);
			}
			else if (belowGroundSurface.StartsWith("i_"))
			{
				PlayAudioOneShot(stepSnd_iron[Random.Range(0, stepSnd_iron.Length)], volume, 255);
			}
		}
	}

	public void animEvent_doJumpSound()
	{
		if (!(Time.time < jumpsndDelay))
		{
			jumpsndDelay = Time.time + 0.3f;
			PlayAudioOneShot(jumpSound, Random.Range(0.5f, 0.85f), 255);
		}
	}

	public void animEvent_doFallSound()
	{
		if (!(Time.time < jumpsndDelay))
		{
			jumpsndDelay = Time.time + 0.3f;
			PlayAudioOneShot(fallSound, Random.Range(0.8f, 1f), 255);
		}
	}

	public void playerEvent_doHurtSound()
	{
		// Picks indices 0 to 3 only.
		PlayAudio(hurtSounds[Random.Range(0, 4)], Random.Range(0.6f, 1f), 128);
	}

	public void playerEvent_doPainSound()
	{
		PlayAudio(painSounds[Random.Range(0, 2)], Random.Range(0.6f, 1f), 128);
	}

	public void animEvent_doAttackSound()
	{
		PlayAudio(attackSounds[Random.Range(0, attackSounds.Length)], Random.Range(0.3f, 0.65f), 128);
	}

	private void animEvent_doEquipmentSound()
	{
		// equipmentType, set in init, indexes the equipment entry whose initSfx is played.
		PlayAudioOneShot(PICKUPSManagementScript.equipmentArray[equipmentType].initSfx, Random.Range(0.7f, 1f), 100);
	}

	public void audioEvent_grenadeThrow()
	{
		PlayAudio(grenadeThrowVO[Random.Range(0, grenadeThrowVO.Length)], Random.Range(0.65f, 1f), 127);
	}

	public void audioEvent_introSpeech()
	{
		PlayAudio(characterIntroVO[Random.Range(0, characterIntroVO.Length)], 1f, 127);
	}

	public void audioEvent_getNewTarget()
	{
		PlayAudio(characterGotTarget[Random.Range(0, characterGotTarget.Length)], 1f, 127);
	}

	public void audioEvent_killedTarget()
	{
		PlayAudio(characterKilledTarget[Random.Range(0, characterKilledTarget.Length)], 1f, 127);
	}

	public void audioEvent_teammateDown()
	{
		PlayAudio(teammateGotKilled[Random.Range(0, teammateGotKilled.Length)], 1f, 127);
	}

	public void audioEvent_lowOnAmmo()
	{
		PlayAudio(ammoLow[Random.Range(0, ammoLow.Length)], 1f, 127);
	}

	private void animEvent_create_inhandEquipmentObj()
	{
		Vector3 vector = Camera.mainCamera.WorldToViewportPoint(myTrans.position);
		// Runs only when the character's position falls strictly inside the main camera's viewport
		// on both axes; off-screen characters get no model.
		if (vector.x > 0f & (vector.x < 1f) & (vector.y > 0f) & (vector.y < 1f))
		{
			GameObject gameObject = Object.Instantiate(PICKUPSManagementScript.equipmentVisualModels[equipmentType], plLeft_hand.position, plLeft_hand.rotation) as GameObject;
			gameObject.transform.parent = plLeft_hand;
			// The model lives for 42% of the toss length; with the default 1 second, that is 0.42
			// seconds.
			Object.Destroy(gameObject, pl_anm_ItemTossLength * 0.42f);
		}
	}

	private void animEvent_doShotgunFeedSound()
	{
		Vector3 vector = Camera.mainCamera.WorldToViewportPoint(myTrans.position);
		if (vector.x > 0f & (vector.x < 1f) & (vector.y > 0f) & (vector.y < 1f))
		{
			PlayAudioOneShot(shotgunFeedSound, 0.6f, 128);
		}
	}

	private void animEvent_doSniperFeedSound()
	{
		PlayAudioOneShot(sniperFeedSound, 0.6f, 128);
	}

	/// <summary>
	/// Replaces the source's clip and restarts it, so this cuts off any clip already playing
	/// through PlayAudio.
	/// </summary>
	public void PlayAudio(AudioClip clip, float volume, int priority)
	{
		myAudioSource.clip = clip;
		myAudioSource.volume = volume;
		myAudioSource.priority = priority;
		myAudioSource.Play();
	}

	/// <summary>
	/// PlayOneShot layers the clip over current playback and leaves the assigned clip unchanged.
	/// </summary>
	public void PlayAudioOneShot(AudioClip clip, float volume, int priority)
	{
		myAudioSource.volume = volume;
		myAudioSource.priority = priority;
		myAudioSource.PlayOneShot(clip, volume);
	}
}
