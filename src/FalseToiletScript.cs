/*
 * When a collider enters this trigger, the player is frozen, kitchen and kitchenalt flicker, and
 * then kitchen and kitchengeom stay on and control returns to the player.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class FalseToiletScript : MonoBehaviour
{
	public GameObject kitchen;
	public GameObject kitchenalt;
	public GameObject kitchengeom;
	public GameObject kitchengeomalt;
	public GameObject player;
	private float flickerrate;
	public FalseToiletScript()
	{
		flickerrate = 0.2f;
	}

	public virtual IEnumerator OnTriggerEnter(Collider collisionInfo)
	{
		RuntimeServices.SetProperty(player.GetComponent(typeof(CharacterMotor)), "canControl", false);
		int i = 0;
		// Five passes with two 0.2 s waits each give about two seconds of flicker.
		while (i < 5)
		{
			kitchen.SetActiveRecursively(true);
			kitchenalt.SetActiveRecursively(false);
			yield return new WaitForSeconds(flickerrate);
			kitchen.SetActiveRecursively(false);
			kitchenalt.SetActiveRecursively(true);
			yield return new WaitForSeconds(flickerrate);
			i++;
		}
		// The whole sequence runs again on every entry, because nothing records that it has
		// already run.
		kitchen.SetActiveRecursively(true);
		kitchenalt.SetActiveRecursively(false);
		kitchengeom.SetActiveRecursively(true);
		kitchengeomalt.SetActiveRecursively(false);
		RuntimeServices.SetProperty(player.GetComponent(typeof(CharacterMotor)), "canControl", true);
	}
}
