using UnityEngine;

public class armor_attachScript : MonoBehaviour 
{
	public string boneName = "spine3";

	#region INIT methods ///////////////////////////////////////////////////////

	// only want to execute the code once, the first time the child is created
	public void  doAttachment( GameObject ownerGO  )
	{
		//grab all bones and transforms
		Transform LookTransform = null;
		// Only active transforms are returned, and the owner's own transform is included. An
		// inactive bone with the right name is never found.
		Transform[] LookBones = ownerGO.GetComponentsInChildren<Transform>();

		// There is no break, so when several transforms share the name, the last one in hierarchy
		// order is used.
		foreach( Transform trns in LookBones )
		{
			//grab spine for core shared trans
			if( trns.name == boneName )
			{
				LookTransform = trns;
			}
		}
		
		//rotate the child by the amount of rotation the major object has been rotated
		//this allows the child to stay aligned with the object it was attached to.
		
		//set up initial position & parent
		if( LookTransform != null )
		{
			transform.position = LookTransform.position; //plug the empty parent object on the bone
			// Assigning parent keeps the world position, so the position set just before stays on
			// the bone.
			transform.parent = LookTransform;
			
			transform.rotation = ownerGO.transform.rotation * transform.rotation;

		}
		else
		{
			Debug.LogError("armor attachment failed "+ownerGO);
			// When the bone is missing, the whole armour object is destroyed at the end of the
			// frame.
			GameObject.Destroy(this.gameObject);
		}
	}
	#endregion
}
