/// <summary>
/// Does no aiming: while firing is not released, it locks the finder's current target.
/// </summary>
public abstract class WeaponNormalNA : WeaponNormal
{
	protected override void _Update_Simple()
	{
		if (!_myUnit.isValid)
		{
			return;
		}
		if (_fireMode != FireControl.Release)
		{
			attackInfoBuffed.targetLocked = _unitTargetFinder.curTarget;
		}
	}
}
