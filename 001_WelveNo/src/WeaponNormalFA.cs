/*
 * Aims each fire point on its own rather than the weapon as a whole. Each point keeps its own
 * angle, which is reset to the weapon's z rotation on enable. With _firePointRotateSim, those
 * angles turn toward the target at a limited speed; without it, points inside the slot cone snap
 * straight at the target. Firing is released only when no point succeeds, and otherwise the target
 * is locked.
 */
using UnityEngine;

public abstract class WeaponNormalFA : WeaponNormal
{
	protected float[] _dirAngle;

	protected bool _firePointSelfAim = true;

	protected float _firePointRotateSpeed = 15f;

	protected bool _firePointRotateSim = true;

	protected override void Awake()
	{
		base.Awake();
		// The array is sized from the fire point count at Awake, and the loops below index it with
		// that same count.
		_dirAngle = new float[_firePoints.Count];
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		float z = base.transform.eulerAngles.z;
		for (int i = 0; i < _firePoints.Count; i++)
		{
			_dirAngle[i] = z;
			_firePoints[i].eulerAngles = new Vector3(0f, 0f, z);
		}
	}

	protected override void _LoadInfo(System.Xml.XmlElement infoNode)
	{
		_firePointSelfAim = CibaXmlUtils.ReadAttrBool(infoNode, "firePointSelfAim", _firePointSelfAim);
		_firePointRotateSpeed = CibaXmlUtils.ReadAttrFloat(infoNode, "firePointRotateSpeed", _firePointRotateSpeed);
		_firePointRotateSim = CibaXmlUtils.ReadAttrBool(infoNode, "firePointRotateSim", _firePointRotateSim);
	}

	protected override void _Update_Simple()
	{
		if (!_myUnit.isValid)
		{
			return;
		}
		if (_firePointRotateSim)
		{
			if (_fireMode != FireControl.Release && _unitTargetFinder.curTarget != null)
			{
				bool noPointAimed = true;
				for (int i = 0; i < _firePoints.Count; i++)
				{
					Vector3 toDir = _unitTargetFinder.curTarget.position - _firePoints[i].position;
					float angle = CibaDir2D.Angle(toDir, weaponSlotRotate);
					// The cone test runs first, so a point outside the cone keeps its old angle.
					// The turn is computed from the weapon's position, not the point's, while the
					// cone test uses each point's own position.
					if (angle < weaponSlotRotateRange / 2f && AttackUtils.RotateToTarget(_unitTargetFinder.curTarget.position, _unitTargetFinder.targetRadius, _unitTargetFinder.targetAngleDiff, _firePointRotateSpeed, base.transform.position, ref _dirAngle[i]))
					{
						noPointAimed = false;
						_firePoints[i].eulerAngles = new Vector3(0f, 0f, _dirAngle[i]);
					}
				}
				if (noPointAimed)
				{
					_fireMode = FireControl.Release;
				}
			}
		}
		else if (_fireMode != FireControl.Release && _unitTargetFinder.curTarget != null)
		{
			bool noPointAimed = true;
			for (int j = 0; j < _firePoints.Count; j++)
			{
				Vector3 toDir = _unitTargetFinder.curTarget.position - _firePoints[j].position;
				float angle = CibaDir2D.Angle(toDir, weaponSlotRotate);
				if (angle < weaponSlotRotateRange / 2f)
				{
					noPointAimed = false;
					// The snapped angle is stored as well, so switching back to turning mode
					// continues from it.
					float dirAngle = (_dirAngle[j] = CibaDir2D.DirToAngle(toDir));
					_firePoints[j].eulerAngles = new Vector3(0f, 0f, dirAngle);
				}
			}
			if (noPointAimed)
			{
				_fireMode = FireControl.Release;
			}
		}
		if (_fireMode != FireControl.Release)
		{
			attackInfoBuffed.targetLocked = _unitTargetFinder.curTarget;
		}
	}
}
