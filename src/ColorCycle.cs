/*
 * Fades this object's colour to white over ten seconds and back again, repeating indefinitely with
 * an iTween ping-pong loop.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class ColorCycle : MonoBehaviour
{
	public virtual void Start()
	{
		iTween.ColorTo(gameObject, new Hashtable() { { "r", 1 }, { "g", 1 }, { "b", 1 }, { "time", 10 }, { "looptype", iTween.LoopType.pingPong } });
	}
}
