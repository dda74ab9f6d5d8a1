/*
 * Scrolls the textures of the renderer's first two materials vertically with time: the main
 * texture of the first and the _BumpMapx texture of the second.
 */
using UnityEngine;

public class fallFlow : MonoBehaviour {
	
	private Material diffMat;
	private Material nmsMat;
	private float yOffset;
	public float animSpeed = 0.6f;
	// Use this for initialization
	void Start () {
		diffMat = renderer.materials[0];
		nmsMat 	= renderer.materials[1];
	}
	
	// Update is called once per frame
	void Update () {
		Vector2 offset = new Vector2(0, yOffset);
		// The offset comes from total elapsed time rather than accumulating, e.g. at 10 seconds
		// and speed 0.6 it is 6.
		yOffset = Time.time * animSpeed;
		
		diffMat.SetTextureOffset ("_MainTex", offset);
		nmsMat.SetTextureOffset("_BumpMapx", offset);
		if(yOffset>1){
			yOffset--;
        }
    }
}
