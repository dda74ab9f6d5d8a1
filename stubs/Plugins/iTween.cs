// Stand-in for iTween (community tween library, not its code): MoveTo along a path and Stop. A tween is a
// component on the moved object, so the player loop advances it each frame; on arrival it sends "oncomplete".
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInOutSine }

	Vector3[] points;	// the start position, then the path's nodes
	float[] reached;	// distance along the path at each point
	float duration, elapsed;
	EaseType easeType;
	bool orientToPath;
	string onComplete;

	/// "path" Vector3[] (world positions), "time" seconds or "speed" units per second, "easetype",
	/// "orienttopath" bool, "oncomplete" the message sent to the object on arrival.
	public static void MoveTo(GameObject target, Hashtable args) {
		List<Vector3> path = new List<Vector3> { target.transform.position };
		if (args["path"] is Vector3[]) path.AddRange((Vector3[])args["path"]);
		if (path.Count == 1) path.Add(path[0]);
		iTween tween = target.AddComponent<iTween>();
		tween.points = path.ToArray();
		tween.reached = new float[path.Count];
		for (int i = 1; i < path.Count; i++) tween.reached[i] = tween.reached[i - 1] + Vector3.Distance(path[i - 1], path[i]);
		float length = tween.reached[path.Count - 1];
		if (args.Contains("time")) tween.duration = Convert.ToSingle(args["time"]);
		else if (args.Contains("speed")) tween.duration = length / Convert.ToSingle(args["speed"]);
		else tween.duration = 1;
		if (args.Contains("easetype")) tween.easeType = (EaseType)args["easetype"];
		if (args.Contains("orienttopath")) tween.orientToPath = Convert.ToBoolean(args["orienttopath"]);
		tween.onComplete = args["oncomplete"] as string;
	}

	public static void Stop(GameObject target) {
		foreach (iTween tween in target.GetComponents<iTween>()) { tween.enabled = false; Destroy(tween); }
	}

	void Update() {
		elapsed += Time.deltaTime;
		float t = duration > 0 ? Math.Min(1f, elapsed / duration) : 1f;
		if (easeType == EaseType.easeInOutSine) t = (1f - (float)Math.Cos(Math.PI * t)) / 2f;
		float along = t * reached[reached.Length - 1];
		int i = 1;
		while (i < points.Length - 1 && along > reached[i]) i++;
		float segment = reached[i] - reached[i - 1];
		Vector3 position = segment > 0 ? Vector3.Lerp(points[i - 1], points[i], (along - reached[i - 1]) / segment) : points[i];
		if (orientToPath && position != transform.position) transform.rotation = Quaternion.LookRotation(position - transform.position);
		transform.position = position;
		if (elapsed < duration) return;
		enabled = false;
		Destroy(this);
		if (onComplete != null) gameObject.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);
	}
}
