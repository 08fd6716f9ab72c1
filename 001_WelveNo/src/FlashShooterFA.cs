/*
 * Gives each fire point its own flash object. On fire, every created flash attacks the locked
 * target and that point's muzzle effect plays as it goes. The shared sound plays once if any flash
 * accepted the attack.
 */
using UnityEngine;

public class FlashShooterFA : WeaponNormalFA
{
	private AppointFlash[] m_myFlash;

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
			m_myFlash = new AppointFlash[_firePoints.Count];
			for (int i = 0; i < _firePoints.Count; i++)
			{
				var obj = BulletManager.CreateUnmanaged(bulletType, _myUnit);
				if (obj)
				{
					// A slot stays null when creation fails, and FireImp skips such slots.
					m_myFlash[i] = obj.GetComponent<AppointFlash>();
					m_myFlash[i].transform.SetParent(_firePoints[i]);
					m_myFlash[i].transform.localPosition = new Vector3(0, 0, -1);
					m_myFlash[i].transform.localEulerAngles = Vector3.zero;
					m_myFlash[i].Init(_myUnit);
				}
			}
		}

		base.Start();
	}

	protected override bool FireImp()
	{
		var attackTarget = attackInfoBuffed.targetLocked;
		if (attackTarget != null && attackTarget.isValid && m_myFlash != null)
		{
			bool attacked = false;
			for (int i = 0; i < m_myFlash.Length; i++)
			{
				if (m_myFlash[i] == null)
				{
					continue;
				}
				// The OR keeps success if any one flash accepted the attack. The point's effect
				// plays even when its own Attack returned false.
				attacked |= m_myFlash[i].Attack(_myUnit, attackTarget, attackInfoBuffed);
				if (firePointEffects[i] != null)
				{
					firePointEffects[i].Play();
				}
			}
			if (attacked)
			{
				VSAudioPlayer.Play(VSAudio.FireFlash, 1f);
			}
			return attacked;
		}
		return false;
	}
}
