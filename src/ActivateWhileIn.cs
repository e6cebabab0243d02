/*
 * Keeps target and its children hidden from the start, and shows them only while some collider is
 * inside this object's trigger.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class ActivateWhileIn : MonoBehaviour
{
	public GameObject target;

	public virtual void Start()
	{
		target.SetActiveRecursively(false);
	}

	public virtual void OnTriggerEnter(Collider collisionInfo)
	{
		target.SetActiveRecursively(true);
	}

	public virtual void OnTriggerExit(Collider collisionInfo)
	{
		target.SetActiveRecursively(false);
	}
}
