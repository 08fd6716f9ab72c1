/*
 * Fires from every fire point at once toward the locked target. All shots are turned by one shared
 * angle that sweeps back and forth across shootPointCount steps of shootPointSpace degrees. The
 * step index starts in the middle when the weapon is enabled and reverses at either end.
 */
using System.Xml;
using UnityEngine;

public class NormalShooterAAStrafe : WeaponNormalAA
{
	protected int _curFireIdx;

	protected int _curDir = 1;

	protected float shootPointSpace = 3f;

	protected int shootPointCount = 6;

	public override int attackCount
	{
		get
		{
			return _firePoints.Count;
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		_curFireIdx = shootPointCount / 2;
		_curDir = 1;
	}

	protected override void _LoadInfo(XmlElement infoNode)
	{
		base._LoadInfo(infoNode);
		shootPointSpace = CibaXmlUtils.ReadAttrFloat(infoNode, "shootPointSpace", shootPointSpace);
		shootPointCount = CibaXmlUtils.ReadAttrInt(infoNode, "shootPointCount", shootPointCount);
	}

	protected override bool FireImp()
	{
		if (_firePoints.Count == 0)
		{
			return true;
		}
		for (int i = 0; i < _firePoints.Count; i++)
		{
			Vector3 dir = _attackInfoBuffed.targetLocked.position - _firePoints[i].transform.position;
			dir.z = 0f;
			VSAudioPlayer.Play(VSAudio.FireNormal);
			// Example with count 6 and space 3: index 3 gives (-3+3)*3 = 0 degrees, index 0 gives
			// -9 and index 5 gives 6.
			float zCoord = (-shootPointCount / 2 + _curFireIdx) * shootPointSpace;
			Quaternion rotation = Quaternion.AngleAxis(zCoord, Vector3.back);
			dir = rotation * dir;
			dir.Normalize();
			if (firePointEffects[i] != null)
			{
				firePointEffects[i].Play();
			}
			BulletManager.CreateBullet(bulletType, dir, _firePoints[i].position, _myUnit, attackInfoBuffed);
		}
		_curFireIdx += _curDir;
		if (_curFireIdx <= 0 || _curFireIdx >= shootPointCount - 1)
		{
			_curDir = -_curDir;
		}
		return true;
	}
}
