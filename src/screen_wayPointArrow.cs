/*
 * Ten times a second, after a two-second delay, computes the screen angle from the screen center
 * to a target (this object by default) for a waypoint arrow, keeping the sign when the target is
 * behind the camera.
 */
using UnityEngine;

public class screen_wayPointArrow : MonoBehaviour {
	public Texture2D arrowImage;
	
	public string WayPointLabel;
	public Color wayPointColor;
	
	
	public _globalGameSetup GAMEManagement_Script;
	
	private Camera cam;
	
	[System.NonSerialized]
	public Transform target;
	
	private Vector3 targetPos;
	private Vector3 screenMiddle;
	
	
	private float MainMenuRotAngle = 0.0f;
	
	Vector2 pivotPoint = new Vector2();
	
	public float tmpX_ = 0;
	public float tmpY_ = 0;
	
	private float xpos;
	private float ypos;
	
    void Start () {
		
		wayPointColor = Color.grey;
		
		cam = Camera.mainCamera;
		target = transform;
		
		
		InvokeRepeating("inovUpdate", 2, 0.1f);
		
    }
	
	void inovUpdate() {
		
		if(cam != null) {
			
			float targetAngle;
			
			targetPos = cam.WorldToScreenPoint(target.transform.position);
			screenMiddle = new Vector3(Screen.width / 2, Screen.height / 2, 0);
			
			// Screen.height - targetPos.y flips Unity's bottom-up screen y; atan2 of (dx, dy) plus
			// 90 degrees, wrapped into 0–360, gives the angle, e.g. a target straight right of
			// center yields 180.
			targetAngle = Mathf.Atan2 (targetPos.x - screenMiddle.x, (Screen.height - targetPos.y) - screenMiddle.y) * Mathf.Rad2Deg + 90;
			
			if (targetAngle < 0) targetAngle += 360;
			
			Vector3 direction = target.transform.position - cam.transform.position;
			Vector3 camForward = cam.transform.forward;
			
			float angleCamTarget = Vector3.Angle(direction, camForward);
			
			// A camera-to-target angle under 90 degrees means the target is in front, where the
			// angle is negated; behind the camera it is kept as is.
			if (angleCamTarget < 90)
				MainMenuRotAngle = -targetAngle;
			else MainMenuRotAngle = targetAngle;
			}
		
		
	}
	
	/// <summary>
	/// Rotates offset about origin by angle in radians, as Mathf.Cos and Sin expect, and leaves the
	/// result in xpos and ypos instead of returning it.
	/// </summary>
	void rotate_point(Vector2 origin, Vector2 offset, float angle) {
		float cos_  = Mathf.Cos(angle);
		float sin_ = Mathf.Sin(angle);
		
		xpos = origin.x  +  (offset.x - origin.x) * cos_ - (offset.y - origin.y) * sin_;
		ypos = origin.y  +  (offset.x - origin.x) * sin_ + (offset.y - origin.y) * cos_;

	}
	
	
	void OnDedicatedStart() {
		Destroy(gameObject);
	}
}
