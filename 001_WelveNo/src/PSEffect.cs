/*
 * Tints the particle system's start colour with the given colour, keeping its existing alpha, and
 * plays it.
 */
using UnityEngine;

public class PSEffect : Effect
{
	private void Awake()
	{
	}

	public override void Init(Color color)
	{
		ParticleSystem.MinMaxGradient startColor = GetComponent<ParticleSystem>().main.startColor;
		startColor.color = CibaColor.Alpha(color, startColor.color.a);
		// MainModule points at the system itself, so setting startColor on this local changes the
		// system.
		ParticleSystem.MainModule main = GetComponent<ParticleSystem>().main;
		main.startColor = startColor;
		GetComponent<ParticleSystem>().Play();
	}
}
