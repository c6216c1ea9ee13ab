// Replacement for iTween, which no registry serves: MoveTo and ScaleTo add an iTween component that runs
// its tween (DOTween's replacement) each frame, pauses while disabled and goes when it ends.
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeOutBack, easeInBack, easeOutBounce }
	public enum LoopType { none, loop, pingPong }

	Tween tween;

	// Keys are read without regard to case.
	public static Hashtable Hash (params object[] args) {
		var hash = new Hashtable (StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		Add (target, args, () => target.transform.position, v => target.transform.position = v);
	}

	public static void ScaleTo (GameObject target, Hashtable args) {
		Add (target, args, () => target.transform.localScale, v => target.transform.localScale = v);
	}

	// An axis that is not given keeps its value; time is 1 s unless given.
	static void Add (GameObject target, Hashtable args, Func<Vector3> get, Action<Vector3> set) {
		var tween = new Tween (args["time"] as float? ?? 1, () => {
			Vector3 from = get (), to = new Vector3 (args["x"] as float? ?? from.x, args["y"] as float? ?? from.y, from.z);
			return k => set (Vector3.LerpUnclamped (from, to, k));
		});
		if (args["easetype"] != null) tween.SetEase (Enum.Parse<Ease> (args["easetype"].ToString ().Replace ("ease", ""), true));
		if (args["looptype"] is LoopType loop && loop != LoopType.none) tween.SetLoops (-1, loop == LoopType.pingPong ? DG.Tweening.LoopType.Yoyo : DG.Tweening.LoopType.Restart);
		target.AddComponent<iTween> ().tween = tween;
	}

	void Update () {
		if (!tween.Step ()) Destroy (this);
	}
}
