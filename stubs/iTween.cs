// Stand-in for the iTween animation library, which no package registry serves: a component added
// to the target that moves its local scale, its position or its colour's alpha (TextMesh or
// SpriteRenderer) to the values given, over "time" seconds of game time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutBack, easeOutElastic }

	string kind;
	Vector3 from, to;
	float duration, elapsed;
	EaseType ease;

	/// <summary>Pairs of a key and its value.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>"x" and "y" of the local scale; a key left out keeps its value.</summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Vector3 scale = target.transform.localScale;
		Tween(target, "scale", scale, new Vector3(Number(args, "x", scale.x), Number(args, "y", scale.y), scale.z), args);
	}

	/// <summary>"x" and "y" of the position; a key left out keeps its value.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3 position = target.transform.position;
		Tween(target, "move", position, new Vector3(Number(args, "x", position.x), Number(args, "y", position.y), position.z), args);
	}

	/// <summary>"alpha" of the colour of the target's TextMesh or SpriteRenderer.</summary>
	public static void FadeTo(GameObject target, Hashtable args)
	{
		TextMesh text = target.GetComponent<TextMesh>();
		float alpha = text ? text.color.a : target.GetComponent<SpriteRenderer>().color.a;
		Tween(target, "fade", new Vector3(alpha, 0, 0), new Vector3(Number(args, "alpha", alpha), 0, 0), args);
	}

	static float Number(Hashtable args, string key, float otherwise) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise; }

	/// <summary>A new tween of a kind replaces the one of that kind running on the target.</summary>
	static void Tween(GameObject target, string kind, Vector3 from, Vector3 to, Hashtable args)
	{
		iTween tween = null;
		foreach (Component c in target.components) {
			if (c is iTween running && running.kind == kind) tween = running;
		}
		if (tween == null) {
			tween = target.AddComponent<iTween>();
			tween.kind = kind;
		}
		tween.from = from;
		tween.to = to;
		tween.duration = Number(args, "time", 1);
		tween.elapsed = 0;
		tween.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
		Vector3 value = from + (to - from) * Eased(t);
		if (kind == "scale") {
			transform.localScale = value;
		}
		else if (kind == "move") {
			transform.position = value;
		}
		else {
			TextMesh text = GetComponent<TextMesh>();
			SpriteRenderer sprite = GetComponent<SpriteRenderer>();
			if (text) text.color = new Color(text.color.r, text.color.g, text.color.b, value.x);
			if (sprite) sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, value.x);
		}
		if (t >= 1) {
			kind = null;
			Destroy(this);
		}
	}

	float Eased(float t)
	{
		switch (ease) {
		case EaseType.easeOutBack:
			t -= 1;
			return t * t * (2.70158f * t + 1.70158f) + 1;
		case EaseType.easeOutElastic:
			return t >= 1 ? 1 : (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3) + 1);
		default:
			return t;
		}
	}
}
