/*
 * Runs the opening sequence: this object's alpha fades to zero over three seconds, and then the
 * player's CharacterMotor gets control. Eight seconds after start, the two bedroomste objects
 * flicker, the alternate collision set is swapped for the normal ones, and the player is put back
 * at the starting x and z. Every frame, windowlayer's alpha also eases toward 0.7 or 0, depending
 * on atwindow, which WindowShine sets from its trigger.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class FadeIn : MonoBehaviour
{
	public GameObject p;
	public GameObject collisionalt;
	public GameObject collisionnorm;
	public GameObject collisionaltkitchen;
	public GameObject bedroomste1;
	public GameObject bedroomste2;
	public GameObject bedroomsophie;
	public GameObject bedroomterry;
	public GameObject kitchen;
	public GameObject bathroom;
	public GameObject hallway1;
	public GameObject hallway2;
	public GameObject livingroom;
	private float ox;
	private float oz;
	private bool atwindow;
	public GameObject windowlayer;
	public float windowshinespeed;
	private float flickerrate;
	public FadeIn()
	{
		windowshinespeed = 0.9f;
		flickerrate = 0.2f;
	}

	public virtual IEnumerator Start()
	{
		atwindow = false;
		// Only the horizontal position is saved, so the player's height is left as it is when
		// onNextStage moves the player back.
		ox = p.transform.position.x;
		oz = p.transform.position.z;
		// ondone is called by name when the fade finishes, so renaming it stops control from being
		// handed back.
		iTween.FadeTo(gameObject, new Hashtable() { { "a", 0 }, { "time", 3 }, { "oncompletetarget", gameObject }, { "oncomplete", "ondone" } });
		collisionalt.SetActiveRecursively(true);
		// The flicker starts five seconds after the three-second fade ends.
		yield return new WaitForSeconds(8f);
		StartCoroutine(onNextStage());
	}

	private void ondone()
	{
		RuntimeServices.SetProperty(p.GetComponent(typeof(CharacterMotor)), "canControl", true);
	}

	public virtual void Update()
	{
		if (atwindow)
		{
			Color color = windowlayer.renderer.material.color;
			color.a = Mathf.Lerp(color.a, 0.7f, windowshinespeed * Time.deltaTime);
			windowlayer.renderer.material.color = color;
		}
		else
		{
			Color color = windowlayer.renderer.material.color;
			color.a = Mathf.Lerp(color.a, 0, windowshinespeed * Time.deltaTime);
			windowlayer.renderer.material.color = color;
		}
	}

	private IEnumerator onNextStage()
	{
		bedroomste1.SetActiveRecursively(true);
		bedroomste2.SetActiveRecursively(false);
		// Six waits of flickerrate (0.2 s) make the flicker last about 1.2 s, and it ends with
		// bedroomste1 shown.
		yield return new WaitForSeconds(flickerrate);
		bedroomste1.SetActiveRecursively(false);
		bedroomste2.SetActiveRecursively(true);
		yield return new WaitForSeconds(flickerrate);
		bedroomste1.SetActiveRecursively(true);
		bedroomste2.SetActiveRecursively(false);
		yield return new WaitForSeconds(flickerrate);
		bedroomste1.SetActiveRecursively(false);
		bedroomste2.SetActiveRecursively(true);
		yield return new WaitForSeconds(flickerrate);
		bedroomste1.SetActiveRecursively(true);
		bedroomste2.SetActiveRecursively(false);
		yield return new WaitForSeconds(flickerrate);
		bedroomste1.SetActiveRecursively(false);
		bedroomste2.SetActiveRecursively(true);
		yield return new WaitForSeconds(flickerrate);
		bedroomste1.SetActiveRecursively(true);
		bedroomste2.SetActiveRecursively(false);
		collisionalt.SetActiveRecursively(false);
		collisionnorm.SetActiveRecursively(true);
		collisionaltkitchen.SetActiveRecursively(true);
		Vector3 pos = p.transform.position;
		pos.x = ox;
		pos.z = oz;
		p.transform.position = pos;
	}
}
