/*
 * Fires an instant flash at the locked target from one unmanaged flash object parked at the first
 * fire point. The attack count is fixed at one, and a very high bullet speed is set before the
 * base Start.
 */
using UnityEngine;

public class FlashShooter : WeaponNormal
{
	private AppointFlash m_myFlash;

	public override int attackCount
	{
		get
		{
			return 1;
		}
	}

	protected override void Start()
	{
		if (bulletType == null || bulletType == string.Empty)
		{
			bulletType = "Flash";
		}

		_attackInfo.bulletSpeed = 9999;

		if (_firePoints.Count > 0 && _myUnit != null)
		{
			var obj = BulletManager.CreateUnmanaged(bulletType, _myUnit);
			if (obj)
			{
				m_myFlash = obj.GetComponent<AppointFlash>();
				m_myFlash.transform.SetParent(_firePoints[0]);
				m_myFlash.transform.localPosition = new Vector3(0, 0, -1);
				m_myFlash.transform.localEulerAngles = Vector3.zero;
				m_myFlash.Init(_myUnit);
			}
		}

		base.Start();
	}

	protected override bool FireImp()
	{
		var attackTarget = attackInfoBuffed.targetLocked;
		// Effect and sound play only when a valid target exists, a flash was created and its
		// Attack returns true.
		if (attackTarget != null && attackTarget.isValid && m_myFlash != null && m_myFlash.Attack(_myUnit, attackTarget, attackInfoBuffed))
		{
			if (firePointEffects[0] != null)
			{
				firePointEffects[0].Play();
			}
			VSAudioPlayer.Play(VSAudio.FireFlash, 1f);		
			return true;
		}
		return false;
	}
}
