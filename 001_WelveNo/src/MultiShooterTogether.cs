/*
 * Fires a burst of infoAttackCount bullets from every fire point at once, with each point running
 * its own coroutine. Within a burst, bullets are spaced evenly across shootDuration. They are
 * fanned by shootPointAngleSpace when it is positive and offset sideways by shootPointSpace, both
 * scaled by the bullet's centred index.
 */
using System.Collections;
using System.Xml;
using UnityEngine;

public class MultiShooterTogether : WeaponNormal
{
	protected float shootPointAngleSpace;

	protected float shootDuration = 0.2f;

	protected float shootPointSpace = 10f;

	public override int attackCount => infoAttackCount * _firePoints.Count;

	public override int attackCountChar => _weaponInfo.attackCountChar * _firePoints.Count;

	protected override void _LoadInfo(XmlElement infoNode)
	{
		base._LoadInfo(infoNode);
		shootDuration = CibaXmlUtils.ReadAttrFloat(infoNode, "shootDuration", shootDuration);
		shootPointSpace = CibaXmlUtils.ReadAttrFloat(infoNode, "shootPointSpace", shootPointSpace);
		shootPointAngleSpace = CibaXmlUtils.ReadAttrFloat(infoNode, "shootPointAngleSpace", shootPointAngleSpace);
	}

	protected override bool FireImp()
	{
		if (_firePoints.Count == 0)
		{
			return true;
		}
		for (int i = 0; i < _firePoints.Count; i++)
		{
			StartCoroutine(_FireUniform(i));
		}
		return true;
	}

	private IEnumerator _FireUniform(int firePointIdx)
	{
		int count = infoAttackCount;
		// Gap between bullets: count 5 and 0.2s give 0.05s; a single bullet waits the whole
		// shootDuration after firing.
		float time = ((count > 1) ? (shootDuration / (count - 1)) : shootDuration);
		for (int i = 0; i < count; i++)
		{
			Vector3 up = _firePoints[firePointIdx].up;
			if (shootPointAngleSpace > 0f)
			{
				// The fan uses the same centred multiplier as the offset below, rotating about the
				// back axis.
				float angle = (-count / 2 + i) * shootPointAngleSpace;
				Quaternion q = Quaternion.AngleAxis(angle, Vector3.back);
				up = q * up;
				up.Normalize();
			}
			// Centred index -count/2 + i: count 3 with spacing 10 places bullets at -10, 0 and +10
			// along the weapon's right axis.
			float space = (-count / 2 + i) * shootPointSpace;
			Vector3 pos = _firePoints[firePointIdx].position + base.transform.right * space;
			if (firePointIdx == 0)
			{
				// Only fire point 0 plays the sound, so parallel coroutines give one sound per
				// bullet.
				VSAudioPlayer.Play(VSAudio.FireNormal);
			}
			BulletManager.CreateBullet(bulletType, up, pos, _myUnit, attackInfoBuffed);
			if ((bool)firePointEffects[firePointIdx])
			{
				firePointEffects[firePointIdx].Play();
			}
			yield return new WaitForSeconds(time);
		}
	}
}
