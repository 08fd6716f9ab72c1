/*
 * A MonoBehaviour base that runs an Action through a coroutine after a delay, then again at a
 * fixed interval.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CibaMonoBehaviour : MonoBehaviour
{
	public CibaMonoBehaviour()
	{
	}

	public void StartActionCoroutine(Action action, float delay, float interval, int loop = 0)
	{
		StartCoroutine (_StartTask (action, delay, interval, loop));
	}

	public void StartActionCoroutine(Action action, float delay)
	{
		StartCoroutine (_StartTask (action, delay, 0f, 1));
	}

	/// <summary>
	/// A loop above zero caps the number of runs: loop 3 calls the action at delay, delay+interval
	/// and delay+2×interval. A loop of 0 or less repeats until the coroutine is stopped.
	/// </summary>
	IEnumerator _StartTask(Action action, float delay, float interval, int loop)
	{
		yield return new WaitForSeconds (delay);
		int count = 0;

		while (true) {
			action ();

			if (loop > 0) {
				count++;
				if (count >= loop) {
					break;
				}
			}

			yield return new WaitForSeconds (interval);
		}
	}
}
