/*
 * Teleports objects that touch this portal to a spot 2 units above its child named OUT. Only the
 * server acts, sending getTeleportd to everything except objects named i_Tripmine.
 */
using UnityEngine;

public class Portal : MonoBehaviour {
	
	private Vector3 OUTPos;
	
	void Start () {
		OUTPos = transform.Find ("OUT").gameObject.transform.position; 
		OUTPos.y = OUTPos.y + 2;
    }
	void inovOntrigger(Collider TriggerObj) {
		if(Network.isServer){ //process this only on the SERVER
			GameObject TriggerObjGO = TriggerObj.gameObject;
			if (TriggerObjGO.name != "i_Tripmine") { //no travel tripmine
				// DontRequireReceiver lets objects without a getTeleportd handler ignore the
				// message.
				TriggerObjGO.SendMessage ("getTeleportd", OUTPos ,SendMessageOptions.DontRequireReceiver);
            }
		}		
    }
	
	void Update () {
	}
}
