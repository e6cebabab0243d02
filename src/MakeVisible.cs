/*
 * On trigger entry, shows target at zero alpha, fades it to fully opaque over half a second, then
 * deactivates this trigger object.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class MakeVisible : MonoBehaviour
{
	public GameObject target;

	public virtual void OnTriggerEnter(Collider collisionInfo)
	{
		target.SetActiveRecursively(true);
		Color color = target.renderer.material.color;
		color.a = 0;
		target.renderer.material.color = color;
		iTween.FadeTo(target, 1, 0.5f);
		gameObject.SetActiveRecursively(false);
	}
}
