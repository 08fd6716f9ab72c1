/*
 * Picks and checks a skill's target. A SkillTarget holds one unit when its type is SingleEnemy,
 * and the two ISkillTargetFinder classes fill it for a Skill. Each finder reuses one SkillTarget
 * instance, whose type is set in OnNew. Find keeps the caller's current target for up to 0.2
 * seconds after the last search if it is still in range; otherwise it searches again and returns
 * that shared instance or null. OnInit resets the timer so the next Find searches at once.
 */
using UnityEngine;

public class SkillTarget
{
    public SkillTargetType type;
    // 单体目标单位
    public Unit single;

    public SkillTarget()
    {
    }

    /// <summary>
    /// Compares squared lengths, so no square root is taken: a distance of 10 passes any gap whose
    /// squared length is under 100. A missing or invalid single target fails, and any type other
    /// than SingleEnemy always passes.
    /// </summary>
    public bool DistanceCheck(Vector3 caster, float distance)
    {
        if (type == SkillTargetType.SingleEnemy)
        {
            if (single == null || !single.isValid)
                return false;
            return (caster - single.position).sqrMagnitude < distance * distance;
        }
        return true;
    }

    /// <summary>
    /// Only SingleEnemy targets store the unit; for other types the target is left unchanged.
    /// </summary>
    public void FromUnit(Unit unit)
    {
        if (type == SkillTargetType.SingleEnemy)
        {
            single = unit;
        }
    }

    public void Clear()
    {
        single = null;
    }
}


public class TargetHelper
{

}

public class STFinder_DistanceInAllEnemyNoTB : ISkillTargetFinder
{
    /// <summary>
    /// Time of the last search. Starting at -1 keeps Time.time - _findTime at least 1, so the first
    /// Find always searches.
    /// </summary>
    private float _findTime = -1;
    /// <summary>
    /// Shared result returned by Find, so a caller holding it sees it change on the next search.
    /// </summary>
    private SkillTarget _target = new SkillTarget();

    public STFinder_DistanceInAllEnemyNoTB()
    {
    }

    public bool Check(SkillTarget target, Skill skill)
    {
        // A null target counts as passing.
        if (target != null)
            return target.DistanceCheck(skill.unit.position, skill.infoSkill.target.castDistance) && skill.CheckTarget(target);
        return true;
    }

    public SkillTarget Find(SkillTarget curTarget, Skill skill)
    {
        // Within 0.2 s of the last search, a target still in cast range is kept without scanning
        // again.
        if (curTarget != null && (Time.time - _findTime) < 0.2f && curTarget.DistanceCheck(skill.unit.position, skill.infoSkill.target.castDistance))
            return curTarget;

        _findTime = Time.time;

        // For player ids 0 and 1, this scans the other side's units; for example, id 0 scans the
        // units of 1.
        var units = UnitManager.GetUnits(1 - skill.unit.playerId);
        Vector3 pos = skill.unit.position;
        float dis = skill.infoSkill.target.castDistance * skill.infoSkill.target.castDistance;
        foreach (var it in units)
        {
            if (it == null || !it.isValid)
                continue;

            var d = skill.unit.position - it.position;
            // Drops z so only the 2D gap is compared with the squared cast distance.
            d.z = 0;
            if (d.sqrMagnitude < dis)
            {
                // The first unit in list order that passes CheckTarget is returned, not the
                // nearest one.
                _target.FromUnit(it);
                if (skill.CheckTarget(_target))
                    return _target;
            }
        }
        _target.Clear();
        return null;
    }

    public void OnNew(Skill skill)
    {
        _target.type = skill.infoSkill.target.type;
    }

    public void OnInit(Skill skill)
    {
        _findTime = -1;
    }
}

public class STFinder_DistanceInChannelEnemy : ISkillTargetFinder
{
    private VSUnitAI _unitAI;
    private float _findTime = -1;
    private SkillTarget _target = new SkillTarget();

    public STFinder_DistanceInChannelEnemy()
    {
    }

    public bool Check(SkillTarget target, Skill skill)
    {
        if (target != null)
            return target.DistanceCheck(skill.unit.position, skill.infoSkill.target.castDistance) && skill.CheckTarget(target);
        return true;
    }

    public SkillTarget Find(SkillTarget curTarget, Skill skill)
    {
        // The VSUnitAI is looked up once and cached; without one, Find always returns null.
        if (_unitAI == null)
            _unitAI = skill.unit.GetComponent<VSUnitAI>();
        if (_unitAI == null)
            return null;

        if (curTarget != null && (Time.time - _findTime) < 0.2f && curTarget.DistanceCheck(skill.unit.position, skill.infoSkill.target.castDistance))
            return curTarget;

        _findTime = Time.time;
        // The AI does the search, with a radius taken from skill.castDistance.
        Unit crTarget = _unitAI.FindTargetUnit(skill.castDistance);
        if (crTarget != null && crTarget.isValid)
        {
            _target.FromUnit(crTarget);
            if (skill.CheckTarget(_target))
                return _target;
        }
        _target.Clear();
        return null;
    }

    public void OnNew(Skill skill)
    {
        // Fixed to SingleEnemy so that FromUnit always stores the unit.
        _target.type = SkillTargetType.SingleEnemy;
    }

    public void OnInit(Skill skill)
    {
        _findTime = -1;
    }
}
