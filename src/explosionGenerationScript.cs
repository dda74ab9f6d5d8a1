/*
 * Plays a one-shot explosion: it lifts itself 3 units, plays a positional sound on a separate
 * object, adds a concrete or dirt surface effect when ground lies just below, and shakes the main
 * camera by an amount that falls off with distance. The object destroys itself when its particle
 * system's duration ends.
 */
using UnityEngine;
using System.Collections;



public class explosionGenerationScript : MonoBehaviour
{
	public LayerMask possibleCollisions;
	
	public GameObject concSurf_vfxGO;
	public GameObject dirtSurf_vfxGO;
	
	public GameObject explosionPrefab;
	
	
    public float camShakeAmnt = 0.7f;
	float camShake;
	
	float actualDistance;
    public float shakeDecreaseFactor = 1f;
	
	public float maxShakeDistance = 50;
	
	Transform myTrans;
	Transform camTrans;

	// Audio.
    public AudioClip sfxClip;
    public float volume;
	public int priority;
    public float distance;

    

    public void Start()
    {
        myTrans = transform;
        myTrans.position += new Vector3(0, 3f, 0);
        if (Camera.mainCamera.transform != null) { camTrans = Camera.mainCamera.transform; }
        actualDistance = Vector3.Distance(Camera.mainCamera.transform.position, myTrans.position);

        // With maxShakeDistance 50 and camShakeAmnt 0.7, a camera 20 units away gets (50 − 20) ×
        // 0.07 = 2.1; at 50 or more it stays 0 and no shake runs.
        if (actualDistance < maxShakeDistance) { camShake = (maxShakeDistance * camShakeAmnt * 0.1f) - (actualDistance * camShakeAmnt * 0.1f); }

        StartCoroutine(doExplosion());
    }


	IEnumerator doExplosion()
	{
        PlayAudio();

        Destroy(this.gameObject, gameObject.particleSystem.duration);
        


        RaycastHit Hit;
        Physics.Raycast(myTrans.position, -Vector3.up, out Hit, 5.1f, possibleCollisions);
        // Hit.distance stays 0 when the ray misses, so the lower bound rejects a miss; after the
        // 3-unit lift this accepts ground up to about 2.1 units below the original point.
        if (Hit.distance <= 5.1f && Hit.distance > 0.1f)
        {
            GameObject tmpHitObj = Hit.collider.gameObject;
            if (tmpHitObj != null)
            {
                // Surface type is read from the hit object's name prefix; other names get no
                // surface effect.
                if (tmpHitObj.name.StartsWith("c_"))
                {
                    Instantiate(concSurf_vfxGO, myTrans.position, concSurf_vfxGO.transform.rotation);
                }
                else if (tmpHitObj.name.StartsWith("d_"))
                {
                    Instantiate(dirtSurf_vfxGO, myTrans.position, concSurf_vfxGO.transform.rotation);
                }
            }
        }

		// The shake shrinks by shakeDecreaseFactor per second, so 2.1 lasts about 2.1 s at factor
		// 1; it ends sooner if the object's destroy comes first, since that stops the coroutine.
		while (camShake > 0 && camTrans != null)
		{
			camTrans.localPosition += Random.insideUnitSphere * camShake;
        camShake -= Time.deltaTime * shakeDecreaseFactor;
			yield return null;
		}

	}
    private AudioSource PlayAudio()
    {

        // A separate object carries the sound so it plays the whole clip, apart from the explosion
        // object's own destroy.
        GameObject go = new GameObject("explosion_Frag");
        go.transform.position = myTrans.position;
        AudioSource source = (AudioSource)go.AddComponent(typeof(AudioSource));

        // Set the properties of the AudioSource
 
		source.spread = 360f;
        source.clip = sfxClip;
        source.volume = volume;
        source.priority = priority;
        source.dopplerLevel = 2f;
        source.rolloffMode = AudioRolloffMode.Custom;
        source.minDistance = 0;
        source.maxDistance = distance;


        source.Play();

        Destroy(go, sfxClip.length);
        return source;
    }
}
