/*
 * Drives one persistent piercing ray instead of spawning bullets. At start it creates an unmanaged
 * ray object, parents it to the first fire point with a zeroed local pose and initializes it. Each
 * shot then asks the ray to attack with the buffed attack info.
 */
using UnityEngine;

public class RayPierceShooter : WeaponNormal
{
    private RayPierce m_MyRay;

	public override int attackCount
	{
		get
		{
			return 1;
		}
	}

	protected override void Start()
	{
		// An empty or missing bullet type falls back to RayPierce.
		if (bulletType == null || bulletType == string.Empty)
		{
			bulletType = "RayPierce";
		}
		_attackInfo.bulletSpeed = 9999f;
		if (_firePoints.Count > 0 && _myUnit != null)
		{
			GameObject rayObject = BulletManager.CreateUnmanaged(bulletType, _myUnit);
			if ((bool)rayObject)
			{
				m_MyRay = rayObject.GetComponent<RayPierce>();
				m_MyRay.transform.SetParent(_firePoints[0]);
				m_MyRay.transform.localPosition = Vector3.zero;
				m_MyRay.transform.localEulerAngles = Vector3.zero;
				m_MyRay.Init(_myUnit);
			}
		}
		base.Start();
	}

	protected override bool FireImp()
	{
		m_MyRay.Attack(attackInfoBuffed);
        if (firePointEffects[0] != null)
        {
            firePointEffects[0].Play();
        }
        return true;
	}
}
