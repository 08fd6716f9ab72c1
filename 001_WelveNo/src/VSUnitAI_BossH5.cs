/*
 * Boss whose main frame may turn only during free attack, not during VSMove. Init starts its
 * UnitGlow with the unit's faction. In VSMove, a weapon still mid-attack keeps fire held and the
 * boss stopped. Otherwise, outside the 150-unit VS start band, it locks and aims at a nearby unit,
 * or else the enemy base or a turret. With no target, or inside the band, it clears lock and aim
 * and advances.
 */
using UnityEngine;

public class VSUnitAI_BossH5 : VSUnitAI
{
    public override void Init(Unit enemyBase, int player, int chl, Unit summoner)
    {
        base.Init(enemyBase, player, chl, summoner);

        // Needs a UnitGlow component on the same GameObject.
        GetComponent<UnitGlow>().Init(unit.faction);
    }

    protected override bool CmdUpdate_FreeAttack(Cmd cmd, bool firstIn)
    {
        unit.mainFrame.TurnEnable(true);
        return base.CmdUpdate_FreeAttack(cmd, firstIn);
    }

    protected override bool CmdUpdate_VSMove(Cmd cmd, bool firstIn)
    {
        // Turning is disabled on each VSMove update and enabled again on each FreeAttack update,
        // so the setting follows whichever command ran last.
        unit.mainFrame.TurnEnable(false);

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

        // This is checked before hit, so an attack in progress keeps the boss firing even inside
        // the start band.
        if(_weapon.isInAttacking)
        {
            unit.Fire(FireControl.Hold);
            unit.MoveTo(Vector3.zero);
        }
        else if(!hit)
        {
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
