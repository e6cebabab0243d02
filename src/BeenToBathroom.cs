/*
 * When any collider enters this trigger, the ShowerEnter on the object named showertrigger is told
 * to run tryurinate, looked up by name.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class BeenToBathroom : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider collisionInfo)
	{
		UnityRuntimeServices.Invoke(GameObject.Find("showertrigger").GetComponent(typeof(ShowerEnter)), "tryurinate", new object[0], typeof(MonoBehaviour));
	}
}
