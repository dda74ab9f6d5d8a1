/*
 * Throws a spent shell to its right, plays its impact sound once with random pitch, and destroys
 * the shell after destroyTime.
 */
using UnityEngine;

public class spentshell_script : MonoBehaviour {
	
	public float shellForce = 10;
	public float destroyTime = 5;
	public bool shellSfxPlayed;
	
	private Vector3 ejectDir;
	
	void Awake(){
	}
	
	void OnCollisionEnter(Collision collision) {
		if(shellSfxPlayed){ return; }
		audio.Play();
		// The pitch is set after Play, so it varies between 0.9 and 1.1.
		audio.pitch = Random.Range( 0.9f,1.1f);
		shellSfxPlayed = true;
	}
	
	// Use this for initialization
	void Start () {
		ejectDir = transform.right;
		rigidbody.AddForce (ejectDir * shellForce);
		
		Destroy (gameObject, destroyTime);
	}
}
