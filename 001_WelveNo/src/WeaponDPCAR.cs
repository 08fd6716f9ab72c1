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
			Vector3 vector = _unitTargetFinder.curTarget.position - base.transform.position;
			float num = vector.sqrMagnitude;
			float num2 = CibaDir2D.Angle(vector, weaponSlotRotate);
			if (num2 > _weaponInfo.attackArc / 2f)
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
