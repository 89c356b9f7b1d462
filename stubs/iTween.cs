// Stand-in for the iTween tweening library (not its code): ScaleTo, MoveTo and FadeTo move a
// GameObject's scale, position or material alpha to a target over "time" seconds of game time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeOutBack, easeOutElastic }

	string kind;
	Vector3 from, to;
	float duration = 1f, elapsed;
	EaseType ease = EaseType.linear;

	/// <summary>Pairs of key and value; keys match whatever their case.</summary>
	public static Hashtable Hash(params object[] args) {
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		return table;
	}

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", target.transform.localScale, args); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", target.transform.position, args); }

	public static void FadeTo(GameObject target, Hashtable args) {
		float alpha = target.renderer.material.color.a;
		Launch(target, "fade", new Vector3(alpha, 0f, 0f), new Hashtable { { "x", args["alpha"] }, { "time", args["time"] } });
	}

	// A new tween of a kind replaces the one running on the same object, unless that one heads to the same place.
	static void Launch(GameObject target, string kind, Vector3 start, Hashtable args) {
		Vector3 to = args.ContainsKey("position") ? (Vector3)args["position"] : start;
		if (args.ContainsKey("x"))
			to.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y"))
			to.y = Convert.ToSingle(args["y"]);
		foreach (iTween running in target.GetComponents<iTween>())
			if (running.kind == kind) {
				if (running.to == to)
					return;
				Destroy(running);
			}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.from = start;
		tween.to = to;
		if (args.ContainsKey("time"))
			tween.duration = Convert.ToSingle(args["time"]);
		if (args.ContainsKey("easetype"))
			tween.ease = (EaseType)Enum.Parse(typeof(EaseType), args["easetype"].ToString());
	}

	void Update() {
		elapsed += Time.deltaTime;
		float t = Mathf.Clamp01(elapsed / duration);
		Vector3 value = from + (to - from) * Ease(t);
		if (kind == "scale")
			transform.localScale = value;
		else if (kind == "move")
			transform.position = value;
		else {
			Color c = renderer.material.color;
			c.a = value.x;
			renderer.material.color = c;
		}
		if (t >= 1f)
			Destroy(this);
	}

	float Ease(float t) {
		if (ease == EaseType.easeOutBack) {
			const float s = 1.70158f;
			t -= 1f;
			return t * t * ((s + 1f) * t + s) + 1f;
		}
		if (ease == EaseType.easeOutElastic && t > 0f && t < 1f)
			return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.075f) * 2f * Mathf.PI / 0.3f) + 1f;
		return t;
	}
}
