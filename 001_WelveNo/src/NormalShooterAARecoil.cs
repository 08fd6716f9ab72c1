/*
 * Fires one bullet per shot from one fire point at a time toward the locked target, with the
 * direction flattened to the 2D plane. If more than four fire intervals have passed since the last
 * shot, the shot goes straight. Otherwise it is turned by a random whole-degree angle from -5 to
 * 4. The fire point index then steps on, bouncing at the ends or wrapping, as firePointPingPong
 * selects.
 */
using System.Xml;
using UnityEngine;

public class NormalShooterAARecoil : WeaponNormalAA
{
	protected int _curFireIdx;

	protected int _curDir = 1;

	protected bool firePointPingPong = true;

	protected float lastFireTime = -1f;

	public override int attackCount
	{
		get
		{
			return 1;
		}
	}

	protected override void _LoadInfo(XmlElement infoNode)
	{
		base._LoadInfo(infoNode);
		firePointPingPong = CibaXmlUtils.ReadAttrBool(infoNode, "firePointPingPong", firePointPingPong);
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		_curFireIdx = 0;
		_curDir = 1;
	}

	protected override bool FireImp()
	{
		if (_firePoints.Count == 0)
		{
			return true;
		}
		bool recoil = true;
		// Example: a fireRateBuffed of 2 gives a 2-second window, so a shot 2.5 seconds after the
		// last one clears recoil.
		if (Time.time - lastFireTime > 4f / fireRateBuffed)
		{
			recoil = false;
		}
		lastFireTime = Time.time;
		Vector3 dir = _attackInfoBuffed.targetLocked.position - _firePoints[_curFireIdx].transform.position;
		dir.z = 0f;
		if (recoil)
		{
			float zCoord = Random.Range(-5, 5);
			Quaternion rotation = Quaternion.AngleAxis(zCoord, Vector3.back);
			dir = rotation * dir;
			dir.Normalize();
		}
		VSAudioPlayer.Play(VSAudio.FireNormal);
		BulletManager.CreateBullet(bulletType, dir, _firePoints[_curFireIdx].position, _myUnit, attackInfoBuffed);
		if (firePointEffects[_curFireIdx] != null)
		{
			firePointEffects[_curFireIdx].Play();
		}
		if (_firePoints.Count > 1)
		{
			_curFireIdx += _curDir;
			if (firePointPingPong)
			{
				if (_curFireIdx <= 0 || _curFireIdx >= _firePoints.Count - 1)
				{
					_curDir = -_curDir;
				}
			}
			else
			{
				_curFireIdx %= _firePoints.Count;
			}
		}
		return true;
	}
}
