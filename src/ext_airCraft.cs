/*
 * Flies the object along two iTween paths in turn and then destroys it. Before each move the
 * coroutine sets iTweenPlaying and polls it every frame. On_iTweenComplete, passed as the
 * oncomplete callback, clears the flag, so the second path starts only once the first has
 * finished.
 */
using UnityEngine;
using System.Collections;

public class ext_airCraft : MonoBehaviour {
	
	private bool iTweenPlaying;
	private Hashtable ht;
	
	// Use this for initialization
	void Start () {
		StartCoroutine ("doTakeOff");
	}
	
	IEnumerator doTakeOff () {
		
		ht = new Hashtable ();
		
		ht.Add ("path", iTweenPath.GetPath ("takeOff"));
		ht.Add ("speed", 2.5f);
		ht.Add ("easetype", iTween.EaseType.easeInOutSine);
		ht.Add ("oncomplete", "On_iTweenComplete");
		
		iTween.MoveTo (gameObject, ht);
		
		iTweenPlaying = true;
		
		while (iTweenPlaying == true) {
			
			yield return null;
		}
		
		ht = new Hashtable();
		
		ht.Add ("path", iTweenPath.GetPath ("takeOff_2"));
		// The second leg runs at speed 120 instead of 2.5, with linear easing, and turns the
		// object to face along the path.
		ht.Add ("speed", 120);
		ht.Add ("easetype", iTween.EaseType.linear);
		ht.Add ("oncomplete", "On_iTweenComplete");
		ht.Add ("orienttopath", true);
		
		iTween.MoveTo (gameObject, ht);
		
		iTweenPlaying = true;
		
		while (iTweenPlaying == true) {
			
			yield return null;
		}
		
		
		Destroy (gameObject);
		
	}
	
	void On_iTweenComplete () {
		
		iTweenPlaying = false;
		
	}
}
