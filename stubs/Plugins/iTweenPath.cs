// Stand-in for iTweenPath (community iTween path component, not its code): a named list of world-space nodes.
using UnityEngine;

public class iTweenPath : MonoBehaviour {
	public string pathName = "";
	public Vector3[] nodes = new Vector3[0];

	/// The nodes of the live path with this name, or null when there is none.
	public static Vector3[] GetPath(string requestedName) {
		foreach (iTweenPath path in FindObjectsOfType(typeof(iTweenPath)))
			if (path.pathName == requestedName) return path.nodes;
		Debug.LogWarning("iTweenPath: no path named " + requestedName);
		return null;
	}
}
