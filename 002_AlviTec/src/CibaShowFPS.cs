/*
 * Holds the constants and counters for a frame-rate readout: a half-second period, a frame count,
 * the time the period ends and the last rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class CibaShowFPS : MonoBehaviour
{
    const float  fpsMeasurePeriod = 0.5f;

	private int  m_FpsAccumulator = 0;
	private float m_FpsNextPeriod = 0;
	private int m_CurrentFps;
	const string display = "{0} FPS";
}
