/*
 * While a collider is inside this trigger, atwindow is set on the FadeIn of screenfadecontrol,
 * which makes FadeIn brighten windowlayer.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class WindowShine : MonoBehaviour
{
	public GameObject screenfadecontrol;

	public virtual void OnTriggerEnter(Collider collisionInfo)
	{
		RuntimeServices.SetProperty(screenfadecontrol.GetComponent(typeof(FadeIn)), "atwindow", true);
	}

	public virtual void OnTriggerExit(Collider collisionInfo)
	{
		RuntimeServices.SetProperty(screenfadecontrol.GetComponent(typeof(FadeIn)), "atwindow", false);
	}

	public virtual void Update()
	{
	}
}
