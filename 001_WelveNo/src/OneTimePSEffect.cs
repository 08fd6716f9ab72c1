/*
 * Tints the particle system's start colour, keeping its alpha, and starts it without looping.
 * Update then calls Free once the system reports it is stopped.
 */
using UnityEngine;

public class OneTimePSEffect : Effect
{
	public bool useTeamColor = true;

	private bool startPlay;

	private void Awake()
	{
	}

	public override void Init(Color color)
	{
		ParticleSystem.MainModule main = GetComponent<ParticleSystem>().main;
		if (useTeamColor)
		{
			ParticleSystem.MinMaxGradient startColor = GetComponent<ParticleSystem>().main.startColor;
			startColor.color = CibaColor.Alpha(color, startColor.color.a);
			main.startColor = startColor;
		}
		// A looping system would never reach isStopped, so Free would never be called.
		main.loop = false;
		GetComponent<ParticleSystem>().Play();
		startPlay = true;
	}

	private void Update()
	{
		if (startPlay && GetComponent<ParticleSystem>().isStopped)
		{
			Free();
			startPlay = false;
		}
	}
}
