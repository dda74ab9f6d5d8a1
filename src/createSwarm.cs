/*
 * Spawns Count copies of Prefab at random points inside Radius, one per coroutine step, as
 * children of this object. After that it polls every second and destroys itself once every spawned
 * object has been destroyed.
 */
using UnityEngine;
using System.Collections;

public class createSwarm : MonoBehaviour {
	public GameObject Prefab;
	public int Count;
	public float Radius;
	public float DelayRange;
	
	private GameObject[] Spawned;
	private Transform myTrans;
	
	void Start()
	{
		myTrans=transform;
		Spawned = new GameObject[Count];
		StartCoroutine(init());
	}
	
	IEnumerator init()
	{
		for (int i = 0; i < Count; i++)
		{
			GameObject tmpObj=Instantiate(Prefab, myTrans.position + Random.insideUnitSphere * Radius, Prefab.transform.rotation) as GameObject;
			tmpObj.transform.parent=myTrans;

			Spawned[i]=tmpObj;
			yield return new WaitForSeconds(Random.Range(0, 0));
		}
		
		// Polling begins only after spawning finishes. With Count 0, the first check finds nothing
		// alive and removes the swarm at once.
		InvokeRepeating("checkForDone", 0, 1.0f);
	}
	

	void checkForDone(){
		bool stillAlive=false;
		
		for(int i = 0; i < Count; i++)
		{
			// Destroyed Unity objects compare equal to null, so this detects members that have
			// been removed.
			if(Spawned[i]!=null){
				stillAlive=true;
			}
		}
		
		if(!stillAlive){
			Destroy(gameObject);
		}
		
	}
}
