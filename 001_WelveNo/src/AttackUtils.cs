/*
 * Aiming and target-picking helpers for 2D combat. Positions are flattened to z = 0 before any
 * angle is taken. The RotateToTarget overloads turn a transform, a raw angle or a unit toward a
 * point, limited to a capped rate per frame. They then report whether the facing is close enough;
 * IsAimInTarget runs the same test without turning. A targetRadius of zero or less selects an
 * angle-tolerance test. Otherwise the facing ray must hit a circle of that radius around the
 * target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AttackUtils
{
	/// <summary>
	/// Turns t about z by at most rotateSpeed*deltaTime degrees; a speed of zero or less leaves it
	/// unturned. The test then uses the new angle and t.up, so the result already includes this
	/// frame's turn.
	/// </summary>
	public static bool RotateToTarget(Vector3 targetPos, float targetRadius, float targetAngleDiff, Transform t, float rotateSpeed)
	{
		Vector3 position = t.position;
		position.z = 0f;
		Vector3 flatTargetPos = targetPos;
		flatTargetPos.z = 0f;
		float targetAngle = CibaDir2D.DirToAngle(flatTargetPos - position);
		float angle = t.eulerAngles.z;
		if (rotateSpeed > 0f)
		{
			angle = Mathf.MoveTowardsAngle(angle, targetAngle, rotateSpeed * Time.deltaTime);
			t.eulerAngles = new Vector3(0f, 0f, angle);
		}
		if (targetRadius <= 0f)
		{
			if (Mathf.Abs(Mathf.DeltaAngle(angle, targetAngle)) <= targetAngleDiff)
			{
				return true;
			}
		}
		else if (CibaMath2D.RayIntersectionCircle(position, t.up, flatTargetPos, targetRadius))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Variant for callers that keep their own angle: myAngle is updated through ref. The test
	/// below uses angle and right captured before the turn, so it reflects the facing at the start
	/// of the frame.
	/// </summary>
	public static bool RotateToTarget(Vector3 targetPos, float targetRadius, float targetAngleDiff, float rotateSpeed, Vector3 myPos, ref float myAngle)
	{
		myPos.z = 0f;
		Vector3 flatTargetPos = targetPos;
		flatTargetPos.z = 0f;
		float targetAngle = CibaDir2D.DirToAngle(flatTargetPos - myPos);
		Vector2 right = CibaDir2D.AngleToDir(myAngle);
		float angle = myAngle;
		if (rotateSpeed > 0f)
		{
			myAngle = Mathf.MoveTowardsAngle(angle, targetAngle, rotateSpeed * Time.deltaTime);
		}
		if (targetRadius <= 0f)
		{
			if (Mathf.Abs(Mathf.DeltaAngle(angle, targetAngle)) <= targetAngleDiff)
			{
				return true;
			}
		}
		else if (CibaMath2D.RayIntersectionCircle(myPos, right, flatTargetPos, targetRadius))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// After turning, keeps unit.rotateZ, the transform's euler angles and unit.up in step, so the
	/// ray test reads the updated up vector.
	/// </summary>
	public static bool RotateToTarget(Vector3 targetPos, float targetRadius, float targetAngleDiff, Unit unit, float rotateSpeed)
	{
		Vector3 position = unit.position;
		position.z = 0f;
		Vector3 flatTargetPos = targetPos;
		flatTargetPos.z = 0f;
		float targetAngle = CibaDir2D.DirToAngle(flatTargetPos - position);
		float angle = unit.rotateZ;
		if (rotateSpeed > 0f)
		{
			angle = Mathf.MoveTowardsAngle(angle, targetAngle, rotateSpeed * Time.deltaTime);
			unit.rotateZ = angle;
			unit.transform.eulerAngles = new Vector3(0f, 0f, unit.rotateZ);
			unit.up = unit.transform.up;
		}
		if (targetRadius <= 0f)
		{
			if (Mathf.Abs(Mathf.DeltaAngle(angle, targetAngle)) <= targetAngleDiff)
			{
				return true;
			}
		}
		else if (CibaMath2D.RayIntersectionCircle(position, unit.up, flatTargetPos, targetRadius))
		{
			return true;
		}
		return false;
	}

	public static bool IsAimInTarget(Vector3 targetPos, float targetRadius, float targetAngleDiff, Transform t)
	{
		Vector3 position = t.position;
		position.z = 0f;
		Vector3 flatTargetPos = targetPos;
		flatTargetPos.z = 0f;
		if (targetRadius <= 0f)
		{
			float targetAngle = CibaDir2D.DirToAngle(flatTargetPos - position);
			float z = t.eulerAngles.z;
			if (Mathf.Abs(Mathf.DeltaAngle(z, targetAngle)) <= targetAngleDiff)
			{
				return true;
			}
		}
		else if (CibaMath2D.RayIntersectionCircle(position, t.up, flatTargetPos, targetRadius))
		{
			return true;
		}
		return false;
	}

	public static bool IsAimInTarget(Vector3 targetPos, float targetRadius, float targetAngleDiff, Vector3 myPos, Vector3 myDir)
	{
		myPos.z = 0f;
		Vector3 flatTargetPos = targetPos;
		flatTargetPos.z = 0f;
		if (targetRadius <= 0f)
		{
			float targetAngle = CibaDir2D.DirToAngle(flatTargetPos - myPos);
			float myAngle = CibaDir2D.DirToAngle(myDir);
			if (Mathf.Abs(Mathf.DeltaAngle(myAngle, targetAngle)) <= targetAngleDiff)
			{
				return true;
			}
		}
		else if (CibaMath2D.RayIntersectionCircle(myPos, myDir, flatTargetPos, targetRadius))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Without a lock, scans every non-friendly unit closer than attackDistance, compared squared.
	/// target becomes the nearest unit within angleRange/2 of the shooter's up. targetRotateLeast
	/// becomes the unit with the smallest angle, whatever the cone. With angleRange 5, a unit 2
	/// degrees off can be target, while one 10 degrees off can only be targetRotateLeast.
	/// </summary>
	public static void FindTarget(Transform shooter, Unit unit, float attackDistance, Unit targetLocked, out Unit target, out Unit targetRotateLeast, float angleRange = 5f)
	{
		target = null;
		targetRotateLeast = null;
		if (targetLocked == null)
		{
			Vector3 shooterUp = VSUtils.Up(shooter);
			float sqrAttackDistance = attackDistance * attackDistance;
			float nearestSqrDistance = 999999f;
			float leastAngle = 999f;
			foreach (Unit item in UnitManager.allUnits)
			{
				if (!FactionRelationship.IsFriend(unit, item))
				{
					Vector3 toTarget = item.transform.position - shooter.position;
					float sqrMagnitude = toTarget.sqrMagnitude;
					if (toTarget.sqrMagnitude < sqrAttackDistance)
					{
						float angle = Mathf.Abs(Vector3.Angle(shooterUp, toTarget));
						if (angle < angleRange / 2f && nearestSqrDistance > sqrMagnitude)
						{
							target = item;
							nearestSqrDistance = sqrMagnitude;
						}
						if (angle < leastAngle)
						{
							targetRotateLeast = item;
							leastAngle = angle;
						}
					}
				}
			}
			return;
		}
		// With a lock, only the locked unit counts. If it is out of range, both outputs stay null.
		// Otherwise it fills target when within 5 degrees, else targetRotateLeast.
		Vector3 lockedShooterUp = VSUtils.Up(shooter);
		float lockedSqrAttackDistance = attackDistance * attackDistance;
		Vector3 toLocked = targetLocked.transform.position - shooter.position;
		float lockedAngle = Mathf.Abs(Vector3.Angle(lockedShooterUp, toLocked));
		if (!(toLocked.sqrMagnitude < lockedSqrAttackDistance))
		{
			return;
		}
		if (lockedAngle < 5f)
		{
			target = targetLocked;
		}
		else
		{
			targetRotateLeast = targetLocked;
		}
	}

	/// <summary>
	/// An empty unitNameKey matches every name. The running best starts at 999999, so a unit is
	/// picked only if its squared distance is below that (about 1000 units), even when
	/// distanceRange is larger.
	/// </summary>
	public static Unit FindNearstTarget(Vector3 fromPos, Unit unit, string unitNameKey, float distanceRange = 99999f)
	{
		Unit result = null;
		float sqrDistanceRange = distanceRange * distanceRange;
		float nearestSqrDistance = 999999f;
		foreach (Unit item in UnitManager.allUnits)
		{
			if (!FactionRelationship.IsFriend(unit, item) && (unitNameKey == string.Empty || item.unitName.Contains(unitNameKey)))
			{
				Vector3 toTarget = item.transform.position - fromPos;
				float sqrMagnitude = toTarget.sqrMagnitude;
				if (toTarget.sqrMagnitude < sqrDistanceRange && nearestSqrDistance > sqrMagnitude)
				{
					result = item;
					nearestSqrDistance = sqrMagnitude;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// A unit that is not moving is aimed at directly. Otherwise the law of cosines gives
	/// d²(1-(vb/vt)²) - 2m·cos(angle)·d + m² = 0, where d is the distance the target moves before
	/// the hit. Example: m=10, angle 90, bullet twice the target speed gives A=-3, B=0, C=100 and
	/// d=(-√1200)/(-6)≈5.77. The bullet then covers √133.3≈11.55 = 2·5.77. A negative discriminant
	/// keeps the current position.
	/// </summary>
	public static Vector3 ShootPointHit(Transform gun, Unit target, float bulletSpeed)
	{
		Vector3 result = target.transform.position;
		if (!target.mainFrame.inMoving)
		{
			return result;
		}
		Vector3 targetToGun = gun.position - target.transform.position;
		targetToGun.z = 0f;
		Vector3 direction = target.velocity;
		direction.Normalize();
		float angle = Vector3.Angle(targetToGun, direction);
		float magnitude = targetToGun.magnitude;
		float speed = target.speed;
		float quadA = 1f - Mathf.Pow(bulletSpeed / speed, 2f);
		float quadB = -(2f * magnitude * Mathf.Cos(angle * ((float)Math.PI / 180f)));
		float quadC = magnitude * magnitude;
		float discriminant = quadB * quadB - 4f * quadA * quadC;
		if (discriminant >= 0f)
		{
			float distance = (0f - quadB - Mathf.Sqrt(discriminant)) / (2f * quadA);
			result = target.transform.position + direction * distance;
		}
		return result;
	}

	/// <summary>
	/// Remembers units already handled in one pass. Test returns true and records the unit the
	/// first time it sees it, and false on repeats. Clear resets it between passes.
	/// </summary>
	public class AttackRangeFilter
	{
		private List<Unit> cache = new List<Unit>(64);
		
		public void Clear()
		{
			this.cache.Clear();
		}
		
		public bool Test(TargetPick targetPick)
		{
			Unit ownUnit = targetPick.ownUnit;
			bool cached = this.cache.Contains(ownUnit);
			if (!cached)
			{
				this.cache.Add(ownUnit);
			}
			return !cached;
		}
		
		public void Add(Unit unit)
		{
			this.cache.Add(unit);
		}
		
		public bool Test(Unit unit)
		{
			bool cached = this.cache.Contains(unit);
			if (!cached)
			{
				this.cache.Add(unit);
			}
			return !cached;
		}
		
		public void ClearNull()
		{
			// Walks backward so RemoveAt does not skip the entry after a removed null.
			for (int i = this.cache.Count - 1; i >= 0; i--)
			{
				if (this.cache[i] == null)
				{
					this.cache.RemoveAt(i);
				}
			}
		}
	}

	public struct TargetFound
	{
		public Unit target;
		public Unit targetPotential;
	}
}
