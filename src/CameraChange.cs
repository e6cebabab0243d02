/*
 * Each frame, the player camera eases toward one of two marker cameras: the side marker while a
 * collider is inside this trigger, and the top marker otherwise. Entering and leaving also switch
 * the horizontal property on the player's FPSInputController, so the input mode and the view
 * change together.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class CameraChange : MonoBehaviour
{
	public Camera playercamera;
	public Camera topmarker;
	public Camera sidemarker;
	public GameObject player;
	private bool inside;
	public float cameraspeed;
	public CameraChange()
	{
		cameraspeed = 0.8f;
	}

	public virtual void Start()
	{
		inside = false;
	}

	public virtual void OnTriggerEnter(Collider collisionInfo)
	{
		inside = true;
		RuntimeServices.SetProperty(player.GetComponent(typeof(FPSInputController)), "horizontal", true);
	}

	public virtual void OnTriggerExit(Collider collisionInfo)
	{
		inside = false;
		RuntimeServices.SetProperty(player.GetComponent(typeof(FPSInputController)), "horizontal", false);
	}

	public virtual void Update()
	{
		if (inside)
		{
			// The blend factor is speed times frame time, so each frame closes a fraction of the
			// remaining gap. For example, 0.8 × 0.02 s moves it 1.6% of the way, and the motion
			// slows as the camera nears the marker.
			playercamera.transform.position = Vector3.Lerp(playercamera.transform.position, sidemarker.transform.position, cameraspeed * Time.deltaTime);
			playercamera.transform.rotation = Quaternion.Slerp(playercamera.transform.rotation, sidemarker.transform.rotation, cameraspeed * Time.deltaTime);
		}
		else
		{
			playercamera.transform.position = Vector3.Lerp(playercamera.transform.position, topmarker.transform.position, cameraspeed * Time.deltaTime);
			playercamera.transform.rotation = Quaternion.Slerp(playercamera.transform.rotation, topmarker.transform.rotation, cameraspeed * Time.deltaTime);
		}
	}
}
