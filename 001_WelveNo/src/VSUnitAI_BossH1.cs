/*
 * Summoning boss that summons on every VSMove update. It engages the first nearby unit, or else
 * the enemy base or a turret, with lock, aim and held fire. With no target it clears lock and aim
 * and advances with fire released.
 */
using UnityEngine;


public class VSUnitAI_BossH1 : VSUnitAI_Summoner
{
    protected override bool CmdUpdate_VSMove(Cmd cmd, bool firstIn)
    {
        // Units flagged isOtherUnit skip the whole update, including summoning.
        if(isOtherUnit)
            return true;

        _Summon();

        m_AttackTargetUnit = _DetectTarget(m_AttackTargetUnit, attackDistance);
        if(m_AttackTargetUnit == null)
        {
            m_AttackTargetUnit = _CanAttckEnemyBaseOrTurret();
        }

        if(m_AttackTargetUnit != null)
        {
            unit.targetLocked = m_AttackTargetUnit;
            unit.AimTarget(m_AttackTargetUnit);
            unit.Fire(FireControl.Hold);
            unit.MoveTo(Vector3.zero);
        }
        else
        {
            unit.targetLocked = null;
            unit.AimTarget(null);
            unit.Fire(FireControl.Release);
            unit.MoveTo(new Vector3(unit.transform.position.x, moveEndPosY, 1));
        }
        return true;
    }
}
