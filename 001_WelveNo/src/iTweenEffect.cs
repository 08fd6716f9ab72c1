/*
 * Runs a group of iTween animations and frees itself when all have finished. Init broadcasts
 * MC_Play with a shared Counter to this object and its children, and each started tween adds one
 * to it. Update calls Free once the count is back to zero.
 */
using UnityEngine;

internal class iTweenEffect : Effect
{
	public class Counter
	{
		public int count;
	}

	private bool isStart;

	protected Counter counter = new Counter();

	public override void Init(Color color)
	{
		// Stops this object's running tweens and zeroes the counter so a replay starts clean.
		iTween.Stop(gameObject);
		counter.count = 0;
		BroadcastMessage("MC_Play", counter, SendMessageOptions.DontRequireReceiver);
		isStart = true;
	}

	private void Update()
	{
		if (isStart && counter.count <= 0)
		{
			Free();
			isStart = false;
		}
	}
}
