using UnityEngine;

public class tracerImpactScript : MonoBehaviour {
	public float fadeSpd=5.0f;
	public float scaleSpd=22;
	private Color myColor;
	private Vector3 tmpScale;
		// Use this for initialization
	void Start () {
		myColor=renderer.material.color;
	}
	
	// Update is called once per frame
	void Update () {
		transform.localScale += new Vector3(1.2f,1.2f,1.2f)*Time.deltaTime*scaleSpd;
		renderer.material.color=myColor;
		
		if(myColor.a>0){
			// Fully faded after 1/fadeSpd seconds, 0.2 s by default.
			myColor.a -= fadeSpd*Time.deltaTime;
		}else{
			// Called every frame until removal. Scale keeps growing during the 2 s delay.
			Destroy(gameObject,2.0f);
		}
	}
}
