using System;
using System.Collections.Generic;
using UnityEngine;

public class AttackUtils
{
	public static bool RotateToTarget(Vector3 targetPos, float targetRadius, float targetAngleDiff, Transform t, float rotateSpeed)
	{
		Vector3 position = t.position;
		position.z = 0f;
		Vector3 vector = targetPos;
		vector.z = 0f;
		float num = CibaDir2D.DirToAngle(vector - position);
		float num2 = t.eulerAngles.z;
		if (rotateSpeed > 0f)
		{
			num2 = Mathf.MoveTowardsAngle(num2, num, rotateSpeed * Time.deltaTime);
			t.eulerAngles = new Vector3(0f, 0f, num2);
		}
		if (targetRadius <= 0f)
		{
			if (Mathf.Abs(Mathf.DeltaAngle(num2, num)) <= targetAngleDiff)
			{
				return true;
			}
		}
		else if (CibaMath2D.RayIntersectionCircle(position, t.up, vector, targetRadius))
		{
			return true;
		}
		return false;
	}

	public static bool RotateToTarget(Vector3 targetPos, float targetRadius, float targetAngleDiff, float rotateSpeed, Vector3 myPos, ref float myAngle)
	{
		myPos.z = 0f;
		Vector3 vector = targetPos;
		vector.z = 0f;
		float num = CibaDir2D.DirToAngle(vector - myPos);
		Vector2 right = CibaDir2D.AngleToDir(myAngle);
		float num2 = myAngle;
		if (rotateSpeed > 0f)
		{
			myAngle = Mathf.MoveTowardsAngle(num2, num, rotateSpeed * Time.deltaTime);
		}
		if (targetRadius <= 0f)
		{
			if (Mathf.Abs(Mathf.DeltaAngle(num2, num)) <= targetAngleDiff)
			{
				return true;
			}
		}
		else if (CibaMath2D.RayIntersectionCircle(myPos, right, vector, targetRadius))
		{
			return true;
		}
		return false;
	}

	public static bool RotateToTarget(Vector3 targetPos, float targetRadius, float targetAngleDiff, Unit unit, float rotateSpeed)
	{
		Vector3 position = unit.position;
		position.z = 0f;
		Vector3 vector = targetPos;
		vector.z = 0f;
		float num = CibaDir2D.DirToAngle(vector - position);
		float num2 = unit.rotateZ;
		if (rotateSpeed > 0f)
		{
			num2 = Mathf.MoveTowardsAngle(num2, num, rotateSpeed * Time.deltaTime);
			unit.rotateZ = num2;
			unit.transform.eulerAngles = new Vector3(0f, 0f, unit.rotateZ);
			unit.up = unit.transform.up;
		}
		if (targetRadius <= 0f)
		{
			if (Mathf.Abs(Mathf.DeltaAngle(num2, num)) <= targetAngleDiff)
			{
				return true;
			}
		}
		else if (CibaMath2D.RayIntersectionCircle(position, unit.up, vector, targetRadius))
		{
			return true;
		}
		return false;
	}

	public static bool IsAimInTarget(Vector3 targetPos, float targetRadius, float targetAngleDiff, Transform t)
	{
		Vector3 position = t.position;
		position.z = 0f;
		Vector3 vector = targetPos;
		vector.z = 0f;
		if (targetRadius <= 0f)
		{
			float num = CibaDir2D.DirToAngle(vector - position);
			float z = t.eulerAngles.z;
			if (Mathf.Abs(Mathf.DeltaAngle(z, num)) <= targetAngleDiff)
			{
				return true;
			}
		}
		else if (CibaMath2D.RayIntersectionCircle(position, t.up, vector, targetRadius))
		{
			return true;
		}
		return false;
	}

	public static bool IsAimInTarget(Vector3 targetPos, float targetRadius, float targetAngleDiff, Vector3 myPos, Vector3 myDir)
	{
		myPos.z = 0f;
		Vector3 vector = targetPos;
		vector.z = 0f;
		if (targetRadius <= 0f)
		{
			float num = CibaDir2D.DirToAngle(vector - myPos);
			float num2 = CibaDir2D.DirToAngle(myDir);
			if (Mathf.Abs(Mathf.DeltaAngle(num2, num)) <= targetAngleDiff)
			{
				return true;
			}
		}
		else if (CibaMath2D.RayIntersectionCircle(myPos, myDir, vector, targetRadius))
		{
			return true;
		}
		return false;
	}

	public static void FindTarget(Transform shooter, Unit unit, float attackDistance, Unit targetLocked, out Unit target, out Unit targetRotateLeast, float angleRange = 5f)
	{
		target = null;
		targetRotateLeast = null;
		if (targetLocked == null)
		{
			Vector3 a = VSUtils.Up(shooter);
			float num = attackDistance * attackDistance;
			float num2 = 999999f;
			float num3 = 999f;
			foreach (Unit item in UnitManager.allUnits)
			{
				if (!FactionRelationship.IsFriend(unit, item))
				{
					Vector3 vector = item.transform.position - shooter.position;
					float sqrMagnitude = vector.sqrMagnitude;
					if (vector.sqrMagnitude < num)
					{
						float num4 = Mathf.Abs(Vector3.Angle(a, vector));
						if (num4 < angleRange / 2f && num2 > sqrMagnitude)
						{
							target = item;
							num2 = sqrMagnitude;
						}
						if (num4 < num3)
						{
							targetRotateLeast = item;
							num3 = num4;
						}
					}
				}
			}
			return;
		}
		Vector3 a2 = VSUtils.Up(shooter);
		float num5 = attackDistance * attackDistance;
		Vector3 vector2 = targetLocked.transform.position - shooter.position;
		float num6 = Mathf.Abs(Vector3.Angle(a2, vector2));
		if (!(vector2.sqrMagnitude < num5))
		{
			return;
		}
		if (num6 < 5f)
		{
			target = targetLocked;
		}
		else
		{
			targetRotateLeast = targetLocked;
		}
	}

	public static Unit FindNearstTarget(Vector3 fromPos, Unit unit, string unitNameKey, float distanceRange = 99999f)
	{
		Unit result = null;
		float num = distanceRange * distanceRange;
		float num2 = 999999f;
		foreach (Unit item in UnitManager.allUnits)
		{
			if (!FactionRelationship.IsFriend(unit, item) && (unitNameKey == string.Empty || item.unitName.Contains(unitNameKey)))
			{
				Vector3 vector = item.transform.position - fromPos;
				float sqrMagnitude = vector.sqrMagnitude;
				if (vector.sqrMagnitude < num && num2 > sqrMagnitude)
				{
					result = item;
					num2 = sqrMagnitude;
				}
			}
		}
		return result;
	}

	public static Vector3 ShootPointHit(Transform gun, Unit target, float bulletSpeed)
	{
		Vector3 result = target.transform.position;
		if (!target.mainFrame.inMoving)
		{
			return result;
		}
		Vector3 vector = gun.position - target.transform.position;
		vector.z = 0f;
		Vector3 direction = target.velocity;
		direction.Normalize();
		float num = Vector3.Angle(vector, direction);
		float magnitude = vector.magnitude;
		float speed = target.speed;
		float num2 = 1f - Mathf.Pow(bulletSpeed / speed, 2f);
		float num3 = -(2f * magnitude * Mathf.Cos(num * ((float)Math.PI / 180f)));
		float num4 = magnitude * magnitude;
		float num5 = num3 * num3 - 4f * num2 * num4;
		if (num5 >= 0f)
		{
			float num6 = (0f - num3 - Mathf.Sqrt(num5)) / (2f * num2);
			result = target.transform.position + direction * num6;
		}
		return result;
	}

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
			bool flag = this.cache.Contains(ownUnit);
			if (!flag)
			{
				this.cache.Add(ownUnit);
			}
			return !flag;
		}
		
		public void Add(Unit unit)
		{
			this.cache.Add(unit);
		}
		
		public bool Test(Unit unit)
		{
			bool flag = this.cache.Contains(unit);
			if (!flag)
			{
				this.cache.Add(unit);
			}
			return !flag;
		}
		
		public void ClearNull()
		{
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
