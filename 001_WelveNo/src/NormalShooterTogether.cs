/*
 * Fires a bullet from every fire point in the same frame along each point's up axis, playing the
 * fire sound once per volley.
 */
using UnityEngine;

public class NormalShooterTogether : WeaponNormal
{
	public override int attackCount
	{
		get
		{
			return _firePoints.Count;
		}
	}

	protected override bool FireImp()
	{
		if (_firePoints.Count == 0)
		{
			return true;
		}
		VSAudioPlayer.Play(VSAudio.FireNormal);
		for (int i = 0; i < _firePoints.Count; i++)
		{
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
