/*
 * Fires one impulse attack per shot from a single fire point, then steps to another fire point
 * using the index and step fields inherited from NormalShooter. Start builds one impulse per fire
 * point, and FireImp attacks with the current one before advancing the index.
 */
using UnityEngine;

public class ImpulseShooter : NormalShooter
{
	private AppointImpulse[] m_myImpulse;

	public override int attackCount => 1;

	protected override void Start()
	{
		defaultFireRotateStop = false;
		if (bulletType == null || bulletType == string.Empty)
		{
			bulletType = "Impulse";
		}
		_attackInfo.bulletSpeed = 9999f;
		// With no fire points or no owning unit, m_myImpulse stays null and every FireImp skips
		// the attack.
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
		if (_firePoints.Count == 0)
		{
			return true;
		}
		Unit targetLocked = attackInfoBuffed.targetLocked;
		// When the target is gone or this point's impulse was not created, the shot is skipped but
		// the index still advances.
		if ((bool)targetLocked && targetLocked.isValid && m_myImpulse != null && (bool)m_myImpulse[_curFireIdx])
		{
			m_myImpulse[_curFireIdx].Attack(_myUnit, targetLocked, attackInfoBuffed);
			if ((bool)firePointEffects[_curFireIdx])
			{
				firePointEffects[_curFireIdx].Play();
			}
			VSAudioPlayer.Play(VSAudio.FireLance);
		}
		if (_firePoints.Count > 1)
		{
			_curFireIdx += jrd;
			if (firePointPingPong)
			{
				// Ping-pong with three points visits 0,1,2,1,0,1…; the step flips whenever the new
				// index reaches either end.
				if (_curFireIdx <= 0 || _curFireIdx >= _firePoints.Count - 1)
				{
					jrd = -jrd;
				}
			}
			else if (_curFireIdx >= _firePoints.Count || _curFireIdx < 0)
			{
				// Without ping-pong, the index goes back to 0 once it leaves the valid range.
				_curFireIdx = 0;
			}
		}
		return true;
	}
}
