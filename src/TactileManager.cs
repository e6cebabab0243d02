/*
 * Shows a full-screen examine image for each touched spot, once per name. Touch calls dorun with a
 * name. When the manager is enabled, no display is running and the name is new, dorun marks the
 * name, freezes the player, loads the texture of that name into imagemat, and shows altcam for
 * seven seconds before restoring control. The name floor is never marked, and it starts the ending
 * only after more than seven names have been seen.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class TactileManager : MonoBehaviour
{
	public GameObject altcam;
	public GameObject altcam2;
	public int count;
	public bool myenabled;
	public Material imagemat;
	private object visited;
	private bool running;
	private bool flooron;

	public virtual void Start()
	{
		flooron = false;
		myenabled = false;
		running = false;
		visited = new Hashtable();
		count = 0;
	}

	public virtual IEnumerator dorun(string s)
	{
		// running stops a second touch from overlapping the seven-second display, and myenabled
		// stays false until ShowerEnter calls enable.
		if (running)
		{
			yield break;
		}
		if (!myenabled)
		{
			yield break;
		}
		if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(this, "visited", new object[1] { s }), true))
		{
			yield break;
		}
		if (s == "floor")
		{
			if (flooron)
			{
				tryrunfloor();
			}
			yield break;
		}
		RuntimeServices.SetSlice(this, "visited", new object[2] { s, true });
		running = true;
		count++;
		// The eighth distinct name sets flooron, because count goes from 7 to 8 here.
		if (count > 7)
		{
			flooron = true;
			Debug.Log("COUNT: " + count);
		}
		RuntimeServices.SetProperty(GameObject.Find("player").GetComponent(typeof(CharacterMotor)), "canControl", false);
		imagemat.mainTexture = (Texture) Resources.Load(s, typeof(Texture2D));
		UnityRuntimeServices.Invoke(GameObject.Find("MainCameraupper").GetComponent(typeof(AudioSource)), "PlayOneShot", new object[1] { Resources.Load("music/examine", typeof(AudioClip)) }, typeof(MonoBehaviour));
		altcam.active = true;
		yield return new WaitForSeconds(7f);
		altcam.active = false;
		RuntimeServices.SetProperty(GameObject.Find("player").GetComponent(typeof(CharacterMotor)), "canControl", true);
		running = false;
	}

	private void tryrunfloor()
	{
		altcam2.active = true;
		RuntimeServices.SetProperty(GameObject.Find("player").GetComponent(typeof(CharacterMotor)), "canControl", false);
		UnityRuntimeServices.Invoke(GameObject.Find("MainCameraupper").GetComponent(typeof(AudioSource)), "PlayOneShot", new object[1] { Resources.Load("music/end", typeof(AudioClip)) }, typeof(MonoBehaviour));
	}

	public virtual void enable()
	{
		myenabled = true;
	}

	public virtual void Update()
	{
	}
}
