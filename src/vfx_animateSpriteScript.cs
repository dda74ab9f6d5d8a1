/*
 * Plays a sprite sheet on the material by stepping the texture offset across TilesX by TilesY
 * cells. The cells run from the top row down, left to right. Each cell shows for
 * 1/(TilesX*TilesY*AnimationCyclesPerSecond) seconds. For example, a 4 by 4 sheet at 2 cycles per
 * second gives 1/32 second per cell. Optional flags fade the alpha over a cycle, turn the object
 * toward the camera and loop.
 */
using UnityEngine;
using System.Collections;

public class vfx_animateSpriteScript : MonoBehaviour {
 	public int TilesX;
    public int TilesY;
    public float AnimationCyclesPerSecond;
    public bool Loop;
	public bool faceCamera;
	public bool doFade;
	private Color myColor;
	private Transform myTrans;
	private Transform camTrans;
	private Color tmpColor;
	// Use this for initialization
	void Start () {
		myTrans = transform;
		
		myColor=renderer.material.color;
		camTrans=Camera.main.transform;
    	// Shrinks the texture to one cell, so each offset below selects a single frame.
    	renderer.material.mainTextureScale = new Vector2(1.0f/TilesX, 1.0f/TilesY);
		StartCoroutine(ChangeOffSet());
	
		
	}
	
 	private void FaceCamera()
   {
      myTrans.LookAt(camTrans, -Vector3.up);
	  // Adds a random tilt between 130 and 270 degrees about X after looking at the camera.
	  myTrans.eulerAngles += new Vector3(200+Random.Range(-70,70),0,0);
   }
    
    IEnumerator ChangeOffSet()
    {
		int cntr=0;
        for (int i = TilesY-1; i > -1; i--)
        {
            for (int j = 0; j < TilesX; j++)
            {
				cntr++;
                renderer.material.SetTextureOffset("_MainTex", new Vector2(1.0f/TilesX*j, 1.0f/TilesY*i));
				renderer.material.SetTextureOffset("_BumpMap", new Vector2(1.0f/TilesX*j, 1.0f/TilesY*i));
				// Fade alpha is (cells minus cntr) over cells. On a 4 by 2 sheet it runs from 7/8
				// down to 0 on the last cell.
				tmpColor = doFade ? new Color(myColor.r, myColor.g, myColor.b , (float)(TilesX*TilesY-cntr)/(TilesX*TilesY)) : myColor; 
				
				renderer.material.color=tmpColor;
				
                yield return new WaitForSeconds(1.0f / (TilesX * TilesY  * AnimationCyclesPerSecond));

				if(faceCamera){
					FaceCamera();
				}
                if (i == 0 && j == TilesX - 1)
                {
	                    // Setting i to TilesY makes the inner loop end and the outer decrement
	                    // restart at the top row. Without Loop, the object is destroyed, and the
	                    // coroutine stops with it.
	                    i = TilesY;
                        if (!Loop)
                        {
                           Destroy(gameObject);
                        }
					
						if(doFade){
							cntr=0;
							renderer.material.color=myColor;
						}
					
                }
            }
			
        }
    }
	
}
