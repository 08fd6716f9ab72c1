/*
 * Works out what an attack hits: a shield, a plain unit, or a part of an assembled unit. Input can
 * be a raycast hit, a collider, a collision or a unit, and the result is stored with a point, a
 * normal and the owning unit. Each From and IsTarget call first clears the pick, fills one of
 * shield, unit or part by collider tag or unit kind, sets ownUnit, and ends with Check. Check
 * moves an owner that is no longer valid into invalidUnit and empties the rest. ToShield and
 * ToUnit then redirect the hit to the owner's working shield or back to its body, and the true,
 * false and ! operators let a pick be tested directly in conditions.
 */
using UnityEngine;

public class TargetPick
{
    [LuaInterface.NoToLuaAttribute]
    public static RaycastHit2D[] __hits = new RaycastHit2D[Const.CAST_HIT_CACHE_COUNT];

    #region Propertiy
    public Vector2 point { get; private set; }
    public Vector2 normal { get; private set; }
    public Shield shield { get; private set; }
    public Unit unit { get; private set; }
    public Part part { get; private set; }

    // 判断target是否合法时，不去判断，但是此处会设置，获取当前值用
    public Unit ownUnit { get; private set; }

    // 检查完发现无效的时候的目标，获取此目标用
    public Unit invalidUnit { get; private set; }

    public bool pickedButInvalid { get { return invalidUnit != null; } }
    public bool pickedAnValid { get { return ownUnit != null; } }

    public bool picked { get { return ownUnit != null || invalidUnit != null; } }
    /// <summary>
    /// Unlike pickedAnValid, this is also true when the owner is set but has since become invalid.
    /// </summary>
    public bool isNone { get { return ownUnit == null || !ownUnit.isValid; } }
    public bool isAlive { get { return ownUnit != null && ownUnit.isAlive; } }
    #endregion

    /// <summary>
    /// Checks the hit unit's shield first, then the shield of the part's unit, and clears unit or
    /// part so the shield is the only hit. With no working shield it returns false and leaves the
    /// pick as it was; point and normal never move.
    /// </summary>
    public bool ToShield()
    {
        if (unit != null && unit.shield != null && unit.shield.IsWork())
        {
            shield = unit.shield;
            unit = null;
            return true;
        }
        if (part != null && part.unit.shield != null && part.unit.shield.IsWork())
        {
            shield = part.unit.shield;
            part = null;
            return true;
        }
        return false;
    }

    /// <summary>
    /// An assembled owner is hit through its root part, and any other owner is hit directly;
    /// nothing changes if the owner is missing or invalid.
    /// </summary>
    public void ToUnit()
    {
        if (ownUnit != null && ownUnit.isValid)
        {
            if (ownUnit.isAssemblyUnit)
                part = ((AssembleUnit)ownUnit).rootPart;
            else
                unit = ownUnit;
            shield = null;
        }
    }

    /// <summary>
    /// On failure, picked stays true through invalidUnit while isNone reports no usable target.
    /// </summary>
    public bool Check()
    {
        if (ownUnit == null || !ownUnit.isValid)
        {
            // picked但不合法的takeover
            invalidUnit = ownUnit; ownUnit = null;

            shield = null;
            part = null;
            unit = null;
            return false;
        }
        return true;
    }

    #region operators
    /// <summary>
    /// Lets a pick be used as if (pick) to test for a valid owner, and !pick to test for none.
    /// </summary>
    public static bool operator true(TargetPick p) { return p.isNone == false; }
    public static bool operator false(TargetPick p) { return p.isNone; }
    public static bool operator !(TargetPick p) { return p.isNone; }
    #endregion

    public void Clear()
    {
        ownUnit = null;
        invalidUnit = null;
        shield = null;
        part = null;
        unit = null;
    }

    /// <summary>
    /// Only the tags Shield, Unit and Part are recognised; any other tag returns false with the
    /// pick cleared.
    /// </summary>
    public bool From(ref RaycastHit2D hit)
    {
        Clear();

        if (hit.collider.tag == "Shield")
        {
            shield = hit.collider.GetComponent<Shield>();
            point = hit.point;
            normal = hit.normal;
            ownUnit = shield.unit;
            return Check();
        }

        if (hit.collider.tag == "Unit")
        {
            unit = hit.collider.GetComponent<Unit>();
            point = hit.point;
            normal = hit.normal;
            ownUnit = unit;
            return Check();
        }

        if (hit.collider.tag == "Part")
        {
            part = hit.collider.GetComponent<Part>();
            point = hit.point;
            normal = hit.normal;
            ownUnit = part.unit;
            return Check();
        }
        return false;
    }

    /// <summary>
    /// 根据碰撞体和攻击起始点获得受击目标信息，此返回点为碰撞体中心到攻击起始点的方向的随机点
    /// </summary>
    /// <param name="collider">受击碰撞体</param>
    /// <param name="attackFromPos">攻击起始点</param>
    /// <param name="randomPoint">特指点为false时，为了让每发子弹尽量不重叠，使用点乘参数，不能重复调用</param>
    public bool From(Collider2D collider, Vector2 attackFromPos, bool randomPoint = true, float pointDisFactor = -1)
    {
        Clear();

        if (!randomPoint && pointDisFactor < 0)
            pointDisFactor = Random.Range(0.7f, 1.2f);

        if (collider.tag == "Shield")
        {
            shield = collider.GetComponent<Shield>();

            // The normal points from the owner's centre toward the attacker. A random point is
            // taken inside a circle of the smaller shield radius; otherwise the point is 0.9 of
            // that radius toward the attacker, so radius 10 with an attacker due east gives 9
            // units east.
            Vector2 normalized = (attackFromPos - (Vector2)shield.unit.position).normalized;
            if (randomPoint)
                point = (Vector2)shield.unit.position + Random.insideUnitCircle * Mathf.Min(shield.shieldRadiusX, shield.shieldRadiusY);
            else
                point = Mathf.Min(shield.shieldRadiusX, shield.shieldRadiusY) * 0.9f * normalized + (Vector2)shield.unit.position;
            normal = normalized;

            ownUnit = shield.unit;
            return Check();
        }

        if (collider.tag == "Unit")
        {
            unit = collider.GetComponent<Unit>();

            // Same placement as the shield case, but using the unit's boundRadius.
            Vector2 normalized = (attackFromPos - (Vector2)unit.position).normalized;
            if (randomPoint)
                point = (Vector2)unit.position + Random.insideUnitCircle * unit.boundRadius;
            else
                point = unit.boundRadius * 0.9f * normalized + (Vector2)unit.position;
            normal = normalized;

            ownUnit = unit;
            return Check();
        }

        if (collider.tag == "Part")
        {
            part = collider.GetComponent<Part>();

            Vector2 normalized = (attackFromPos - (Vector2)part.unit.position).normalized;
            if (randomPoint)
                point = (Vector2)part.unit.position + Random.insideUnitCircle * part.unit.boundRadius;
            else
                point = part.unit.boundRadius * 0.9f * normalized + (Vector2)part.unit.position;
            normal = normalized;

            ownUnit = part.unit;
            return Check();
        }
        return false;
    }

    /// <summary>
    /// 根据单位和攻击起始点获得受击目标信息
    /// </summary>
    /// <param name="target">单位</param>
    /// <param name="attackFromPos">攻击起始点</param>
    /// <param name="randomPoint">特指点为false时，为了让每发子弹尽量不重叠，使用点乘参数</param>
    public bool From(Unit target, Vector2 attackFromPos, bool randomPoint = true, float pointDisFactor = -1)
    {
        if (target == null)
            return false;

        Clear();

        // For a fixed point with no factor given, a factor between 0.7 and 1.2 is drawn. Only the
        // shield branch below uses it, scaling the smaller shield radius toward the attacker.
        if (!randomPoint && pointDisFactor < 0)
            pointDisFactor = Random.Range(0.7f, 1.2f);

        // A working shield is chosen before the body.
        if (target.shield != null && target.shield.IsWork())
        {
            shield = target.shield;

            Vector2 normalized = (attackFromPos - (Vector2)target.position).normalized;
            if (randomPoint)
                point = (Vector2)target.position + Random.insideUnitCircle * Mathf.Min(shield.shieldRadiusX, shield.shieldRadiusY);
            else
                point = Mathf.Min(shield.shieldRadiusX, shield.shieldRadiusY) * pointDisFactor * normalized + (Vector2)target.position;
            normal = normalized;
            ownUnit = target;
            return Check();
        }

        // BaseZero units are hit as a plain unit; other units need to be assembled.
        if (target.unitClass == UnitClass.BaseZero)
        {
            unit = target;

            Vector2 normalized = (attackFromPos - (Vector2)target.position).normalized;
            if (randomPoint)
                point = (Vector2)target.position + Random.insideUnitCircle * target.boundRadius;
            else
                point = target.boundRadius * 0.9f * normalized + (Vector2)target.position;
            normal = normalized;
            ownUnit = target;
            return Check();
        }

        if (target.isAssemblyUnit)
        {
            part = ((AssembleUnit)target).rootPart;
            // Without a root part it returns false, and ownUnit stays empty from the Clear call.
            if (part == null)
                return false;

            Vector2 normalized = (attackFromPos - (Vector2)target.position).normalized;
            if (randomPoint)
                point = (Vector2)target.position + Random.insideUnitCircle * target.boundRadius;
            else
                point = target.boundRadius * 0.9f * normalized + (Vector2)target.position;
            normal = normalized;
            ownUnit = part.unit;
            return Check();
        }
        return false;
    }

    public bool From(Collision2D coll)
    {
        Clear();

        if (coll.collider.tag == "Shield")
        {
            shield = coll.collider.GetComponent<Shield>();
            // Takes the first contact point and normal, so the collision needs at least one
            // contact.
            point = coll.contacts[0].point;
            normal = coll.contacts[0].normal;
            ownUnit = shield.unit;
            return Check();
        }

        if (coll.collider.tag == "Unit")
        {
            unit = coll.collider.GetComponent<Unit>();
            point = coll.contacts[0].point;
            normal = coll.contacts[0].normal;
            ownUnit = unit;
            return Check();
        }

        if (coll.collider.tag == "Part")
        {
            part = coll.collider.GetComponent<Part>();
            point = coll.contacts[0].point;
            normal = coll.contacts[0].normal;
            ownUnit = part.unit;
            return Check();
        }
        return false;
    }

    /// <summary>
    /// Succeeds only when the hit belongs to the given target: a shield must be target.shield, and
    /// a unit or part must resolve to the target itself.
    /// </summary>
    public bool IsTarget(Unit target, ref RaycastHit2D hit)
    {
        Clear();

        if (hit.collider.tag == "Shield")
        {
            var s = hit.collider.GetComponent<Shield>();
            if (target.shield != s)
                return false;

            shield = s;
            point = hit.point;
            normal = hit.normal;
            ownUnit = shield.unit;
            return Check();
        }

        if (hit.collider.tag == "Unit")
        {
            var u = hit.collider.GetComponent<Unit>();
            if (u != target)
                return false;
            unit = u;
            point = hit.point;
            normal = hit.normal;
            ownUnit = unit;
            return Check();
        }

        if (hit.collider.tag == "Part")
        {
            var p = hit.collider.GetComponent<Part>();
            if (p.unit != target)
                return false;
            part = p;
            point = hit.point;
            normal = hit.normal;
            ownUnit = part.unit;
            return Check();
        }
        return false;
    }

    /// <summary>
    /// Shield colliders never match, so a raycast loop can look past shields to the body.
    /// </summary>
    public bool IsTarget_OnlyMain(Unit target, ref RaycastHit2D hit)
    {
        Clear();

        if (hit.collider.tag == "Unit")
        {
            var u = hit.collider.GetComponent<Unit>();
            if (u != target)
                return false;

            unit = u;
            point = hit.point;
            normal = hit.normal;
            ownUnit = unit;
            return Check();
        }

        if (hit.collider.tag == "Part")
        {
            var p = hit.collider.GetComponent<Part>();
            if (p.unit != target)
                return false;
            part = p;
            point = hit.point;
            normal = hit.normal;
            ownUnit = part.unit;
            return Check();
        }
        return false;
    }

    public bool PickAppointed(Unit target, Vector3 fromPos, Vector3 dir, float length)
    {
        // Hits are checked in the order the raycast returns them, and the first one belonging to
        // the target decides the result.
        int c = Physics2D.RaycastNonAlloc(fromPos, dir, __hits, length, LayerManager.GetLayer(target).unitMask);
        for (int i = 0; i < c; i++)
        {
            if (IsTarget(target, ref __hits[i]))
            {
                // A hit on a shield that no longer works fails the pick. Otherwise ToShield turns
                // a body hit into a hit on the target's working shield.
                if (shield != null && !shield.IsWork())
                    return false;
                ToShield();
                return true;
            }
        }
        return false;
    }

    public bool PickAppointed_IgnoreShield(Unit target, Vector3 fromPos, Vector3 dir, float length)
    {
        int c = Physics2D.RaycastNonAlloc(fromPos, dir, __hits, length, LayerManager.GetLayer(target).unitMask);
        for (int i = 0; i < c; i++)
        {
            if (IsTarget_OnlyMain(target, ref __hits[i]))
            {
                return true;
            }
        }
        return false;
    }
}
