/*
 * Bobs this object up and down by up to r around its starting height, following the sine of a
 * phase that grows at rate radians per second.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class Wobble2 : MonoBehaviour
{
	public float rate;
	private float t;
	public float r;
	private float iy;
	public Wobble2()
	{
		rate = 1;
		r = 1;
	}

	public virtual void Start()
	{
		iy = transform.position.y;
	}

	public virtual void Update()
	{
		t += rate * Time.deltaTime;
		Vector3 p = transform.position;
		p.y = iy + r * Mathf.Sin(t);
		transform.position = p;
	}
}
