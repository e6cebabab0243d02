/*
 * Slides this object along negative z at movespeed units per second, and loads scene index 1 once
 * z drops below -8.2.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class MoveDown : MonoBehaviour
{
	public float movespeed;
	public MoveDown()
	{
		movespeed = 0.001f;
	}

	public virtual void Update()
	{
		if (transform.position.z < -8.2f)
		{
			Application.LoadLevel(1);
		}
		else
		{
			Vector3 p = transform.position;
			p.z -= Time.deltaTime * movespeed;
			transform.position = p;
		}
	}
}
