/*
 * Fires infoAttackCount bullets from every fire point, each bullet on its own coroutine with a
 * random delay inside shootDuration, so a volley arrives scattered rather than in order. A
 * bullet's fan angle and sideways offset come from its index in the volley, as in the evenly timed
 * shooters; only its firing time is random.
 */
using System.Collections;
using System.Xml;
using UnityEngine;

public class MultiShooterTogetherRandom : WeaponNormal
{
	protected float shootPointAngleSpace;

	/// <summary>
	/// When set, delays snap to a grid of 2 × infoAttackCount slots instead of taking any time in
	/// the range.
	/// </summary>
	protected bool shootTimeAvoidOverlap;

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
		shootTimeAvoidOverlap = CibaXmlUtils.ReadAttrBool(infoNode, "shootTimeAvoidOverlap", shootTimeAvoidOverlap);
	}

	protected override bool FireImp()
	{
		if (_firePoints.Count == 0)
		{
			return true;
		}
		for (int i = 0; i < _firePoints.Count; i++)
		{
			for (int j = 0; j < infoAttackCount; j++)
			{
				// One coroutine per bullet, so a volley starts fire points × infoAttackCount
				// coroutines at once.
				StartCoroutine(_FireRandom(i, j));
			}
		}
		return true;
	}

	private IEnumerator _FireRandom(int firePointIdx, int cur)
	{
		int count = infoAttackCount;
		if (shootTimeAvoidOverlap)
		{
			// Example with count 3 and shootDuration 0.2: there are six slots of about 0.033s. The
			// integer Range picks slots 0–5, so the latest delay is about 0.167s.
			int alignCount = infoAttackCount * 2;
			float alignSpace = shootDuration / alignCount;
			yield return new WaitForSeconds(Random.Range(0, alignCount) * alignSpace);
		}
		else
		{
			yield return new WaitForSeconds(Random.Range(0f, shootDuration));
		}
		// Direction is read after the wait, so it follows the fire point's facing at the moment of
		// firing.
		Vector3 up = _firePoints[firePointIdx].up;
		if (shootPointAngleSpace > 0f)
		{
			float angle = (-count / 2 + cur) * shootPointAngleSpace;
			Quaternion q = Quaternion.AngleAxis(angle, Vector3.back);
			up = q * up;
			up.Normalize();
		}
		// Offset by centred index: count 3 gives -1, 0 and 1 times shootPointSpace.
		float space = (-count / 2 + cur) * shootPointSpace;
		Vector3 pos = _firePoints[firePointIdx].position + base.transform.right * space;
		if (firePointIdx == 0)
		{
			VSAudioPlayer.Play(VSAudio.FireNormal);
		}
		BulletManager.CreateBullet(bulletType, up, pos, _myUnit, attackInfoBuffed);
		if ((bool)firePointEffects[firePointIdx])
		{
			firePointEffects[firePointIdx].Play();
		}
	}
}
