/*
 * Summoning boss that summons only while engaging. Targets are tried in order: nearby unit, then
 * enemy base, then enemy turret. For the first one found, the boss aims at it, stops with fire
 * held, sets summonEnable and runs a summon. Otherwise summonEnable is cleared and the boss
 * advances with fire released.
 */
using UnityEngine;

public class VSUnitAI_BossH4 : VSUnitAI_Summoner
{
    /// <summary>
    /// Reflects the last update: true when a target was engaged, false when advancing.
    /// </summary>
    public bool summonEnable;

    public override void Init(Unit enemyBase, int player, int chl, Unit summoner)
    {
        base.Init(enemyBase, player, chl, summoner);
    }

    protected override bool CmdUpdate_VSMove(Cmd cmd, bool firstIn)
    {
        bool hit = false;

        // Unlike the other bosses, this start-band check uses 100 units and runs whether or not
        // VSBattle.isBattleVS is set.
        if(moveEndPosY > 0 && unit.position.y < -VSConst.battleVSStartPosY + 100)
        {
            hit = true;
        }
        else if(moveEndPosY < 0 && unit.position.y > VSConst.battleVSStartPosY - 100)
        {
            hit = true;
        }
        if(!hit)
        {
            m_AttackTargetUnit = _DetectTarget(m_AttackTargetUnit, attackDistance);
            if(m_AttackTargetUnit != null)
            {
                // Only AimTarget is called here; targetLocked is not changed.
                unit.AimTarget(m_AttackTargetUnit);
                unit.MoveTo(Vector3.zero);
                unit.Fire(FireControl.Hold);
                summonEnable = true;
                _Summon();
                return true;
            }

            m_AttackTargetUnit = _CanAttckEnemyBase();
            if(m_AttackTargetUnit != null)
            {
                unit.AimTarget(m_AttackTargetUnit);
                unit.MoveTo(Vector3.zero);
                unit.Fire(FireControl.Hold);
                summonEnable = true;
                _Summon();
                return true;
            }

            m_AttackTargetUnit = _CanAttckEnemyTurret();
            if(m_AttackTargetUnit != null)
            {
                unit.AimTarget(m_AttackTargetUnit);
                unit.MoveTo(Vector3.zero);
                unit.Fire(FireControl.Hold);
                summonEnable = true;
                _Summon();
                return true;
            }
        }
        summonEnable = false;
        unit.MoveTo(new Vector3(unit.transform.position.x, moveEndPosY, 1));
        unit.Fire(FireControl.Release);

        return true;
    }
}
