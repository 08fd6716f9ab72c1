/*
 * Releases firing once the target lies more than half of attackArc from the slot direction, so an
 * arc of 60 allows 30 degrees. Otherwise the current target is locked into the buffed attack info.
 */
using UnityEngine;

public abstract class WeaponDPCAR : WeaponDPC
{
	protected override void _Update_Simple()
	{
		if (!_myUnit.isValid)
		{
			return;
		}
		if (_fireMode != FireControl.Release && _unitTargetFinder.curTarget != null)
		{
			Vector3 toDir = _unitTargetFinder.curTarget.position - base.transform.position;
			float sqrDistance = toDir.sqrMagnitude;
			float angle = CibaDir2D.Angle(toDir, weaponSlotRotate);
			if (angle > _weaponInfo.attackArc / 2f)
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
