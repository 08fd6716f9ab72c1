/*
 * Fires one bullet per shot from a single fire point along its up axis, then advances to the next
 * fire point, either bouncing between the ends or wrapping around.
 */
using UnityEngine;
using System.Xml;

public class NormalShooter : WeaponNormal
{
	/// <summary>
	/// Index of the next fire point to use; reset to 0 on enable along with jrd.
	/// </summary>
	protected int _curFireIdx;

	/// <summary>
	/// Step added to the index after each shot, either +1 or -1.
	/// </summary>
	protected int jrd = 1;

	protected bool firePointPingPong = true;

	public override int attackCount => 1;

	protected override void _LoadInfo(XmlElement infoNode)
	{
		base._LoadInfo(infoNode);
		firePointPingPong = CibaXmlUtils.ReadAttrBool(infoNode, "firePointPingPong", firePointPingPong);
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		_curFireIdx = 0;
		jrd = 1;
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
		if ((bool)firePointEffects[_curFireIdx])
		{
			firePointEffects[_curFireIdx].Play();
		}
		if (_firePoints.Count > 1)
		{
			_curFireIdx += jrd;
			if (firePointPingPong)
			{
				// Three points in ping-pong go 0,1,2,1,0,…; the step flips on reaching either end.
				if (_curFireIdx <= 0 || _curFireIdx >= _firePoints.Count - 1)
				{
					jrd = -jrd;
				}
			}
			else
			{
				// The step stays +1 here, so with three points the modulo wraps 3 back to 0.
				_curFireIdx %= _firePoints.Count;
			}
		}
		return true;
	}
}
