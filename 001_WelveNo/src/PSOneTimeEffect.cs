/*
 * Init ignores the colour and only starts the attached particle system.
 */
using UnityEngine;

public class PSOneTimeEffect : Effect
{
	private void Awake()
	{
	}

	public override void Init(Color color)
	{
		GetComponent<ParticleSystem>().Play();
	}
}
