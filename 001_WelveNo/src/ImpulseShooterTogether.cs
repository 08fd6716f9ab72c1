/*
 * Fires every fire point's impulse at the locked target in the same frame, with each fire point's
 * effect and one shared sound. Start creates and parents one impulse per fire point. FireImp
 * returns false when there is no valid target or no impulses were set up, and true after a volley.
 */
using UnityEngine;

public class ImpulseShooterTogether : WeaponNormal
{
	/// <summary>
	/// Indexed like _firePoints; entries whose creation returned nothing stay null and are skipped
	/// when attacking.
	/// </summary>
	private AppointImpulse[] m_myImpulse;

	public override int attackCount => _firePoints.Count;

	protected override void Start()
	{
		defaultFireRotateStop = false;
		if (bulletType == null || bulletType == string.Empty)
		{
			bulletType = "Impulse";
		}
		_attackInfo.bulletSpeed = 9999f;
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
					m_myImpulse[i].transform.localPosition = new Vector3(0f, 0f, -1f);
					m_myImpulse[i].transform.localEulerAngles = Vector3.zero;
					m_myImpulse[i].Init(_myUnit, this);
				}
			}
		}
		base.Start();
	}

	protected override bool FireImp()
	{
		Unit targetLocked = attackInfoBuffed.targetLocked;
		if ((bool)targetLocked && targetLocked.isValid && m_myImpulse != null)
		{
			for (int i = 0; i < m_myImpulse.Length; i++)
			{
				if ((bool)m_myImpulse[i])
				{
					m_myImpulse[i].Attack(_myUnit, targetLocked, attackInfoBuffed);
				}
			}
			// Effects are walked over firePointEffects on their own, so every effect plays even
			// where an impulse is absent.
			for (int j = 0; j < firePointEffects.Count; j++)
			{
				if ((bool)firePointEffects[j])
				{
					firePointEffects[j].Play();
				}
			}
			VSAudioPlayer.Play(VSAudio.FireLance);
			return true;
		}
		return false;
	}
}
