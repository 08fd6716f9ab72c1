/*
 * Runs one flame emitter per fire point. After the base Start, each point gets its own unmanaged
 * flamer, set one unit back along local z and initialized for the owning unit. Fire and stop go to
 * every flamer, while the casting-end check looks only at the first one in the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlameShooterMulti : WeaponDPC
{
	private List<RangeFlamer> m_MyFlamers = new List<RangeFlamer>();

	protected override void Start ()
	{
		if (bulletType == null || bulletType == string.Empty)
		{
			bulletType = "Flamer";
		}

		base.Start ();

		if (_myUnit != null)
		{
			_firePoints.ForEach(fp =>
			{
				var flamer = BulletManager.CreateUnmanaged(bulletType, _myUnit);
				// A failed creation is skipped, so list positions need not match fire-point
				// positions.
				if (flamer)
				{
					m_MyFlamers.Add(flamer.GetComponent<RangeFlamer>());
					flamer.transform.SetParent(fp);
					flamer.transform.localPosition = new Vector3(0, 0, -1);
					flamer.transform.localEulerAngles = Vector3.zero;
				    flamer.GetComponent<RangeFlamer>().Init(_myUnit);
				}
			});
		}
	}

	protected override bool IsCastingBreakOff()
	{
		return !m_MyFlamers[0].IsAttacking();
	}

	protected override bool FireImp()
	{
		m_MyFlamers.ForEach(f =>
		{
			f.Attack(attackInfoBuffed, durationBuffed, _weaponInfo.attackArc);
		});
		return true;
	}

	protected override void StopFireImp()
	{
		m_MyFlamers.ForEach(f =>
		{
			f.EndAttack();
		});
	}

	protected override Unit GetCurTarget()
	{
		return null;
	}
}
