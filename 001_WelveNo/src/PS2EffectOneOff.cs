/*
 * Recolours every ISetColor under this object and plays the root particle system. It then polls
 * every 0.1 s and calls Free once that system is no longer alive. Awake and Update are virtual so
 * subclasses can extend them.
 */
using UnityEngine;

public class PS2EffectOneOff : Effect
{
	private bool startPlay;

	private ParticleSystem _psMain;

	private ISetColor[] _setColors;

	private float timer = 0.1f;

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
		startPlay = true;
	}

	protected virtual void Update()
	{
		timer -= Time.deltaTime;
		if (timer > 0f)
		{
			return;
		}
		timer = 0.1f;
		// IsAlive(true) also counts child systems, so Free waits for every nested emitter to
		// finish.
		if (startPlay && !_psMain.IsAlive(true))
		{
			Free();
			startPlay = false;
		}
	}
}
