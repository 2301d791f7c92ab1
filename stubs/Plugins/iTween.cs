// Stand-in for the iTween asset (MoveTo with a Hash of arguments), written for this project's scripts.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	// Every move here is linear.
	public enum EaseType { linear }

	Vector3 mFrom;
	Vector3 mTo;
	float mTime;
	float mElapsed;

	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	// Moves target to args["position"] over args["time"] seconds (1 if not given).
	public static void MoveTo(GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.mFrom = target.transform.position;
		tween.mTo = (Vector3)args["position"];
		tween.mTime = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
	}

	void Update() {
		mElapsed += Time.deltaTime;
		float f = mTime > 0f ? Mathf.Min(mElapsed / mTime, 1f) : 1f;
		transform.position = Vector3.Lerp(mFrom, mTo, f);
		if (f >= 1f) Destroy(this);
	}
}
