/*
 * Drifts the main camera toward one of four anchor transforms and picks a new random anchor every
 * sceneSwitchTime seconds.
 */
using UnityEngine;

public class menuScene_Controller : MonoBehaviour {
	
	
	public int currentScene = 0;
	
	public Transform[] scene_camPosArr = new Transform[4];
	
	public float sceneSwitchTime = 0.5f;
	private float currentSceneTime;
	
	public float sceneSwitchSpd = 1.0f;

	private Transform mainCamTrans;
	// Use this for initialization
	void Start () {
		if(Camera.mainCamera != null) {
			mainCamTrans = Camera.mainCamera.transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(mainCamTrans != null) {
			// Lerping from the current pose by sceneSwitchSpd * deltaTime eases in: at 1.0 and 60
			// fps each frame closes about 1.7% of the remaining gap.
			mainCamTrans.position = Vector3.Lerp(mainCamTrans.position, scene_camPosArr[currentScene].position, sceneSwitchSpd * Time.deltaTime);
			mainCamTrans.rotation = Quaternion.Lerp(mainCamTrans.rotation, scene_camPosArr[currentScene].rotation, sceneSwitchSpd * Time.deltaTime);
		}
		
		if( Time.time > currentSceneTime) {
			// Integer Random.Range excludes 4, giving 0–3; currentSceneTime starts at 0, so the
			// very first frame already picks a scene.
			currentScene = Random.Range(0, 4);
			currentSceneTime = sceneSwitchTime + Time.time;
		}
		
	}
}
