/*
 * Update lowers remain by the elapsed time. Do runs the action only when remain is at or below
 * zero, then resets it to the full duration and drops any overshoot.
 */
using System;

/// <summary>
/// 冷却: cd.Update(deltaTime).Do(action), action每隔duration秒最多执行一次(第一次立即执行)
/// </summary>
public class CibaCooldown
{
	float duration;
	float remain;

	public CibaCooldown(float duration)
	{
		this.duration = duration;
	}

	public CibaCooldown Update(float deltaTime)
	{
		remain -= deltaTime;
		return this;
	}

	public void Do(Action action)
	{
		if (remain <= 0)
		{
			remain = duration;
			action();
		}
	}
}
