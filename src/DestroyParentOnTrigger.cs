/*
 * Destroys the parent when an object whose name starts with objName enters this trigger, moving
 * the parent to the origin first.
 */
using UnityEngine;

public class DestroyParentOnTrigger : MonoBehaviour {

	public string objName;
	// Use this for initialization
	void Start () {
	
	}
	
	void belnetecDestroy()
	{
		transform.parent.position = Vector3.zero;
		Destroy(transform.parent.gameObject);
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.name.StartsWith(objName))
		{
			belnetecDestroy();
		}

	}
}
