/*
 * Moves this object in a horizontal circle of radius r around its starting x and z. The phase
 * advances rate radians per second, so one loop takes 2π/rate seconds.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class Wobble : MonoBehaviour
{
	public float rate;
	private float t;
	public float r;
	private float ix;
	private float iz;
	public Wobble()
	{
		rate = 1;
		r = 1;
	}

	public virtual void Start()
	{
		ix = transform.position.x;
		iz = transform.position.z;
	}

	public virtual void Update()
	{
		t += rate * Time.deltaTime;
		Vector3 p = transform.position;
		p.x = ix + r * Mathf.Sin(t);
		p.z = iz + r * Mathf.Cos(t);
		transform.position = p;
	}
}
