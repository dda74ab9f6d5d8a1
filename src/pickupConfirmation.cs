using UnityEngine;

/// <summary>
/// Floating pickup text that rises 2 units per second and fades at spriteFadingSpd alpha per
/// second.
/// </summary>
public class pickupConfirmation : MonoBehaviour 
{
	public Color myColor;
	public float spriteFadingSpd = 0.5f;
	
	private void Start () 
	{
	
	}
	
	private void init(string pickupMsg)
	{
		((TextMesh)this.GetComponent("TextMesh")).text = pickupMsg;
	}
	
	private void Update () 
	{
		//rise the text
		this.transform.position=new Vector3(this.transform.position.x,this.transform.position.y+2f*Time.deltaTime,this.transform.position.z);
		//update color
		renderer.material.SetColor("_Color", myColor);
		//if alpha is positive -> fade the text out of the scene
		if(renderer.material.color.a > 0)
        {
            // At the default 0.5 a full-alpha colour reaches zero after two seconds.
            myColor.a -= spriteFadingSpd * Time.deltaTime;
        }
		else //destroy the text
		{
			// The check reads the colour set this frame, so the object lives one frame past zero
			// alpha.
			Destroy(this.gameObject);
		}
	}
}
