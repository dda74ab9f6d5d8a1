/*
 * Animates an EMP blast each frame: it scrolls the material's _Offset, eases the scale toward 20,
 * dims the light and lowers the alpha of the colour read in Start.
 */
using UnityEngine;

public class EMPVFX_Script : MonoBehaviour {

	public float iSpeed;
    Material mMaterial;
    float mTime;
 
    // Use this for initialization
    void Start()
    {
        mMaterial = gameObject.renderer.material;
        mTime = 0f;
		myColor = mMaterial.GetColor("_Color");
    }
	
	Color myColor;
	Vector3 maxScale = new Vector3(20f, 20f, 20f);
    // Update is called once per frame
    void Update()
    {
        mTime += Time.deltaTime * iSpeed;
        mMaterial.SetFloat("_Offset", Mathf.Repeat(mTime, 1f));
		
		transform.localScale = Vector3.Lerp(transform.localScale, maxScale, Time.deltaTime * 15);
		light.intensity = Mathf.Lerp(light.intensity, 0f, Time.deltaTime * 2f);
		
		// At 0.425 alpha per second, a colour starting at alpha 1 reaches 0 after about 2.35 s.
		// Then emission stops, updates halt and the object is removed a second later.
		if(myColor.a <= 0){
			Destroy(gameObject, 1f);
			particleEmitter.emit = false;
			enabled = false;
			}
		renderer.material.color = myColor;
		myColor.a -= 0.425f * Time.deltaTime;
    }
}
