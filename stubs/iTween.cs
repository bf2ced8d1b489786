// Stand-in for iTween: MoveTo (in local space, as the game asks) and RotateTo move or turn their object evenly
// over "time", frame by frame, then send "oncomplete".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeOutQuad }

	private Hashtable args;
	private Vector3 from, to;
	private Action<Vector3> apply;
	private float elapsed;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		Transform t = target.transform;
		Launch(target, args, t.localPosition, (Vector3)args["position"], v => t.localPosition = v);
	}

	public static void RotateTo(GameObject target, Hashtable args) {
		Transform t = target.transform;
		Vector3 from = t.rotation.eulerAngles;
		Launch(target, args, from, new Vector3(from.x, from.y, Convert.ToSingle(args["z"])), v => t.rotation = Quaternion.Euler(v));
	}

	static void Launch(GameObject target, Hashtable args, Vector3 from, Vector3 to, Action<Vector3> apply) {
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.from = from;
		tween.to = to;
		tween.apply = apply;
	}

	void Update() {
		elapsed += Time.deltaTime;
		float k = Math.Min(1f, elapsed / Convert.ToSingle(args["time"]));
		apply(from + (to - from) * k);
		if (k < 1f) return;
		gameObject.components.Remove(this);
		if (args.ContainsKey("oncomplete")) gameObject.SendMessage((string)args["oncomplete"]);
	}

	public static void Stop(GameObject target) {
		target.components.RemoveAll(c => c is iTween);
	}

	public static void Stop() {
		foreach (GameObject g in Engine.objects) Stop(g);
	}
}
