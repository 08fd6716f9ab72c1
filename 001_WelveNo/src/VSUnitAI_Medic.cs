/*
 * Drives a medic unit that, on each move tick, first tries to cast its shield skill and then
 * either holds still for a target or marches along its channel to moveEndPosY. The shield is cast
 * only when the skill is Ready and another unit in the medic's own channel list has a shield with
 * positive maximum hp, current hp below that maximum, and a position inside 90% of the skill
 * radius. Free attack searches the whole battle range and closes in on a target until it is within
 * attack distance.
 */
using UnityEngine;

public class VSUnitAI_Medic : VSUnitAI
{
    private SkillMedicShield skill;

    public VSUnitAI_Medic() { }

    protected override bool CmdUpdate_VSMove(VSUnitAI.Cmd cmd, bool firstIn)
    {
        // The cast attempt runs before any targeting, so a heal can go out even on ticks where the
        // unit stops for a target.
        _CastSkill();

        // 索敌
        m_AttackTargetUnit = _DetectTarget(m_AttackTargetUnit, attackDistance);
        if (m_AttackTargetUnit != null)
        {
            // Each branch that finds a target passes Vector3.zero to MoveTo and returns at once,
            // so lower-priority targets are not checked.
            unit.MoveTo(Vector3.zero);
            return true;
        }

        // 可以打基地
        m_AttackTargetUnit = _CanAttckEnemyBase();
        if (m_AttackTargetUnit != null)
        {
            unit.MoveTo(Vector3.zero);
            return true;
        }

        m_AttackTargetUnit = _CanAttckEnemyTurret();
        if (m_AttackTargetUnit != null)
        {
            unit.MoveTo(Vector3.zero);
            return true;
        }
        else
        {
            if (moveEndPosY > 0)
                unit.MoveTo(new Vector3(unit.transform.position.x, moveEndPosY, 1));
            else
                unit.MoveTo(new Vector3(unit.transform.position.x, moveEndPosY, 1));
            return true;
        }
    }

    protected override bool CmdUpdate_FreeAttack(VSUnitAI.Cmd cmd, bool firstIn)
    {
        m_AttackTargetUnit = _DetectTarget(m_AttackTargetUnit, VSConst.battleAllSearchDis);
        if (m_AttackTargetUnit != null)
        {
            Vector3 delta = m_AttackTargetUnit.position - unit.position;
            delta.z = 0f;

            // Squared lengths are compared to avoid a square root; z was zeroed above, so only the
            // x/y distance counts.
            if (delta.sqrMagnitude > attackDistance * attackDistance)
                unit.MoveTo(CibaMath.Z(m_AttackTargetUnit.position, 1.0f));
            else
                unit.MoveTo(Vector3.zero);
        }
        else
            unit.MoveTo(Vector3.zero);

        return true;
    }

    private void _CastSkill()
    {
        if (skill == null)
        {
            // The lookup result is cached, but while it is null (no MedicShield skill of this
            // type) it is retried every tick and the method returns without casting.
            skill = unit.skillList.Get("MedicShield") as SkillMedicShield;
        }
        if (skill == null)
        {
            return;
        }
        if (skill.GetSkillState() != SkillState.Ready)
        {
            return;
        }
        CibaLinkedList<VSUnitAI> unitList = VSBattle.chlUnits[player][channel];
        // A count of one or zero can only be this medic or nothing, so no ally is checked.
        if (unitList.Count <= 1)
        {
            return;
        }
        // The walk goes from the tail toward the head and stops at the first ally that qualifies,
        // so at most one cast happens per call.
        var node = unitList.Last;
        float _skill_range = skill.radius;
        while (node != null)
        {
            VSUnitAI vSAI = node.Value;
            Vector3 offset = unit.position - vSAI.unit.position;
            if (vSAI != this)
            {
                // 0.81 is 0.9 squared, so the cutoff is 90% of the radius: a radius of 200 admits
                // allies closer than 180.
                if (vSAI.unit.shield != null && vSAI.unit.shield.hp > 0 && vSAI.unit.shield.curHp < vSAI.unit.shield.hp && offset.sqrMagnitude < _skill_range * _skill_range * 0.81f)
                {
                    skill.Cast();
                    return;
                }
            }
            node = node.Previous;
        }
    }

}
