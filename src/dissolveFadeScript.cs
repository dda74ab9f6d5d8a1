/*
 * Expands the object by scaleSpd per second while raising its _Cutoff by dissolveSpeed per second.
 * It is destroyed once the cutoff passes 1. With the defaults 0.01 and 2, that takes about 0.5
 * seconds.
 */
using UnityEngine;

public class dissolveFadeScript : MonoBehaviour {
	public GameObject supportEffect;
	public float dissolveValue=0.01f;
	public float dissolveSpeed=2.0f;	
	public float scaleSpd=15;
	private Vector3 tmpScale;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.localScale += new Vector3(1,1,1)*Time.deltaTime*scaleSpd;
		dissolveValue += dissolveSpeed*Time.deltaTime;
	
		renderer.material.SetFloat("_Cutoff", dissolveValue);
		if(dissolveValue>1.0f){
			Destroy(gameObject);
		}
		
	}
}
