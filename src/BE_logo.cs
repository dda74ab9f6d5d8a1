/*
 * Pops a logo effect in and out. Its four named children start hidden. While isActive is true,
 * fadeValue rises by 1 per second and the scale grows back to its starting value. While inactive,
 * fadeValue falls three times as fast and the Y scale flattens toward zero. toggleActive turns the
 * logo on, sets the text and schedules doDisable after 2 seconds.
 */
using UnityEngine;

public class BE_logo : MonoBehaviour {
	public bool isActive;
	private float fadeValue;
	private Vector3 defScale;
	private string message = "message";
	// Use this for initialization
	void Start () {
		defScale=transform.localScale;	
		transform.Find("particles").gameObject.SetActive(false);
		transform.Find("lensflare").gameObject.SetActive(false);
		transform.Find("flare").gameObject.SetActive(false);
		transform.Find("text").gameObject.SetActive(false);
		fadeValue=0.0f;
	}
	
	void Activate(){
		isActive=true;
	}
	
	void Deactivate(){
		isActive=false;
	}
	
	// Update is called once per frame
	void Update () {
		if(isActive){
			fadeValue+=Time.deltaTime;
			transform.localScale = Vector3.MoveTowards(transform.localScale, defScale, Time.deltaTime*60);
			
		}else{
			transform.localScale = Vector3.MoveTowards(transform.localScale, new Vector3( transform.localScale.x, 0.0f, transform.localScale.z), Time.deltaTime*60);
			fadeValue-=Time.deltaTime*3;
		}
		// Clamping keeps fadeValue within 0 to 1, so the else-if below fires exactly when the logo
		// has fully faded.
		fadeValue=Mathf.Clamp(fadeValue, 0.0f,1.0f);
		
		if(fadeValue>0){
			transform.Find("particles").gameObject.SetActive(true);
			transform.Find("lensflare").gameObject.SetActive(true);
			transform.Find("flare").gameObject.SetActive(true);
			transform.Find("text").gameObject.SetActive(true);
		}else if(fadeValue == 0.0f){
			transform.Find("particles").gameObject.SetActive(false);
			transform.Find("lensflare").gameObject.SetActive(false);
			transform.Find("flare").gameObject.SetActive(false);
			transform.Find("text").gameObject.SetActive(false);
		}
		
		// The tint is black, and only its alpha follows fadeValue.
		renderer.material.SetColor("_TintColor", new Color(0,0,0,fadeValue));
	}
	
	void doDisable(){
		isActive=false;
	}
	
	void toggleActive(){
		
		if(isActive){
			isActive=false;
		}else{
			isActive = true;
			transform.Find("text").GetComponent<TextMesh>().text=message;
			Invoke("doDisable", 2.0f);
		}
	}
}
