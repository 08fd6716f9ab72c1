/*
 * Init only recolours the ISetColor children. Play and Stop drive the root system and its
 * children. Stop uses StopEmitting, so existing particles live out their lifetime.
 */
using UnityEngine;

public class PS2EffectPlay : Effect
{
	private ParticleSystem _psMain;

	private ISetColor[] _setColors;

	private void Awake()
	{
		_setColors = GetComponentsInChildren<ISetColor>();
		_psMain = GetComponent<ParticleSystem>();
	}

	public override void Play()
	{
		_psMain.Play(true);
	}

	public override void Stop()
	{
		_psMain.Stop(true, ParticleSystemStopBehavior.StopEmitting);
	}

	public override void Init(Color color)
	{
		for (int i = 0; i < _setColors.Length; i++)
		{
			_setColors[i].SetColor(color);
		}
	}
}
