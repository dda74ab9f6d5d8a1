/*
 * Shakes the main camera once, with a strength that falls off with this object's distance from the
 * camera.
 */
using UnityEngine;

public class cam_ShakeScript : MonoBehaviour 
{
	public float shakeAmount = 0.7f;
	public float decreaseFactor = 1;
	
	private float actualDistance;
	private Transform camTrans;
	
	public float maxDistance = 50.0f;
	
	private void Start () 
	{
		if(Camera.mainCamera.transform != null)
		{
			camTrans = Camera.mainCamera.transform;
		}
		actualDistance = Vector3.Distance(Camera.mainCamera.transform.position,this.transform.position);
		// For example, maxDistance 50 at a distance of 25 gives (50-25)/25 = 1.0; beyond 50 the
		// value is negative and the script disables itself.
		shakeAmount = maxDistance/25.0f - actualDistance/25.0f;
		
		if (actualDistance > maxDistance) {
			this.enabled = false;
		}
	}
	
	private void Update ()
	{
		if(shakeAmount > 0 && camTrans != null)
		{
			
			Camera.mainCamera.transform.localPosition += Random.insideUnitSphere * shakeAmount;
			shakeAmount -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			shakeAmount = 0;
		}
	}
}
