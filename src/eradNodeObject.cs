/*
 * Animates the node model from values another script writes: heatPercentage scrubs the Harm
 * animation and speeds up both fans, while isOverheating swaps the hot and cool effect objects.
 * Start must find the four named children before Update uses them.
 */
using UnityEngine;

public class eradNodeObject : MonoBehaviour {

	Transform Fan1;
	Transform Fan2;
	
	GameObject heatedVfx;
	GameObject normalVfx;
	
	public bool isOverheating=false;
	public float heatPercentage=0.0f;
	private float FanSpeed = 400f;
	private float fanRotation = 0.0f;
	// Use this for initialization
	void Start () {
		
		
		Fan1 = transform.Find("erad_fan1");
		Fan2 = transform.Find("erad_fan2");
		
		heatedVfx = transform.Find("erad_hot").gameObject;
		normalVfx = transform.Find("erad_cool").gameObject;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		animation["Harm"].time = heatPercentage;
		
		// At zero heat, the fans still turn at 400 × 0.3 = 120 degrees per second.
		fanRotation += FanSpeed*(heatPercentage+0.3f)*Time.deltaTime;
		Vector3 nRot = new Vector3(90,fanRotation,0);
		Fan1.eulerAngles = nRot;
		Fan2.eulerAngles = nRot;

		
		
		if (isOverheating) {
			if (!heatedVfx.activeSelf) { heatedVfx.SetActive(true); normalVfx.SetActive(false); }
		} else {
			if (heatedVfx.activeSelf) { heatedVfx.SetActive(false); normalVfx.SetActive(true); }
		}
		
		
		
	}
}
