/*
 * Caches the transforms of the scene objects named Player and WeapHolder at start. Each frame it
 * measures the distance from Player to this object.
 */
using UnityEngine;

public class FragScript : MonoBehaviour {
	
	public GameObject magProjectile;
	
	public float weapFireRate = 0.05f;
	public float toolPickupDist = 1.5f;
	
	bool isOwned;
	Transform weapOwner;
	Transform weapHandPos;
	float currntfiretime;
	
	// Use this for initialization
	void Start () {
		weapOwner = GameObject.Find("Player").transform;
		weapHandPos = GameObject.Find("WeapHolder").transform;
	}
	
	// Update is called once per frame
	void Update () {
		float distToOwner = Vector3.Distance(weapOwner.position, transform.position);
	}
}
