/*
 * Fires one bullet from each fire point per shot, spreading the shots over shootDuration in the
 * order CreateDisorderNumberArray returns. A single fire point fires at once. With more points,
 * each one gets its own coroutine, delayed by its slot number times the gap. Each shot reads its
 * point's position and world-space up vector when it goes off, not when it is scheduled.
 */
using System.Collections;
using System.Xml;
using UnityEngine;

public class NormalShooterSalvoDisorder : WeaponNormal
{
	private float shootDuration = 0.1f;

	public override int attackCount
	{
		get
		{
			return _firePoints.Count;
		}
	}

	protected override void _LoadInfo(XmlElement infoNode)
	{
		base._LoadInfo(infoNode);
		shootDuration = CibaXmlUtils.ReadAttrFloat(infoNode, "shootDuration", shootDuration);
	}

	protected override bool FireImp()
	{
		if (_firePoints.Count == 0)
		{
			return true;
		}
		if (_firePoints.Count == 1)
		{
			VSAudioPlayer.Play(VSAudio.FireNormal);
			Vector3 up = _firePoints[0].TransformVector(Vector3.up);
			BulletManager.CreateBullet(bulletType, up, _firePoints[0].position, _myUnit, attackInfoBuffed);
			if (firePointEffects[0] != null)
			{
				firePointEffects[0].Play();
			}
		}
		else if (_firePoints.Count > 1)
		{
			int[] fireOrder = CibaRandom.CreateDisorderNumberArray(_firePoints.Count);
			// Example: 5 points over 0.1 s give a 0.025 s gap, so the delays run from 0 to 0.1.
			float time = shootDuration / (_firePoints.Count - 1);
			for (int i = 0; i < _firePoints.Count; i++)
			{
				StartCoroutine(_FireSalvoOne(i * time, fireOrder[i]));
			}
		}
		return true;
	}

	private IEnumerator _FireSalvoOne(float time, int i)
	{
		yield return new WaitForSeconds(time);
		VSAudioPlayer.Play(VSAudio.FireNormal);
		Vector3 up = _firePoints[i].TransformVector(Vector3.up);
		BulletManager.CreateBullet(bulletType, up, _firePoints[i].position, _myUnit, attackInfoBuffed);
		if (firePointEffects[i] != null)
		{
			firePointEffects[i].Play();
		}
	}
}
