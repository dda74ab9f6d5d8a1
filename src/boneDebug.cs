/*
 * Draws the transform hierarchy as editor gizmos. For each child it draws a line from 10% to 90%
 * of the way between parent and child, plus three axis ticks of length 0.05 rotated to the child.
 * It then recurses through all descendants.
 */
using UnityEngine;

public class BoneDebug : MonoBehaviour {
	
	void drawbone(Transform t) {
    foreach(Transform child in t) {
		float size = 0.05f;
        Vector3 x = new  Vector3(size, 0, 0);
        Vector3 y = new  Vector3(0, size, 0);
        Vector3 z = new  Vector3(0, 0, size);
        x = child.rotation * x;
        y = child.rotation * y;
        z = child.rotation * z;
        Gizmos.DrawLine(t.position * 0.1f + child.position * 0.9f, t.position * 0.9f + child.position * 0.1f);
        Gizmos.DrawLine(child.position, child.position + x);
        Gizmos.DrawLine(child.position, child.position + y);
        Gizmos.DrawLine(child.position, child.position + z);		
		
        drawbone(child);		
	}
}

	// Update is called once per frame
	void Update () {
	}
	
	void OnDrawGizmos() {
   drawbone(transform);
}
}
