/*
 * Sets a random local Z rotation, 0 to 360 degrees, at start.
 */
using System;
using UnityEngine;

public class StartingRotation : MonoBehaviour
{
	private void Start()
	{
		base.transform.localEulerAngles = new Vector3(0f, 0f, UnityEngine.Random.Range(0f, 360f));
	}
}
