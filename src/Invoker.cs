/*
 * Runs an action once after a delay in seconds, using a coroutine on the Invoker singleton, so the
 * wait follows scaled game time.
 */
using System;
using System.Collections;
using UnityEngine;

public class Invoker : Singleton<Invoker>
{
	public void ShowMethodAfterDelay(Action method, float delay)
	{
		StartCoroutine(InvokeAfterDelay(method, delay));
	}

	private IEnumerator InvokeAfterDelay(Action method, float delay)
	{
		yield return new WaitForSeconds(delay);
		method();
	}
}
