/*
 * Chooses and keeps an enemy target for a weapon and derives aim values for it. TargetFinder holds
 * the chosen unit together with a radius and an angle value from TargetFinderHelper.CalcAimRadius,
 * which the weapon then uses when rotating or checking its aim. TargetFinder_Unit2Enemy only
 * records a target given from outside. TargetFinder_Weapon2Enemy keeps its current target while it
 * stays inside the slot's arc and range, rechecking the range at most every 0.2 seconds, and
 * otherwise scans the opposing player's units.
 */
using UnityEngine;

public class TargetFinderHelper
{
    /// <summary>
    /// Very large targets get an aim radius between 0 and 60% of boundRadius and an angle value of
    /// 0. Other targets get radius 0 and an angle value of 0.5 for sizes up to M or 2 above that. A
    /// null target yields zeros.
    /// </summary>
    public static void CalcAimRadius(Unit target, out float targetRadius, out float targetAngleDiff)
    {
        if (target != null)
        {
            if (target.isVeryLarge)
            {
                targetAngleDiff = 0;
                targetRadius = target.boundRadius*Random.Range(0f, 0.6f);
            }
            else if (target.unitSize <= UnitSize.M)
            {
                targetRadius = 0;
                targetAngleDiff = 0.5f;
            }
            else
            {
                targetRadius = 0;
                targetAngleDiff = 2;
            }
        }
        else
        {
            targetRadius = 0;
            targetAngleDiff = 0;
        }
    }
}

public class TargetFinder
{
    public Unit curTarget;
    public float targetRadius;
    public float targetAngleDiff;
}

public class TargetFinder_Unit2Enemy : TargetFinder
{
    public void Set(Unit target)
    {
        // Aim values are recalculated only when the target changes, so a very large target keeps
        // one random radius until it is replaced.
        if (curTarget != target)
        {
            curTarget = target;

            TargetFinderHelper.CalcAimRadius(curTarget, out targetRadius, out targetAngleDiff);
        }
    }
}

public class TargetFinder_Weapon2Enemy : TargetFinder
{
    float _time;

    public Unit Find(Unit myUnit, Transform shooter, Weapon weapon, float rotate, float rotateRange)
    {
        Vector3 dstDir;
        float angle;

        if (curTarget != null && curTarget.isValid)
        {
            dstDir = curTarget.position - shooter.position;
            angle = CibaDir2D.Angle(dstDir, rotate);

            // The arc is centred on rotate, so a rotateRange of 90 accepts angles under 45.
            if (angle < rotateRange / 2)
            {
                // Within 0.2 seconds of the last check, the current target is kept without a range
                // test.
                if (_time + 0.2f > Time.time)
                {
                    return curTarget;
                }

                if (CibaDir2D.DistanceLessThan(curTarget.position, shooter.position, weapon.fireDistanceBuffed))
                {
                    _time = Time.time;
                    return curTarget;
                }
            }
        }

        Unit target1 = null;
        Unit target2 = null;
        _time = Time.time;
        // The range is squared and compared with sqrMagnitude, so no square root is needed; for
        // example, a range of 10 is compared as 100.
        float distance1 = weapon.fireDistanceBuffed * weapon.fireDistanceBuffed;//Find near
        float node1 = 100000000000;
        float node2 = 100000000000;

        // For player ids 0 and 1 this gives the other id.
        int enemyId = 1 - myUnit.playerId;
        //find new from enemys
        var pool = UnitManager.GetUnits(enemyId);
        foreach (Unit unit in pool)
        {
            Vector3 toDir = unit.position - shooter.position;
            float distance=toDir.sqrMagnitude;
            float angle1 = CibaDir2D.Angle(toDir, rotate);

            if (toDir.sqrMagnitude < distance1
                && angle1 < rotateRange / 2)
            {
                // Units more than 90 from the facing go into a fallback slot; the nearest of those
                // is used only if no unit within 90 was found.
                if (angle1 > 90)
                {
                    if (node2 > distance)
                    {
                        target2 = unit;
                        node2 = distance;
                    }
                }
                else if (node1 > distance)
                {
                    target1 = unit;
                    node1 = distance;
                }
            }
        }

        if (target1 == null)
        {
            curTarget = target2;
        }
        else
        {
            curTarget = target1;
        }
        // Aim values are recomputed only after a scan, so a kept target keeps its earlier ones; a
        // failed scan leaves curTarget null and the aim values at zero.
        TargetFinderHelper.CalcAimRadius(curTarget, out targetRadius, out targetAngleDiff);
        return curTarget;
    }
    /// <summary>
    /// Used when the unit has a locked target. A still-valid current target is kept by the same
    /// rules as Find, with range measured from myUnit. Otherwise the locked target is returned only
    /// if it lies inside both the range and the arc, and null is returned if not.
    /// </summary>
    public Unit Set(Unit myUnit, Transform shooter, Weapon weapon, float rotate, float rotateRange, Unit target)
    {
        if (curTarget != null && curTarget.isValid)
        {
            if (_time + 0.2f > Time.time)
            {
                return curTarget;
            }

            if (CibaDir2D.DistanceLessThan(curTarget.position, myUnit.position, weapon.fireDistanceBuffed))
            {
                _time = Time.time;
                return curTarget;
            }
        }

        Vector3 toDir = target.position - shooter.position;
        float distance = toDir.sqrMagnitude;
        float angle = CibaDir2D.Angle(toDir, rotate);
        float distance2 = weapon.fireDistanceBuffed * weapon.fireDistanceBuffed;

        if (toDir.sqrMagnitude < distance2
            && angle < rotateRange / 2)
        {
            TargetFinderHelper.CalcAimRadius(target, out targetRadius, out targetAngleDiff);
            return target;
        }
        return null;
    }
}
