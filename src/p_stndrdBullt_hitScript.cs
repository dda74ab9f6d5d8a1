/*
 * Spawns the metal hit effect at its own pose, removes that effect after half a second, and
 * destroys itself at once.
 */
using UnityEngine;

public class p_stndrdBullt_hitScript : MonoBehaviour {
	
	public GameObject p_blltHit_metal_hard;
	
    void Start () {
		GameObject Decal = Instantiate(p_blltHit_metal_hard, transform.position, transform.rotation) as GameObject;
		Destroy (Decal,0.5f);
		Destroy (gameObject);
	}
	
	void Update () {
	
	}
}
