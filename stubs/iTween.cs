// Small working replacement for iTween, the tweening library: only the colour tweens the scripts
// call, linear. A tween is a script on its target, run by the frame loop.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType
	{
		pingPong
	}

	private Hashtable args;
	private float begin;
	private bool begun;
	private Color from;
	private Color to;

	/// <summary>
	/// Moves the target's material colour toward the "r", "g", "b" and "a" given, after "delay",
	/// over "time" seconds; keys left out stay as they are.
	/// </summary>
	public static void ColorTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.begin = Time.time + Get(args, "delay", 0);
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		ColorTo(target, args);
	}

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		ColorTo(target, new Hashtable() { { "a", alpha }, { "time", time } });
	}

	private static float Get(Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	public virtual void Update()
	{
		if (Time.time < begin)
		{
			return;
		}
		Material material = gameObject.renderer.material;
		if (!begun)
		{
			begun = true;
			from = material.color;
			to = new Color(Get(args, "r", from.r), Get(args, "g", from.g), Get(args, "b", from.b), Get(args, "a", from.a));
		}
		float k = (Time.time - begin) / Get(args, "time", 1);
		bool pingPong = Equals(args["looptype"], LoopType.pingPong);
		if (pingPong)
		{
			// There and back for ever: 0 to 1, then 1 to 0.
			k = 1 - Math.Abs(k % 2 - 1);
		}
		material.color = new Color(Mathf.Lerp(from.r, to.r, k), Mathf.Lerp(from.g, to.g, k), Mathf.Lerp(from.b, to.b, k), Mathf.Lerp(from.a, to.a, k));
		if (!pingPong && k >= 1)
		{
			gameObject.components.Remove(this);
			if (args.ContainsKey("oncomplete"))
			{
				(args["oncompletetarget"] as GameObject ?? gameObject).SendMessage((string) args["oncomplete"]);
			}
		}
	}
}
