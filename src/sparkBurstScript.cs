/*
 * Spark burst with a random yaw of 0 to 180 degrees. It steps through sparkFrames at frameSpeed
 * frames per second while its light dims.
 */
using UnityEngine;

public class sparkBurstScript : MonoBehaviour {
	
	public Texture2D[] sparkFrames = new Texture2D[3];
	public float frameSpeed=4.0f;
	private float frameTimer=0.0f;
	public float lightFadeSpd;
	// Use this for initialization
	void Start () {
		transform.eulerAngles+=new Vector3(0,Random.Range(0,180),0);	
	}
	
	// Update is called once per frame
	void Update () {
		renderer.material.mainTexture=sparkFrames[Mathf.FloorToInt(frameTimer)];
		frameTimer+=frameSpeed*Time.deltaTime;
		
		// Lerping by a fraction of the remaining intensity each frame gives an exponential decay
		// toward zero.
		light.intensity = Mathf.Lerp(light.intensity, 0.0f, Time.deltaTime*lightFadeSpd);
		
		if(frameTimer>3.0f){
			// With the default 4 frames per second, three frames last 0.75 seconds. The object is
			// then hidden, stops updating and is destroyed 1 second later.
			Destroy(gameObject,1.0f);
			renderer.enabled=false;
			enabled=false;
		}
	}
}
