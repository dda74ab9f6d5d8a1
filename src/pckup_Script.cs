/*
 * A networked pickup that the server removes for all peers once MAXlifeTime seconds (20 by
 * default) have passed since Start; crrntLifeTime holds that deadline.
 */
using UnityEngine;

public class pckup_Script : MonoBehaviour {

	public float MAXlifeTime = 20f;
	public int iType;
	public int iVariant;
	
	public float crrntLifeTime;
	
	void Start () {
		crrntLifeTime = MAXlifeTime + Time.time;
	}
	
	void Update () {
		if(Network.isServer && Time.time > crrntLifeTime){
			Network.Destroy(networkView.viewID);
		}
	}
}
