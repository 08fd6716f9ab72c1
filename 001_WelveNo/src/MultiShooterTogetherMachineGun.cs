/*
 * Fires a machine-gun style burst from every fire point at once, with randomized spread. Each fire
 * point runs its own coroutine that fires infoAttackCount bullets across shootDuration. The first
 * half of the burst widens its angle range step by step, while later bullets switch between a
 * narrow band and a wide band. The side of the deviation alternates from shot to shot.
 */
using System.Collections;
using System.Xml;
using UnityEngine;

public class MultiShooterTogetherMachineGun : WeaponNormal
{
	protected float shootDuration = 0.2f;

	/// <summary>
	/// Width of the random sideways offset; zero or less turns it off.
	/// </summary>
	protected float shootPointRange;

	/// <summary>
	/// Full angular spread in degrees; half of it is the largest deviation to either side.
	/// </summary>
	protected float shootAngleRange = 20f;

	public override int attackCount => infoAttackCount * _firePoints.Count;

	public override int attackCountChar => _weaponInfo.attackCountChar * _firePoints.Count;

	protected override void _LoadInfo(XmlElement infoNode)
	{
		base._LoadInfo(infoNode);
		shootDuration = CibaXmlUtils.ReadAttrFloat(infoNode, "shootDuration", shootDuration);
		shootPointRange = CibaXmlUtils.ReadAttrFloat(infoNode, "shootPointRange", shootPointRange);
		shootAngleRange = CibaXmlUtils.ReadAttrFloat(infoNode, "shootAngleRange", shootAngleRange);
	}

	protected override bool FireImp()
	{
		if (_firePoints.Count == 0)
		{
			return true;
		}
		for (int i = 0; i < _firePoints.Count; i++)
		{
			StartCoroutine(_FireMachineGun(i));
		}
		return true;
	}

	private IEnumerator _FireMachineGun(int firePointIdx)
	{
		// A single bullet waits the whole shootDuration; otherwise the gaps divide it evenly.
		float time = ((infoAttackCount > 1) ? (shootDuration / (infoAttackCount - 1)) : shootDuration);
		for (int cur = 0; cur < infoAttackCount; cur++)
		{
			Vector3 up = _firePoints[firePointIdx].up;
			float halfRange = shootAngleRange / 2f;
			float rangeMin;
			float rangeMax;
			// Example with infoAttackCount 10 and shootAngleRange 20 (halfRange 10): shots 0–4
			// draw up to 0, 2, 4, 6 and 8 degrees. From shot 5 on, shots 6 and 9 draw from [5, 10]
			// and the rest from [0, 5].
			if (cur < infoAttackCount / 2)
			{
				rangeMin = 0f;
				rangeMax = halfRange * cur / (infoAttackCount / 2);
			}
			else if (cur % 3 == 0)
			{
				rangeMin = halfRange / 2f;
				rangeMax = halfRange;
			}
			else
			{
				rangeMin = 0f;
				rangeMax = halfRange / 2f;
			}
			// Odd shots deviate in the opposite direction from even ones.
			float angle = Random.Range(rangeMin, rangeMax) * ((cur % 2 != 0) ? (-1) : 1);
			Quaternion q = Quaternion.AngleAxis(angle, Vector3.back);
			up = q * up;
			up.Normalize();
			// The offset is drawn uniformly from ±shootPointRange/2.
			float offset = ((!(shootPointRange <= 0f)) ? Random.Range((0f - shootPointRange) * 0.5f, shootPointRange * 0.5f) : 0f);
			Vector3 pos = _firePoints[firePointIdx].position + base.transform.right * offset;
			if (firePointIdx == 0)
			{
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
