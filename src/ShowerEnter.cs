/*
 * Drives the shower scene and tracks whether the urinate effect has played. Entering the trigger
 * starts the shower particles. The first entry also freezes the player, switches the camera's
 * audio to music/s1, plays the effect and fades showeroverlay in and out. Thirteen seconds later
 * it restores control and enables TactileManager. tryurinate, called from BeenToBathroom, plays
 * the effect with an extra sound, and the urinated flag lets only one of the two paths play it.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class ShowerEnter : MonoBehaviour
{
	public GameObject shower;
	public GameObject showeroverlay;
	public bool triggered;
	private bool urinated;

	public virtual void Start()
	{
		triggered = false;
		urinated = false;
	}

	public virtual IEnumerator OnTriggerEnter(Collider collisionInfo)
	{
		shower.particleEmitter.emit = true;
		if (!triggered)
		{
			// This is set before the first yield, so entries during the sequence only restart the
			// particles.
			triggered = true;
			RuntimeServices.SetProperty(GameObject.Find("player").GetComponent(typeof(CharacterMotor)), "canControl", false);
			RuntimeServices.SetProperty(GameObject.Find("MainCameraupper").GetComponent(typeof(AudioSource)), "clip", Resources.Load("music/s1", typeof(AudioClip)));
			UnityRuntimeServices.Invoke(GameObject.Find("MainCameraupper").GetComponent(typeof(AudioSource)), "Play", new object[0], typeof(MonoBehaviour));
			tryurinateinshower();
			// Both fades start now: the overlay rises to 0.764 alpha from 4 s to 7 s, then fades
			// out from 7 s to 10 s.
			iTween.FadeTo(showeroverlay, new Hashtable() { { "delay", 4 }, { "a", 0.764f }, { "time", 3 } });
			iTween.FadeTo(showeroverlay, new Hashtable() { { "delay", 7 }, { "a", 0 }, { "time", 3 } });
			yield return new WaitForSeconds(10f);
			shower.particleEmitter.emit = false;
			yield return new WaitForSeconds(3f);
			RuntimeServices.SetProperty(GameObject.Find("player").GetComponent(typeof(CharacterMotor)), "canControl", true);
			UnityRuntimeServices.Invoke(GameObject.Find("Tactiles").GetComponent(typeof(TactileManager)), "enable", new object[0], typeof(MonoBehaviour));
		}
	}

	public virtual void tryurinate()
	{
		if (urinated)
		{
			return;
		}
		UnityRuntimeServices.Invoke(GameObject.Find("MainCameraupper").GetComponent(typeof(AudioSource)), "PlayOneShot", new object[1] { Resources.Load("music/nocontrol", typeof(AudioClip)) }, typeof(MonoBehaviour));
		urinated = true;
		GameObject.Find("urinateeffect").animation.Play();
	}

	public virtual void tryurinateinshower()
	{
		if (urinated)
		{
			return;
		}
		urinated = true;
		GameObject.Find("urinateeffect").animation.Play();
	}

	public virtual void OnTriggerExit(Collider collisionInfo)
	{
		shower.particleEmitter.emit = false;
	}
}
