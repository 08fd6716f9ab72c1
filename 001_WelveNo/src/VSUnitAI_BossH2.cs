/*
 * Summoning boss that summons only while it has a target, locking, aiming and holding fire in
 * place. Without a target it clears lock and aim and advances with fire released.
 */
using UnityEngine;


public class VSUnitAI_BossH2 : VSUnitAI_Summoner
{
    /// <summary>
    /// True while a target is engaged and updated on every VSMove call; VSUnitAI_Attacker3 reads it
    /// to choose between the inherited movement and slot keeping.
    /// </summary>
    public bool summonEnable;

    public override void Init(Unit enemyBase, int player, int chl, Unit summoner)
    {
        base.Init(enemyBase, player, chl, summoner);
    }

    protected override bool CmdUpdate_VSMove(Cmd cmd, bool firstIn)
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

            summonEnable = true;
            _Summon();
        }
        else
        {
            unit.targetLocked = null;
            unit.AimTarget(null);
            unit.Fire(FireControl.Release);
            unit.MoveTo(new Vector3(unit.transform.position.x, moveEndPosY, 1));
            summonEnable = false;
        }
        return true;
    }
}
