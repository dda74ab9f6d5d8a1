/*
 * Declares offsets and cached TextMesh and Transform references for a camera-facing text label,
 * with no behaviour of its own.
 */
using UnityEngine;

public class _3dTextController : MonoBehaviour {
	
	private Quaternion defaultEulers;
		
	public float Xoffset = 0;
	public float Zoffset = 0;
	
	private TextMesh _3dNameTextObject;
	private TextMesh _3dNameTextShadow;

	private Transform myTrans;
	private Transform camTrans;
}
