// Stand-in for the iTween tweening package (MoveTo, ScaleTo, Hash); a plain stand-in tweening in the frame loop.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInCirc }

	bool scale, local, dead;
	Vector3 from, to;
	float time = 1f, elapsed;
	EaseType ease;

	public static Hashtable Hash (params object[] args) {
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo (GameObject target, Hashtable args) { Add(target, args, false); }
	public static void ScaleTo (GameObject target, Hashtable args) { Add(target, args, true); }

	/// <summary>
	/// Only islocal, time, easetype and the scale or position target are read. Real iTween keys
	/// such as delay or oncomplete have no effect here.
	/// </summary>
	static void Add (GameObject target, Hashtable args, bool scale) {
		foreach (var old in target.GetComponents<iTween>())
			if (old.scale == scale && !old.dead) { old.dead = true; Destroy(old); }
		var tw = target.AddComponent<iTween>();
		tw.scale = scale;
		tw.local = args["islocal"] is bool b && b;
		if (args["time"] != null) tw.time = System.Convert.ToSingle(args["time"]);
		if (args["easetype"] is EaseType e) tw.ease = e;
		tw.from = tw.Get();
		tw.to = (Vector3)args[scale ? "scale" : "position"];
		if (tw.time <= 0f) tw.Update();
	}

	Vector3 Get () { return scale ? transform.localScale : local ? transform.localPosition : transform.position; }

	void Update () {
		if (dead) return;
		elapsed += Time.deltaTime;
		float t = time <= 0f ? 1f : System.Math.Min(1f, elapsed / time);
		float e = ease == EaseType.easeInCirc ? 1f - (float)System.Math.Sqrt(1f - t * t) : t;
		Vector3 v = t >= 1f ? to : from + (to - from) * e;
		if (scale) transform.localScale = v; else if (local) transform.localPosition = v; else transform.position = v;
		if (t >= 1f) { dead = true; Destroy(this); }
	}
}
