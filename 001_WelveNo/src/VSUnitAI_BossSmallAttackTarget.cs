/// <summary>
/// Boss variant that locks and aims at its targets but uses a wider start band. keepDis is 300 +
/// 150 = 450, so in a VS battle targeting is skipped while y is below -battleVSStartPosY + 450
/// moving up, or above battleVSStartPosY - 450 moving down. Outside the band it locks onto, aims at
/// and stops for the first of a nearby unit, the enemy base or an enemy turret, with fire held.
/// Otherwise it releases fire and advances toward moveEndPosY. Boss audio and notifications come
/// from VSUnitAI_Boss.
/// </summary>
public class VSUnitAI_BossSmallAttackTarget : VSUnitAI_Boss
{
    private const float keepMoveDisForSmall = 300;

    protected override bool CmdUpdate_VSMove(Cmd cmd, bool firstIn)
    {
        bool hit = false;

        if(VSBattle.isBattleVS)
        {
            float keepDis = keepMoveDisForSmall + 150;
            if(moveEndPosY > 0 && unit.position.y < -VSConst.battleVSStartPosY + keepDis)
            {
                hit = true;
            }
            else if(moveEndPosY < 0 && unit.position.y > VSConst.battleVSStartPosY - keepDis)
            {
                hit = true;
            }
        }

        if(!hit)
        {
            m_AttackTargetUnit = _DetectTarget(m_AttackTargetUnit, attackDistance);
            if(m_AttackTargetUnit != null)
            {
                unit.targetLocked = m_AttackTargetUnit;
                unit.AimTarget(m_AttackTargetUnit);
                unit.MoveTo(UnityEngine.Vector3.zero);
                unit.Fire(FireControl.Hold);
                return true;
            }

            m_AttackTargetUnit = _CanAttckEnemyBase();
            if(m_AttackTargetUnit != null)
            {
                unit.targetLocked = m_AttackTargetUnit;
                unit.AimTarget(m_AttackTargetUnit);
                unit.MoveTo(UnityEngine.Vector3.zero);
                unit.Fire(FireControl.Hold);
                return true;
            }

            m_AttackTargetUnit = _CanAttckEnemyTurret();
            if(m_AttackTargetUnit != null)
            {
                unit.targetLocked = m_AttackTargetUnit;
                unit.AimTarget(m_AttackTargetUnit);
                unit.MoveTo(UnityEngine.Vector3.zero);
                unit.Fire(FireControl.Hold);
                return true;
            }
        }

        unit.Fire(FireControl.Release);
        unit.MoveTo(new UnityEngine.Vector3(unit.transform.position.x, moveEndPosY, 1));
        return true;
    }
}
