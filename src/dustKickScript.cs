/*
 * Dust sprite lifted 0.1 units and turned once at Start to match the main camera's orientation. It
 * then grows by spriteScalingSpd per second and fades its alpha by spriteFadingSpd per second.
 */
using UnityEngine;

public class dustKickScript : MonoBehaviour {

	public float spriteScalingSpd=0.05f;
	public float spriteFadingSpd=0.4f;
	private Color myColor;
	
	private Transform camTrans;
	// Use this for initialization
	void Start () {
		if(Camera.mainCamera!=null){
			camTrans=Camera.mainCamera.transform;
		}
		transform.position+=new Vector3(0,0.1f,0);
		myColor=renderer.material.GetColor("_Color");
	
		transform.LookAt(transform.position+camTrans.rotation*Vector3.back, camTrans.rotation*Vector3.up);
	}
	
	// Update is called once per frame
	void Update () {
	
		transform.localScale += new Vector3(1,1,1)*Time.deltaTime*spriteScalingSpd;
		renderer.material.color=myColor;
		
		// Reads the alpha just copied from myColor. With the default speed 0.4, an opaque sprite
		// is destroyed after about 2.5 seconds.
		if(renderer.material.color.a>0){
			myColor.a -= spriteFadingSpd*Time.deltaTime;
		}else{
			Destroy(gameObject);
		}
	}
}
