/*
 * When emission stops, destroys the object after one particle lifetime, scheduling this only once.
 */
using UnityEngine;

public class ParticleDestroyAfterEmit : MonoBehaviour {
	
	void Update ()
	{
		if (!particleSystem.enableEmission)
		{
			Destroy(gameObject, particleSystem.startLifetime);
			enabled = false;
		}
	}

}
