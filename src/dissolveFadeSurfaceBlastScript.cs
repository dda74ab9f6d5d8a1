/*
 * Expands the object, raises its _Cutoff and fades its colour alpha. Only the cutoff passing 1
 * decides when the object is destroyed.
 */
using UnityEngine;

public class dissolveFadeSurfaceBlastScript : MonoBehaviour {
	public GameObject supportEffect;
	
	public float dissolveValue=0.01f;
	public float dissolveSpeed=2.0f;	
	public float alphaFadeSpeed=1.0f;
	public float scaleSpd=15;
	private Color myColor;
	private Vector3 tmpScale;
	// Use this for initialization
	void Start () {
		myColor= renderer.material.color;
	}
	
	// Update is called once per frame
	void Update () {
		transform.localScale += new Vector3(1,1,1)*Time.deltaTime*scaleSpd;
		dissolveValue += dissolveSpeed*Time.deltaTime;
	
		renderer.material.SetFloat("_Cutoff", dissolveValue);
		renderer.material.color=myColor;
		if(myColor.a>0){
			// Alpha stops decreasing once it is at or below zero, but the object stays alive until
			// the dissolve finishes.
			myColor.a -= alphaFadeSpeed*Time.deltaTime;
		}
		renderer.material.color=myColor;
		
		if(dissolveValue>1.0f){
			Destroy(gameObject);
		}
		
	}
}
