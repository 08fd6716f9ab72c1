/*
 * Runs callbacks at fixed intervals from an Update call made every frame, keeping one last-run
 * time per integer slot so that one executor can drive several timers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 可以在Update接口设置slot
/// </summary>
public class CibaRepeatExecutor
{
	private List<float> _execTime = new List<float>();
	bool _unscaledTime;

	public CibaRepeatExecutor(bool unscaledTime = false)
	{
		_unscaledTime = unscaledTime;
	}

	public void Touch()
	{ Touch (0); }

	public void Touch(int slot)
	{
		while (slot >= _execTime.Count) {
			_execTime.Add(-1f);
		}
		_execTime [slot] = _unscaledTime ? Time.unscaledTime : Time.time;
	}
	
	public void Update(float interval, Action action)
	{ Update(interval, 0, action); }

	public void Update(float interval, int slot, Action action)
	{
		while (slot >= _execTime.Count) {
			_execTime.Add(-1f);
		}
		float curTime = _unscaledTime ? Time.unscaledTime : Time.time;
		// A slot still at -1 only starts its clock on its first Update, so its action first runs
		// one interval later.
		if (_execTime [slot] < 0) {
			_execTime [slot] = curTime;
		}
		else if (interval <= 0f) {
			action();
			_execTime [slot] = curTime;
		}
		else {
			// Catches up one call per whole interval: last run 0, interval 1 and now 3.5 run the
			// action three times and leave 3.
			while (_execTime[slot] + interval < curTime) {
				_execTime[slot] += interval;
				action();
			}
		}
	}
}
