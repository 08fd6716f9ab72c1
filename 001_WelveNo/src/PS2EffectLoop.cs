/*
 * Passes the Init colour to every ISetColor under this object and starts the root particle system.
 * It adds no stop or free logic of its own.
 */
using UnityEngine;

public class PS2EffectLoop : Effect
{
	private ParticleSystem _psMain;

	private ISetColor[] _setColors;

	protected virtual void Awake()
	{
		_setColors = GetComponentsInChildren<ISetColor>();
		_psMain = GetComponent<ParticleSystem>();
	}

	public override void Init(Color color)
	{
		for (int i = 0; i < _setColors.Length; i++)
		{
			_setColors[i].SetColor(color);
		}
		_psMain.Play();
	}
}
