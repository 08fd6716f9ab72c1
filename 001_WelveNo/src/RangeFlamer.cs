/*
 * Runs a flame weapon that damages targets in a cone in front of the object for a set duration.
 * Attack arms the timers and starts the particle system. Update spends the first 0.1 s growing
 * without dealing damage, then calls _TakeAttack each frame and counts down the duration, ending
 * early when _TakeAttack returns false. _TakeAttack samples targets every 0.1 s with a circle cast
 * and an arc test, hitting shields on every sample and other targets at the AttackInfo's dsc
 * interval. EndAttack, which also runs on disable, clears the timers and stops the particles.
 */
using UnityEngine;

/// <summary>
/// 视线范围武器
/// </summary>
public class RangeFlamer : MonoBehaviour, IBullet
{
	public virtual void OnFree()
	{
	}

	public virtual void Free()
	{
		OnFree();
	}
	//---------------------------v2
	AttackInfo m_Info;
	/// <summary>
	/// Set by OnInit or Init. Attack and _TakeAttack read it, so one of these must run before
	/// attacking.
	/// </summary>
	Unit m_myUnit;
	bool m_AttackInStarting;
	float m_AttackTimer;
	float m_GrowthTimer;
	const float GROWTH_TIME = 0.1f;
	protected int m_Faction;
	ParticleSystem m_PS;
	float _detectTimer;
	float distance;
	/// <summary>
	/// Time since any target was last seen inside the arc. More than 0.5 s without one ends the
	/// attack.
	/// </summary>
	float _attackBreakTimer;
	RaycastHit2D[] _hits = new RaycastHit2D[Const.CAST_HIT_CACHE_COUNT];
	/// <summary>
	/// Runs parallel to _hits and marks which cast results lie inside the arc for the current
	/// sample.
	/// </summary>
	bool[] _inArc = new bool[512];
	public void OnInit(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo info)
	{
		m_myUnit = fromUnit;
	}

	public void OnNew(Model model, InfoBullet infoBullet, int faction)
	{
		m_PS = transform.Find("FlamePS").GetComponent<ParticleSystem>();
		distance = infoBullet.param.GetFloat("distance", 0);
		m_Faction = faction;
		m_AttackTimer = 0;
		m_AttackInStarting = false;

		_dscTimer = 0f;

		var c = Common.factions[faction].mainColor;
		var m = m_PS.main;
		var sc = m.startColor;
		// The faction color is blended halfway to white while keeping the particle's existing
		// alpha.
		sc.color = Color.Lerp(c, Color.white, whiteLerpWhenUseFactionColor).Alpha(sc.color.a);
		m.startColor = sc;
	}

	public void Init(Unit unit)
	{
		this.OnInit(Vector3.zero, Vector3.zero, unit, -1, null);
	}

	public void SetColor(Color color)
	{
		var m = m_PS.main;
		var sc = m.startColor;
		sc.color = Color.Lerp(color, Color.white, 0.5f).Alpha(sc.color.a);
		m.startColor = sc;
	}

	void OnEnable()
	{
		m_AttackTimer = 0;
	}

	void OnDisable()
	{
		EndAttack();
	}

	void Update()
	{
		if (Common.pause)
		{
			return;
		}
		// A timer at zero means the weapon is idle; nothing runs until Attack sets it.
		if (m_AttackTimer <= 0)
		{
			return;
		}
		_attackBreakTimer += Time.deltaTime;
		if (m_AttackInStarting)
		{
			m_GrowthTimer -= Time.deltaTime;
			if (m_GrowthTimer <= 0)
			{
				m_GrowthTimer = 0;
				m_AttackInStarting = false;
			}
		}
		else
		{
			if (m_AttackTimer > 0)
			{
				// The duration counts down only on frames where _TakeAttack succeeds, and a false
				// result ends the attack at once.
				if (_TakeAttack())
				{
					m_AttackTimer -= Time.deltaTime;
					if (m_AttackTimer <= 0)
					{
						EndAttack();
					}
				}
				else
				{
					EndAttack();
				}
			}
			else
			{
				EndAttack();
			}
		}
	}

	public void EndAttack()
	{
		m_AttackTimer = 0f;
		m_AttackInStarting = false;
		if (!m_PS.isStopped)
		{
			m_PS.Stop();
		}
	}

	public bool IsAttacking()
	{
		return (m_AttackTimer > 0);
	}

	float _duration;
	float _attackArc;
	public void Attack(AttackInfo info, float duration, float attackArc)
	{
		if (!m_myUnit.isValid)
		{
			return;
		}

		_attackBreakTimer = 0f;

		m_Info = info;
		m_GrowthTimer = GROWTH_TIME;
		_duration = duration;
		_attackArc = attackArc;
		m_AttackTimer = duration;
		m_AttackInStarting = true;
		m_PS.Play();

		_dscTimer = 0;
		_detectTimer = 0;
	}

	AttackUtils.AttackRangeFilter m_Filter = new AttackUtils.AttackRangeFilter();
	TargetPick _targetPick = new TargetPick();
	float _dscTimer;
	const float whiteLerpWhenUseFactionColor = 0.5f;
	bool _TakeAttack()
	{
		if (m_myUnit == null)
		{
			return false;
		}

		_detectTimer -= Time.deltaTime;
		_dscTimer -= Time.deltaTime;
		if (_detectTimer > 0f)
		{
			return true;
		}
		// Adding instead of assigning keeps a steady 0.1 s cadence even when a frame overshoots.
		_detectTimer += GROWTH_TIME;

		var up = transform.up;
		m_Filter.Clear();
		// A zero direction makes the cast an overlap test of radius distance against the opposing
		// units' layer mask.
		var hitCount = Physics2D.CircleCastNonAlloc(transform.position, distance, Vector2.zero, _hits, float.PositiveInfinity, LayerManager.GetLayer(m_myUnit).oppUnitMask);
		bool hitSome = false;
		for (int i = 0; i < hitCount; i++)
		{
			var toPos = VSUtils.V2toV3(_hits[i].point) - transform.position;
			// A hit counts when its angle from transform.up is under half of _attackArc. An arc of
			// 60 accepts points within 30 degrees.
			_inArc[i] = Mathf.Abs(Vector3.Angle(up, toPos)) < _attackArc / 2f;
		}
		_targetPick.Clear();
		for (int i = 0; i < hitCount; i++)
		{
			if (!_inArc[i])
			{
				continue;
			}
			hitSome = true;
			if (_targetPick.From(ref _hits[i]))
			{
				// This first pass damages only hits that resolve to a shield, on every 0.1 s
				// sample.
				_targetPick.ToShield();
				if (_targetPick.shield != null)
				{
					if (m_Filter.Test(_targetPick))
					{
						m_Info.AttackOn(_targetPick, transform.position, m_myUnit, m_Faction);
					}
				}
			}
		}
		// Hits outside the arc don't count as seen, so they don't reset the break timer.
		if (!hitSome)
		{
			if (_attackBreakTimer > 0.5f)
				return false;
		}
		else
		{
			_attackBreakTimer = 0;
		}

		if (_dscTimer > 0f)
		{
			return true;
		}
		// Non-shield damage follows the dsc interval but is checked only on samples. With dsc 0.3,
		// it applies on the first sample at or after each 0.3 s mark.
		_dscTimer += m_Info.dsc;
		for (int i = 0; i < hitCount; i++)
		{
			if (!_inArc[i])
			{
				continue;
			}
			if (_targetPick.From(ref _hits[i]))
			{
				_targetPick.ToShield();
				if (_targetPick.shield != null)
				{
					// Shields were already handled in the first pass. Units covered by another
					// unit's shield are skipped as well.
					continue;
				}

				var ownerUnit = _targetPick.ownUnit;
				if (ownerUnit.IsProjectByOtherShield())
				{
					continue;
				}

				if (m_Filter.Test(_targetPick))
				{
					m_Info.AttackOn(_targetPick, transform.position, m_myUnit, m_Faction);
				}
			}
		}
		return true;
	}
	public void ChangeFlame()
	{
		var colorBySpeed = m_PS.colorBySpeed;
		var shape = m_PS.shape;
		var emission = m_PS.emission;
		emission.enabled = true;
		emission.rateOverTime = 1000;
		shape.enabled = true;
		shape.arc = 120;
		colorBySpeed.enabled = true;
		colorBySpeed.color = Color.red;
		// Faction 1 keeps the emitter at 0 degrees on x while other factions rotate it 180.
		// ChangeFlame widens the arc to 120 with a higher rate and red color by speed, and
		// ReChangeFlame sets 60 and 300 back.
		if (m_myUnit.faction == 1)
		{
			m_PS.transform.rotation = Quaternion.Euler(0, m_myUnit.transform.eulerAngles.y, 33);
		}
		else
		{
			m_PS.transform.rotation =
				Quaternion.Euler(180, m_myUnit.transform.eulerAngles.y, 33);
		}
	}
	public void ReChangeFlame()
	{
		var colorBySpeed = m_PS.colorBySpeed;
		var shape = m_PS.shape;
		var emission = m_PS.emission;
		shape.arc = 60;
		emission.rateOverTime = 300;
		if (m_myUnit.faction == 1)
		{
			m_PS.transform.rotation = Quaternion.Euler(0, m_myUnit.transform.eulerAngles.y, 60);
		}
		else
		{
			m_PS.transform.rotation =
				Quaternion.Euler(180, -m_myUnit.transform.eulerAngles.y, 60);
		}
		colorBySpeed.enabled = false;
	}
}
