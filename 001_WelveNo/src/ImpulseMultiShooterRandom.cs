/*
 * Fires salvos of impulse attacks at the locked target from every fire point, each fire point on
 * its own coroutine with a random start offset of up to half a second. Start creates one impulse
 * object per fire point and parents it there. FireImp starts one coroutine per point, and each
 * coroutine calls Attack on that point's impulse infoAttackCount times, spaced across
 * shootDuration. The totals reported by attackCount and attackCountChar scale with the number of
 * fire points.
 */
using System.Collections;
using System.Xml;
using UnityEngine;

public class ImpulseMultiShooterRandom : WeaponNormal
{
	/// <summary>
	/// One impulse per fire point, at the same index as _firePoints; an entry stays null if
	/// BulletManager returned nothing, so every use tests it first.
	/// </summary>
	private AppointImpulse[] m_myImpulse;

	protected float shootDuration = 2f;

	public override int attackCount => infoAttackCount * _firePoints.Count;

	public override int attackCountChar => _weaponInfo.attackCountChar * _firePoints.Count;

	protected override void Start()
	{
		defaultFireRotateStop = false;
		if (bulletType == null || bulletType == string.Empty)
		{
			bulletType = "Impulse";
		}
		_attackInfo.bulletSpeed = 9999f;
		// Impulses are built only when there are fire points and an owning unit; otherwise
		// m_myImpulse stays null and FireImp fires nothing.
		if (_firePoints.Count > 0 && (bool)_myUnit)
		{
			m_myImpulse = new AppointImpulse[_firePoints.Count];
			for (int i = 0; i < _firePoints.Count; i++)
			{
				GameObject impulseObject = BulletManager.CreateUnmanaged(bulletType, _myUnit);
				if ((bool)impulseObject)
				{
					m_myImpulse[i] = impulseObject.GetComponent<AppointImpulse>();
					m_myImpulse[i].transform.SetParent(_firePoints[i]);
					// Each impulse sits at local z -1 under its fire point with zero local
					// rotation, so it points wherever the fire point points.
					m_myImpulse[i].transform.localPosition = new Vector3(0f, 0f, -1f);
					m_myImpulse[i].transform.localEulerAngles = Vector3.zero;
					m_myImpulse[i].Init(_myUnit, this);
				}
			}
		}
		base.Start();
	}

	protected override void _LoadInfo(XmlElement infoNode)
	{
		shootDuration = CibaXmlUtils.ReadAttrFloat(infoNode, "shootDuration", shootDuration);
		// Keeps at least half a second per shot: with infoAttackCount 4, a configured 1.2 is
		// raised to 2.0.
		if (shootDuration < 0.5f * infoAttackCount)
		{
			shootDuration = 0.5f * infoAttackCount;
		}
	}

	protected override bool FireImp()
	{
		if (_firePoints.Count == 0)
		{
			return true;
		}
		Unit targetLocked = attackInfoBuffed.targetLocked;
		if ((bool)targetLocked && targetLocked.isValid && m_myImpulse != null)
		{
			for (int i = 0; i < _firePoints.Count; i++)
			{
				StartCoroutine(_FireSalvoUniform(targetLocked, Random.Range(0f, 0.5f), i));
			}
		}
		return true;
	}

	private IEnumerator _FireSalvoUniform(Unit target, float delay, int firePointIdx)
	{
		yield return new WaitForSeconds(delay);
		int count = infoAttackCount;
		// Gap between shots, floored at 0.7s: count 4 and shootDuration 2 give 2/3 ≈ 0.67, which
		// is raised to 0.7. Max keeps a single shot from dividing by zero.
		float time = shootDuration / Mathf.Max(count - 1, 1);
		if (time < 0.7f)
		{
			time = 0.7f;
		}
		for (int i = 0; i < count; i++)
		{
			if ((bool)m_myImpulse[firePointIdx])
			{
				m_myImpulse[firePointIdx].Attack(_myUnit, target, attackInfoBuffed);
			}
			if ((bool)firePointEffects[firePointIdx])
			{
				firePointEffects[firePointIdx].Play();
			}
			// Sound plays only for fire point 0, so N fire points give one sound per shot rather
			// than N.
			if (firePointIdx == 0 && (bool)target && target.isValid)
			{
				VSAudioPlayer.Play(VSAudio.FireLance);
			}
			yield return new WaitForSeconds(time);
		}
	}
}
