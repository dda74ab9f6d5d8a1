/*
 * Turns a radar waypoint marker toward a target and fades its shader color as the marker gets
 * close. The icon texture is assigned both in Start and in initializeIcon, so either call order
 * works. showWayPoint scales the marker and icon up threefold, and LateUpdate eases them back to
 * their saved default scales every frame.
 */
using UnityEngine;

public class radarPointerScript : MonoBehaviour
{
    public float damping = 6.0f;
    public bool smooth = false;
    public Transform target;
    private float alpha = 1.0f;
    public float minDistance = 10.0f;
    private Vector3 defaultWPScale = Vector3.one;
    public string property = "_Color"; // The property to set in this object's shader to fade the waypoint.
    public Color color;
    private GameObject myIcon;
    private Texture2D myIconIMG;
    public string WayPointLabel;
    private Vector3 defaultICNScale;

    void Start()
    {
        // If the shader has no such property, the name is replaced so that later setColor calls do
        // not use a missing property.
        if (renderer.material.HasProperty(property) == false) {
			property = string.Empty;
		}
		
		myIcon = transform.Find( "icon" ).gameObject;
		myIcon.renderer.material.mainTexture = myIconIMG;
		setColor(color);
		defaultWPScale = transform.localScale;
		defaultICNScale = myIcon.transform.localScale;

    }
	
	public void setColor(Color color) {
		// The alpha always comes from the fade field, not from the passed color, so the distance
		// fade overrides any alpha the caller sets.
		color.a = Mathf.Clamp(alpha, 0.0f, 1.0f);
		renderer.material.SetColor(property, color);
	}
	
	public void initializeIcon(Texture2D newIMG) {
		myIconIMG = newIMG;
		if(myIcon != null){
			myIcon.renderer.material.mainTexture = myIconIMG;
			showWayPoint();
		}
	}
	
	public void showWayPoint() {
		
		transform.localScale = defaultWPScale * 3f;
		myIcon.transform.localScale = defaultICNScale * 3f;
		renderer.enabled = true;
		myIcon.renderer.enabled = true;
	}
	
	void OnMyPlayerInitialized(PlayerScript_main pScript) {
		if(myIcon != null){
			showWayPoint();
		}
	}
	
	public void hideWayPoint() {
		renderer.enabled = false;
		myIcon.renderer.enabled = false;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// The icon's world rotation is zeroed each frame, so it stays upright however the pointer
		// turns.
		myIcon.transform.eulerAngles = new Vector3(0, 0, 0);
		transform.localScale = Vector3.Lerp(transform.localScale, defaultWPScale, Time.deltaTime * 5);
		myIcon.transform.localScale = Vector3.Lerp(myIcon.transform.localScale, defaultICNScale, Time.deltaTime * 4);
		
		if (target != null) {
			
			if (smooth) {
				
				Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
			
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
				}
				
			else {
				// The target is flattened to the marker's own height, so the pointer turns only in
				// the horizontal plane, with its back axis aimed at the target.
				transform.rotation = Quaternion.FromToRotation(-Vector3.forward, (new Vector3(target.position.x, transform.position.y, target.position.z) - transform.position).normalized);
	
				// The distance is measured in full 3D, so height difference counts toward the
				// fade.
				float distance = (target.position - transform.position).magnitude;

				if (distance < minDistance) {
					// Alpha eases by a frame-rate-scaled fraction; at 60 fps about 3.3% of the
					// remaining gap closes each frame.
					alpha = Mathf.Lerp(alpha, 0f, Time.deltaTime * 2);
				}
				else {
					
						alpha = Mathf.Lerp(alpha, 1f, Time.deltaTime * 2);
				}
				setColor(color);
				
			}
		}
	}
}
