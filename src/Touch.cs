/*
 * When any collider enters this trigger, this object's target name is passed to
 * TactileManager.dorun on the object named Tactiles.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class Touch : MonoBehaviour
{
	public string target;

	public virtual void OnTriggerEnter(Collider collisionInfo)
	{
		UnityRuntimeServices.Invoke(GameObject.Find("Tactiles").GetComponent(typeof(TactileManager)), "dorun", new object[1] { target }, typeof(MonoBehaviour));
	}
}
