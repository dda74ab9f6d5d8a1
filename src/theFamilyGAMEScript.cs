/*
 * Stores the transform sent through the SidSpawned message. While that object's renderer is
 * visible, it draws targetICN on it each GUI pass.
 */
using UnityEngine;

public class theFamilyGAMEScript : MonoBehaviour {
	public Texture2D targetICN;
	private Transform sidGameObject;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void SidSpawned(GameObject obj){
		sidGameObject=obj.transform;
	}
	
	void OnGUI() {
		Vector3 guiPos=Vector3.zero;
		if(sidGameObject!=null && sidGameObject.renderer.isVisible){
			guiPos = Camera.mainCamera.WorldToScreenPoint(sidGameObject.position);
			// GUI Y grows downward while screen Y grows upward, hence the flip. The 25 offsets
			// centre the 50 by 50 icon.
			GUI.DrawTexture(new Rect(guiPos.x-25,  Screen.height-guiPos.y-25, 50,50),targetICN, ScaleMode.StretchToFill, true, 1.0f);
		}
		// Assigned after the icon is drawn, so this call's icon does not use the scaling.
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3(Screen.width/1024.0f, Screen.height/768.0f, 1));
	}
}
