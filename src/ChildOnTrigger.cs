/*
 * Forwards trigger entries on a child collider to its parent as an inovOntrigger message.
 * Colliders whose object lacks a rigidbody or a NetworkView are ignored, and the parent need not
 * handle the message.
 */
using UnityEngine;

public class ChildOnTrigger : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
 
    }
 
    // Update is called once per frame
    void Update()
    {
 
    }
 
    void OnTriggerEnter(Collider TriggerObj)
    {
		if(TriggerObj.gameObject.rigidbody == null | TriggerObj.gameObject.networkView == null){
			return;
		}
		transform.parent.SendMessage("inovOntrigger", TriggerObj, SendMessageOptions.DontRequireReceiver);
    }
}
