/*
 * Makes this light's intensity swing between 4 and 6 as a cosine of time, with one full cycle
 * every duration seconds.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class Lightchange : MonoBehaviour
{
	public float duration;
	public Lightchange()
	{
		duration = 1f;
	}

	public virtual void Update()
	{
		float phi = Time.time / duration * 2 * Mathf.PI;
		light.intensity = Mathf.Cos(phi) + 5;
	}
}
