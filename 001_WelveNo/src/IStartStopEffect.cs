/*
 * An effect that callers can start and stop on demand.
 */
using UnityEngine;

public interface IStartStopEffect
{
	void StopEffect();
	void StartEffect();
}
