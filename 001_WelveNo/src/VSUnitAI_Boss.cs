/*
 * Boss behaviour that plays boss audio and notifies VSBattle when enabled and disabled, and that
 * advances along y in VSMove until it finds a target. Targets are tried in order: a nearby unit
 * within attackDistance, then the enemy base, then an enemy turret. The first one found stops the
 * boss without changing fire control.
 */
using UnityEngine;

public class VSUnitAI_Boss : VSUnitAI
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
            // In a VS battle, hit is true while y is below -battleVSStartPosY + 150 when moving
            // up, or above battleVSStartPosY - 150 when moving down. Targeting is then skipped,
            // and the boss keeps advancing with fire released.
            if(moveEndPosY > 0 && unit.position.y < -VSConst.battleVSStartPosY + 150)
            {
                hit = true;
            }
            else if(moveEndPosY < 0 && unit.position.y > VSConst.battleVSStartPosY - 150)
            {
                hit = true;
            }
        }

        if(!hit)
        {
            m_AttackTargetUnit = _DetectTarget(m_AttackTargetUnit, attackDistance);
            if(m_AttackTargetUnit != null)
            {
                unit.MoveTo(Vector3.zero);
                return true;
            }

            m_AttackTargetUnit = _CanAttckEnemyBase();
            if(m_AttackTargetUnit != null)
            {
                unit.MoveTo(Vector3.zero);
                return true;
            }

            m_AttackTargetUnit = _CanAttckEnemyTurret();
            if(m_AttackTargetUnit != null)
            {
                unit.MoveTo(Vector3.zero);
                return true;
            }
        }

        unit.MoveTo(new Vector3(unit.transform.position.x, moveEndPosY, 1));
        unit.Fire(FireControl.Release);
        return true;
    }
}
