/*
 * Boss that stops at a fixed y line rather than at moveEndPosY. Outside the VS start band it
 * engages the first of a nearby unit, the enemy base or an enemy turret, with fire held. Otherwise
 * it moves toward y -300 when travelling up or 300 when travelling down, and leaves fire control
 * as it was.
 */
using UnityEngine;

public class VSUnitAI_Boss4a : VSUnitAI
{
    protected override void OnEnable()
    {
        VSAudioPlayer.BossIn();
        VSBattle.Enemy1BossCreate();
    }

    protected override void OnDisable()
    {
        VSAudioPlayer.BossOut();
        VSBattle.Enemy1BossDead();
    }

    protected override bool CmdUpdate_VSMove(Cmd cmd, bool firstIn)
    {
        bool hit = false;

        if(VSBattle.isBattleVS)
        {
            if(moveEndPosY > 0 && unit.position.y < -VSConst.battleVSStartPosY + 150)
            {
                hit = true;
            }
            else if(moveEndPosY < 0 && unit.position.y > VSConst.battleVSStartPosY - 150)
            {
                hit = true;
            }
        }

        // endY uses only the sign of moveEndPosY, not its size; a value of 0 also gives 300.
        float endY = moveEndPosY > 0 ? -300 : 300;
        if(!hit)
        {
            m_AttackTargetUnit = _DetectTarget(m_AttackTargetUnit, attackDistance);
            if(m_AttackTargetUnit != null)
            {
                unit.MoveTo(Vector3.zero);
                unit.Fire(FireControl.Hold);
                return true;
            }

            m_AttackTargetUnit = _CanAttckEnemyBase();
            if(m_AttackTargetUnit != null)
            {
                unit.MoveTo(Vector3.zero);
                unit.Fire(FireControl.Hold);
                return true;
            }

            m_AttackTargetUnit = _CanAttckEnemyTurret();
            if(m_AttackTargetUnit != null)
            {
                unit.MoveTo(Vector3.zero);
                unit.Fire(FireControl.Hold);
                return true;
            }
        }

        unit.MoveTo(new Vector3(unit.transform.position.x, endY, 1));
        return true;
    }
}
