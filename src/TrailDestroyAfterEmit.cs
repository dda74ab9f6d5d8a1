/*
 * Once this object's renderer is disabled, raises the trail's _Cutoff by one per second and
 * destroys the object when the value passes 1.
 */
using UnityEngine;

public class TrailDestroyAfterEmit : MonoBehaviour {
	public float dissolveValue=0.01f;
	private float dissolveSpeed=1.0f;	
	TrailRenderer myTrail;
	void Start(){
		myTrail= GetComponent<TrailRenderer>();
	}
	
	void Update ()
	{
		if (!renderer.enabled)
		{
			myTrail.material.SetFloat("_Cutoff", dissolveValue);
			dissolveValue+=dissolveSpeed * Time.deltaTime;	
			if(dissolveValue>1){
				Destroy(gameObject);
			}
		}
	}

}
