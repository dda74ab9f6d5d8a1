/*
 * Keeps the main camera locked to the object this script sits on, with a fixed downward tilt, and
 * adds EMP screen noise. Start caches the camera, calls initializeCameraHelper and then sets the
 * field of view. initializeCameraHelper aims the helper, parents a copy of the GUI layer prefab to
 * the camera and sends On3dGUICreated to every GameObject; a level load repeats this setup. Update
 * spins and counts down the EMP noise, then copies the helper's position and rotation onto the
 * camera.
 */
using UnityEngine;

public class cam_CameraDynamics : MonoBehaviour
{
	#region PUBLIC_VARS
	public GameObject screenNoisePREFAB;
	public GameObject screenNoiseOBJ;
	public GameObject guiLayerPREF;
	public GameObject guiLayerCameraOBJ;
	public Transform camTarget;
	public Transform tempTarget;
	[System.NonSerialized]
	public Camera CameraRef;
	[System.NonSerialized]
	public int defaultFieldOfView = 80;
	public GameObject camOwner;
	public float shakeAmount = 0.7f;
	public float decreaseFactor = 1;
	
	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
	public bool inGameplayZone = true;
	#endregion
	
	#region HIDDEN_VARS
	private float distanceFromOwner;
	private float Shake;
	public Transform mainCameraTrans;
	public Transform camHelperTrans;
	public float myEMPTime;
	#endregion
	
	#region INITIALIZERS
	private void Awake()
	{
	
	}
	
	private void Start () 
	{	
		camHelperTrans = this.transform;
		CameraRef = Camera.mainCamera;
		mainCameraTrans = CameraRef.transform;
		initializeCameraHelper();
		CameraRef.fieldOfView = defaultFieldOfView;
	}
	
	private void initializeCameraHelper()
	{
		camHelperTrans.eulerAngles = new Vector3(75,180,0);
		mainCameraTrans.rotation = camHelperTrans.rotation;
		
		//the GUI layer renderer for 3dGUIRenderer
		guiLayerPREF = Instantiate(guiLayerPREF, mainCameraTrans.position, mainCameraTrans.rotation) as GameObject;
		// guiLayerPREF now holds the instance, so a repeat call after a level load clones that
		// instance rather than the prefab.
		guiLayerPREF.transform.parent = mainCameraTrans;
		guiLayerPREF.name = "3dGUIRenderer";

		broadcastMyPlayersExistenceToGOs();
	}
	
	private void broadcastMyPlayersExistenceToGOs()
	{
		GameObject[] taggedObjs = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		foreach(GameObject obj in taggedObjs)
		{
			// DontRequireReceiver lets objects without an On3dGUICreated handler ignore the
			// message instead of raising an error.
			obj.SendMessage("On3dGUICreated", CameraRef, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	private void OnLevelWasLoaded()
	{
		initializeCameraHelper();
	}
	
	private void OnTriggerEnter(Collider collision)
	{
		inGameplayZone = false;
	}
	
	private void OnTriggerExit(Collider collision)
	{
		inGameplayZone = true;
	}
	
	public void getEMPd(float time)
	{
		myEMPTime = time;
		if(screenNoiseOBJ != null)
		{
			// Any earlier noise object is destroyed first, so only one exists at a time.
			Destroy(screenNoiseOBJ);
		}
		// The new object is placed 4 units along the helper's local z, which the camera copies
		// each frame, and the delayed Destroy removes it after myEMPTime seconds.
		screenNoiseOBJ = Instantiate(screenNoisePREFAB, camHelperTrans.position, camHelperTrans.rotation) as GameObject;
		screenNoiseOBJ.transform.parent = camHelperTrans;
		screenNoiseOBJ.transform.localPosition = new Vector3(0,0,4.0f);
		Destroy(screenNoiseOBJ, myEMPTime);
	}
	#endregion
	
	#region UPDATE
	private void Update ()
	{
		if(myEMPTime > 0 & screenNoiseOBJ != null)
		{
			screenNoiseOBJ.transform.localEulerAngles = new Vector3(0,0,Random.Range(-180,180));
			myEMPTime -= Time.deltaTime;
		}
		
		if(Shake > 0)
		{
			mainCameraTrans.localPosition = Random.insideUnitSphere * shakeAmount;
			Shake -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			Shake = 0;
		}
		
		mainCameraTrans.position = camHelperTrans.position; 
		mainCameraTrans.rotation = camHelperTrans.rotation;
	}
	#endregion
}
