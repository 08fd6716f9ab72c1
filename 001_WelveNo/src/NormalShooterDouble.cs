/*
 * Fires two bullets per shot along their fire points' up axes: one from the current index and one
 * from its mirror, counted from the end of the list. The index then advances by jrd, bouncing or
 * wrapping as firePointPingPong selects.
 */
using UnityEngine;

public class NormalShooterDouble : NormalShooter
{
	public override int attackCount
	{
		get
		{
			return 2;
		}
	}

	protected override bool FireImp()
	{
		VSAudioPlayer.Play(VSAudio.FireNormal);
		Vector3 up = _firePoints[_curFireIdx].up;
		BulletManager.CreateBullet(bulletType, up, _firePoints[_curFireIdx].position, _myUnit, attackInfoBuffed);
		if (firePointEffects[_curFireIdx] != null)
		{
			firePointEffects[_curFireIdx].Play();
		}
		// With 4 points, index 0 pairs with 3 and index 1 pairs with 2.
		Vector3 up2 = _firePoints[_firePoints.Count - _curFireIdx - 1].up;
		BulletManager.CreateBullet(bulletType, up2, _firePoints[_firePoints.Count - _curFireIdx - 1].position, _myUnit, attackInfoBuffed);
		if (firePointEffects[_firePoints.Count - _curFireIdx - 1] != null)
		{
			firePointEffects[_firePoints.Count - _curFireIdx - 1].Play();
		}
		if (_firePoints.Count > 1)
		{
			_curFireIdx += jrd;
			if (firePointPingPong)
			{
				if (_curFireIdx <= 0 || _curFireIdx >= _firePoints.Count - 1)
				{
					jrd = -jrd;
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
