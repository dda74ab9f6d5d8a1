/*
 * Grows the object uniformly by scaleSpd per second and lowers its _TintColor alpha by
 * alphaFadeSpeed per second. It destroys the object once the alpha reaches zero.
 */
using UnityEngine;

public class SurfaceBlastBrightFade : MonoBehaviour {
	public float alphaFadeSpeed=1.0f;
	public float scaleSpd=15;
	private Color myColor;
	private Vector3 tmpScale;
	// Use this for initialization
	void Start () {
		myColor= renderer.material.GetColor("_TintColor");
	}
	
	// Update is called once per frame
	void Update () {
		transform.localScale += Vector3.one*Time.deltaTime*scaleSpd;
		// The colour is applied before it is decremented, so the material lags one frame behind
		// myColor.
		renderer.material.SetColor("_TintColor", myColor);
		
		if(myColor.a>0){
			myColor.a -= alphaFadeSpeed*Time.deltaTime;
		}else{
			Destroy(gameObject);
		}
		
	}
}
