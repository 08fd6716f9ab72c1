/*
 * Drives one lance per fire point, each attack lasting durationBuffed, and treats the cast as over
 * once no lance is still attacking. Start creates the lances in fire-point order, so list index i
 * matches fire point i and effect i. FireImp starts each lance, StopFireImp ends them all, and
 * GetCurTarget reads back whichever lance holds a target.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanceShooter : WeaponDPC
{
	public List<AppointLance> m_MyLance = new List<AppointLance>();

	public override int attackCount => _firePoints.Count;

	protected override void Start()
	{
		if (bulletType == null || bulletType == string.Empty)
		{
			bulletType = "Lance";
		}
		_attackInfo.bulletSpeed = 9999f;
		if (_firePoints.Count > 0 && (bool)_myUnit)
		{
			for (int i = 0; i < _firePoints.Count; i++)
			{
				GameObject lanceObject = BulletManager.CreateUnmanaged(bulletType, _myUnit);
				AppointLance lance = lanceObject.GetComponent<AppointLance>();
				lance.transform.SetParent(_firePoints[i].transform);
				lance.transform.localPosition = new Vector3(0f, 0f, -1f);
				lance.transform.localEulerAngles = Vector3.zero;
				lance.Init(_myUnit, this, _attackInfo);
				m_MyLance.Add(lance);
			}
		}
		base.Start();
	}

	protected override bool IsCastingBreakOff()
	{
		// Reports the cast as broken off only when no lance is in its attack, which includes the
		// case of an empty list.
		int attackingCount = 0;
		for (int i = 0; i < m_MyLance.Count; i++)
		{
			if (m_MyLance[i].inAttack)
			{
				attackingCount++;
			}
		}
		return attackingCount == 0;
	}

	protected override bool FireImp()
	{
		bool result = false;
		if ((bool)attackInfoBuffed.targetLocked && attackInfoBuffed.targetLocked.isValid)
		{
			for (int i = 0; i < m_MyLance.Count; i++)
			{
				// The effect and sound play only for lances whose Attack accepted the start; the
				// result is true if at least one did.
				if (m_MyLance[i].Attack(attackInfoBuffed.targetLocked, attackInfoBuffed, durationBuffed))
				{
					if ((bool)firePointEffects[i])
					{
						firePointEffects[i].Play();
					}
					VSAudioPlayer.Play(VSAudio.FireLance);
					result = true;
				}
			}
		}
		return result;
	}

	protected override void StopFireImp()
	{
		for (int i = 0; i < _firePoints.Count; i++)
		{
			m_MyLance[i].EndAttack();
		}
	}

	protected override Unit GetCurTarget()
	{
		// Returns the target of the first lance, in fire-point order, that has one, or null when
		// none does.
		for (int i = 0; i < _firePoints.Count; i++)
		{
			if ((bool)m_MyLance[i].target)
			{
				return m_MyLance[i].target;
			}
		}
		return null;
	}
}
