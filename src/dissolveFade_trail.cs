/*
 * Dissolves a trail by raising its material _Cutoff by dissolveSpeed per second.
 */
using UnityEngine;

public class dissolveFade_trail : MonoBehaviour {
	public float dissolveValue=0.01f;
	public float dissolveSpeed=2.0f;	
	public float scaleSpd=1.0f;
	private TrailRenderer myTrailRenderer;
	void Start () {
		myTrailRenderer = GetComponent<TrailRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		// The check runs before the increment, so destruction comes on the frame after the value
		// passes 0.95. With the defaults that is about 0.47 seconds.
		if(dissolveValue>0.95f){
			Destroy(gameObject);
		}
		
		dissolveValue += dissolveSpeed*Time.deltaTime;
		myTrailRenderer.material.SetFloat("_Cutoff", dissolveValue);
		
	}
}
