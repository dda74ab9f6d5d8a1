/*
 * Shatters the glass when an object whose name starts with objName hits it. The pane is hidden and
 * stops colliding, its sound plays, and the brk_glass child is shown.
 */
using UnityEngine;

public class DestroyGlassOnCollision : MonoBehaviour {

	 public string objName;
	// Use this for initialization
	void Start () {
	
	}
	
	void belnetecDestroy()
	{
		renderer.enabled = false;
		collider.enabled = false;
		
		audio.Play();
		transform.Find("brk_glass").gameObject.SetActiveRecursively(true);
	}
	
	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.name.StartsWith(objName))
		{
			belnetecDestroy();
		}

	}
}
