/*
 * Pellet that moves at 80 units per second along its local z each physics step and is destroyed on
 * its first collision or after shotLifeTime seconds, 1 by default.
 */
using UnityEngine;

public class ShotgunShotScript : MonoBehaviour
{

    private Vector3 projectileDirection = new Vector3(0, 0, 0);
    private float shotSpeed = 80f;

    public float shotLifeTime = 1f;
    private float currntlifetime;
	
	void Start () {
        projectileDirection = new Vector3(0, 0, shotSpeed);
	}
	
	void FixedUpdate () {
        transform.Translate(projectileDirection * Time.deltaTime);

        if (currntlifetime >= shotLifeTime) Destroy(gameObject);
        currntlifetime += Time.deltaTime;
	}

	void OnCollisionEnter (Collision collision) 
	{
		Destroy(gameObject);
	}

    void Update()
    {

    }
}
