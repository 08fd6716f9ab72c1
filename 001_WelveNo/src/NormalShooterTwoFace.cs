/*
 * Fires only from the fire points on one side of the local x axis, chosen by leftOrRightFace, each
 * along its own up axis.
 */
using UnityEngine;

public class NormalShooterTwoFace : WeaponNormal
{
    public bool leftOrRightFace;

	public override int attackCount
	{
		get
		{
			return _firePoints.Count / 2;
		}
	}

	protected override bool FireImp()
	{
		VSAudioPlayer.Play(VSAudio.FireNormal);
		for (int i = 0; i < _firePoints.Count; i++)
		{
			Vector3 localPosition = _firePoints[i].localPosition;
			// True skips points with positive x and false skips points with negative x, so a point
			// at exactly zero fires under both settings.
			if (localPosition.x > 0f && leftOrRightFace)
			{
				continue;
			}
			if (_firePoints[i].localPosition.x < 0f && !leftOrRightFace)
			{
				continue;
			}
			Vector3 up = _firePoints[i].up;
			BulletManager.CreateBullet(bulletType, up, _firePoints[i].position, _myUnit, attackInfoBuffed);
			if (firePointEffects[i] != null)
			{
				firePointEffects[i].Play();
			}
		}
		return true;
	}
}
