/*
 * Drives a single flame emitter. Start creates one unmanaged flamer, parents it at the first fire
 * point with zero local offset and rotation, and initializes it before the base Start runs.
 * Firing, stopping and the casting-end check all delegate to that flamer.
 */
using UnityEngine;

public class FlameShooter : WeaponDPCAR
{
	[HideInInspector]
	public RangeFlamer m_MyFlamer;          // 持有火焰器对象

	protected override void Start()
	{
		if ( bulletType == null || bulletType == string.Empty )
		{
			bulletType = "Flamer";
		}
		if( _firePoints.Count > 0 && _myUnit )
		{
			GameObject obj = BulletManager.CreateUnmanaged(bulletType, _myUnit);
			if (obj)
			{
				m_MyFlamer = obj.GetComponent<RangeFlamer>();
				m_MyFlamer.transform.SetParent(_firePoints[0]);
				m_MyFlamer.transform.localPosition = Vector3.zero;
				m_MyFlamer.transform.localEulerAngles = Vector3.zero;
				m_MyFlamer.Init(_myUnit);
			}
		}

		base.Start();
	}

	protected override bool IsCastingBreakOff()
	{
		return !m_MyFlamer.IsAttacking();
	}

	/// <summary>
	/// The attack info passed is the buffed copy, while the duration passed is the plain duration
	/// field.
	/// </summary>
	protected override bool FireImp()
	{
		m_MyFlamer.Attack(attackInfoBuffed, duration, _weaponInfo.attackArc);
		return true;
	}

	protected override void StopFireImp()
	{
		m_MyFlamer.EndAttack();
	}

	protected override Unit GetCurTarget()
	{
		return null;
	}
}
