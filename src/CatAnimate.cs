/*
 * Animates by flipping between two objects: every rate seconds (0.4 by default) the frame flag
 * flips, and exactly one of f1 and f2 is active.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class CatAnimate : MonoBehaviour
{
	public GameObject f1;
	public GameObject f2;
	private float t;
	public float rate;
	private bool frame;
	public CatAnimate()
	{
		rate = 0.4f;
	}

	public virtual void Start()
	{
		t = 0;
		frame = false;
		updateFrame();
	}

	public virtual void updateFrame()
	{
		if (frame)
		{
			f1.active = true;
			f2.active = false;
		}
		else
		{
			f1.active = false;
			f2.active = true;
		}
	}

	public virtual void Update()
	{
		t += Time.deltaTime;
		if (t > rate)
		{
			// Resetting to zero drops any time that overshot rate.
			t = 0;
			frame = !frame;
			updateFrame();
		}
	}
}
