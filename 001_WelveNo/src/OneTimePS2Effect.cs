/*
 * Recolours child PSColor components unless useFactionColor is off, starts the root particle
 * system, and calls Free once that system is no longer alive.
 */
using UnityEngine;

public class OneTimePS2Effect : Effect
{
	private bool startPlay;

	public bool useFactionColor = true;

	private ParticleSystem _psMain;

	private PSColor[] _ps;

	private float timer = 0.1f;

	private void Awake()
	{
		_psMain = GetComponent<ParticleSystem>();
		_ps = GetComponentsInChildren<PSColor>();
	}

	public override void Init(Color color)
	{
		if (useFactionColor)
		{
			for (int i = 0; i < _ps.Length; i++)
			{
				_ps[i].SetColor(color);
			}
		}
		_psMain.Play();
		startPlay = true;
	}

	private void Update()
	{
		// Liveness is checked only every 0.1 s. startPlay prevents Free from being called before
		// Init or more than once per play.
		timer -= Time.deltaTime;
		if (timer > 0f)
		{
			return;
		}
		timer = 0.1f;
		if (startPlay && !_psMain.IsAlive())
		{
			Free();
			startPlay = false;
		}
	}
}
