/*
 * Fires one bullet per shot along the current fire point's up axis, then steps to the next fire
 * point. With firePointPingPong the index reverses at either end; otherwise it wraps with modulo.
 * The index and its direction reset whenever the component is enabled.
 */
using System.Xml;
using UnityEngine;

public class NormalShooterNA : WeaponNormalNA
{
	protected int _curFireIdx;

	protected int _curDir = 1;

	protected bool firePointPingPong = true;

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
		Vector3 up = _firePoints[_curFireIdx].up;
		VSAudioPlayer.Play(VSAudio.FireNormal);
		BulletManager.CreateBullet(bulletType, up, _firePoints[_curFireIdx].position, _myUnit, attackInfoBuffed);
		if (firePointEffects[_curFireIdx] != null)
		{
			firePointEffects[_curFireIdx].Play();
		}
		if (_firePoints.Count > 1)
		{
			_curFireIdx += _curDir;
			if (firePointPingPong)
			{
				// Example with 3 points: the shots go 0, 1, 2, 1, 0, 1, and the direction flips on
				// reaching index 2 and again on reaching 0.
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
