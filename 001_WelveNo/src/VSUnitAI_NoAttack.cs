/*
 * Marches a unit along its channel to moveEndPosY at its current x and halts whenever a detected
 * target, the enemy base or an enemy turret is found, checked in that order. The class itself
 * never aims or fires, and both branches of the final moveEndPosY test issue the same move.
 */
using UnityEngine;

public class VSUnitAI_NoAttack : VSUnitAI
{
    public VSUnitAI_NoAttack() { }

    protected override bool CmdUpdate_VSMove(VSUnitAI.Cmd cmd, bool firstIn)
    {
        // 索敌
        m_AttackTargetUnit = _DetectTarget(m_AttackTargetUnit, attackDistance);
        if (m_AttackTargetUnit != null)
        {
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
}
