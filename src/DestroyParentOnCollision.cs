/*
 * Destroys the parent when an object whose name starts with objName collides with this one, moving
 * the parent to the origin first.
 */
using UnityEngine;

public class DestroyParentOnCollision : MonoBehaviour {

	public string objName;
	// Use this for initialization
	void Start () {
	
	}
	
	void belnetecDestroy()
	{
		transform.parent.position = Vector3.zero;
		Destroy(transform.parent.gameObject);
	}
	
	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.name.StartsWith(objName))
		{
			belnetecDestroy();
		}

	}
}
