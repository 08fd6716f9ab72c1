/*
 * Adds a virtual aim angle to a normal weapon. While a target exists and firing is not released,
 * the angle turns toward the target at _virtualRotateSpeed. Firing is released if the target
 * leaves the slot cone or the turn helper returns false. Without a target, the angle turns back
 * toward the unit's facing. Turning off _virtualRotate keeps the cone test but drops the turning.
 */
using System.Xml;
using UnityEngine;

public abstract class WeaponNormalAA : WeaponNormal
{
	protected float _virtualDirAngle = 0f;

	protected float _virtualRotateSpeed = 15f;

	protected bool _virtualRotate = true;

	protected override void OnEnable()
	{
		base.OnEnable();
		_virtualDirAngle = base.transform.eulerAngles.z;
	}

	protected override void _LoadInfo(XmlElement infoNode)
	{
		_virtualRotateSpeed = CibaXmlUtils.ReadAttrFloat(infoNode, "virtualRotateSpeed", _virtualRotateSpeed);
		_virtualRotate = CibaXmlUtils.ReadAttrBool(infoNode, "virtualRotate", _virtualRotate);
	}

	protected override void _Update_Simple()
	{
		if (!_myUnit.isValid)
		{
			return;
		}
		if (_virtualRotate)
		{
			if (_fireMode != FireControl.Release && _unitTargetFinder.curTarget != null)
			{
				Vector3 toDir = _unitTargetFinder.curTarget.position - base.transform.position;
				float sqrDistance = toDir.sqrMagnitude;
				float angle = CibaDir2D.Angle(toDir, weaponSlotRotate);
				// Example: a rotate range of 120 releases firing once the target is more than 60
				// degrees off the slot direction.
				if (angle > weaponSlotRotateRange / 2f)
				{
					_fireMode = FireControl.Release;
				}
				else if (!AttackUtils.RotateToTarget(_unitTargetFinder.curTarget.position, _unitTargetFinder.targetRadius, _unitTargetFinder.targetAngleDiff, _virtualRotateSpeed, base.transform.position, ref _virtualDirAngle))
				{
					_fireMode = FireControl.Release;
				}
			}
			else
			{
				// This branch also runs right after a release, so the angle starts drifting back
				// toward the unit's up direction on that same update.
				CibaDir2D.RotateToDir(_myUnit.up, ref _virtualDirAngle, _virtualRotateSpeed);
			}
		}
		else if (_fireMode != FireControl.Release && _unitTargetFinder.curTarget != null)
		{
			Vector3 toDir = _unitTargetFinder.curTarget.position - base.transform.position;
			float sqrDistance = toDir.sqrMagnitude;
			float angle = CibaDir2D.Angle(toDir, weaponSlotRotate);
			if (angle > weaponSlotRotateRange / 2f)
			{
				_fireMode = FireControl.Release;
			}
		}
		// The lock comes after the checks, so an update that releases firing leaves targetLocked
		// unchanged.
		if (_fireMode != FireControl.Release)
		{
			attackInfoBuffed.targetLocked = _unitTargetFinder.curTarget;
		}
	}
}
