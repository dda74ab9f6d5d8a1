/*
 * Scrolls the shield material's _Offset by accumulating time times iSpeed and wrapping it into 0
 * to 1.
 */
using UnityEngine;

public class ShieldUvAnimation : MonoBehaviour
{
	public float iSpeed = 0;
	
	void Start ()
	{
		mMaterial = gameObject.renderer.material;
		mTime = 0.0f;
	}
	
	void Update ()
	{
		mTime += Time.deltaTime * iSpeed;
		mMaterial.SetFloat("_Offset", Mathf.Repeat(mTime, 1.0f));
	}
	
	private Material mMaterial;
	private float mTime;
}
