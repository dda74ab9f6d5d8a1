/*
 * Each OnGUI pass rotates the GUI matrix about a pivot 400 pixels right of screen center and 150
 * pixels plus 1% of screen height below the top.
 */
using UnityEngine;

public class displayTitle : MonoBehaviour {
	
	public Texture2D tex_menStyle_title;
	
	private float GearRotAngle = 0.0f;
	
	private float MainMenuRotAngle = 0.0f;
	
	Vector2 pivotPoint = new Vector2();
	

	void Start() {
		
	}
	
	
	void OnGUI () {
		
		
		
		pivotPoint = new Vector2((Screen.width * 0.5f) + 400, (Screen.height * 0.01f ) + 150);
		
		
		GUIUtility.RotateAroundPivot(GearRotAngle, pivotPoint);

	    // Sin(Time.time) * 0.5 sways between -0.5 and 0.5 degrees, applied negated.
	    MainMenuRotAngle = Mathf.Sin(Time.time) * 0.5f;
		GUIUtility.RotateAroundPivot(-MainMenuRotAngle, pivotPoint);
		
	}
	
	
	void Update() {
	}
	
}
