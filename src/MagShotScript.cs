/*
 * Moves a projectile along its local forward axis at shotSpeed (120) units per second. It destroys
 * itself on any collision, or in the first physics step after its accumulated lifetime reaches
 * shotLifeTime.
 */
using UnityEngine;

public class MagShotScript : MonoBehaviour {
	
	private Vector3 projectileDirection = new Vector3(0, 0, 0);
	float shotSpeed = 120f;
	float currntlifetime;
	public float shotLifeTime = 2f;
	
	
	// Use this for initialization
	void Start () {
	    projectileDirection = new Vector3(0, 0, shotSpeed);
	}
	
	void FixedUpdate () {
	    transform.Translate(projectileDirection * Time.deltaTime);
        if (currntlifetime >= shotLifeTime)
        {
            Destroy(gameObject);
        }
        currntlifetime += Time.deltaTime;
	}
	
	void OnCollisionEnter(Collision col) {
        Destroy(gameObject);
    }
    void Update() {
    }
}
