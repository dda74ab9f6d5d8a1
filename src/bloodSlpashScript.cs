/*
 * Blood splash raised 2.5 units on spawn. It plays deathSfx element 0 or 1 at a random pitch, then
 * sinks, grows and fades.
 */
using UnityEngine;

public class bloodSlpashScript : MonoBehaviour {
	private Color myColor;
	private float scaleValue=1.0f;
	public AudioClip[] deathSfx = new AudioClip[2];
	// Use this for initialization
	void Start () {
		transform.position += new Vector3(0,2.5f,0f);
		myColor=renderer.material.color;
		audio.clip=deathSfx[Random.Range(0,2)];
		audio.pitch=Random.Range(0.85f, 1.25f);
		audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
		transform.position -= new Vector3(0,5.0f*Time.deltaTime,0.0f);
		
		scaleValue+=0.015f*Time.deltaTime;
		// Multiplying the current scale compounds every frame, so growth speeds up as scaleValue
		// climbs above 1.
		transform.localScale *=scaleValue;
		
		renderer.material.color = myColor;
		
		if(myColor.a>0){
			// At 1 per second, a fully opaque splash is gone in about one second.
			myColor.a -= 1.0f*Time.deltaTime;
		}else{
			Destroy(gameObject);
		}
	}
}
