/*
 * Adds a self-destruct mode to the unit AI. The VSMove handler switches into it once HP falls
 * below half: it starts the drone effects, adds a speed buff equal to moveSpeed, and queues
 * SelfDestruction. SelfDestruction chases units, or attacks the base or turret, and returns
 * control to VSMove if HP climbs back above half. The inRisk flag tracks whether the boost is
 * applied, so it is added and removed only once.
 */
using System.Collections.Generic;

using UnityEngine;

public class VSUnitAI_Assassin : VSUnitAI
{
    public const int SelfDestruction = 101;

    List<DroneEffect> effects = new List<DroneEffect>();

    /// <summary>
    /// Registers id 101 before base.Awake adds the shared ids, so those must not include 101. Drone
    /// effects come from the first child of each child named with the Drone prefix.
    /// </summary>
    protected override void Awake()
    {
        unit = GetComponent<Unit>();

        m_CmdList.Add(SelfDestruction, CmdUpdate_SelfDestruction);

        m_CmdChange = true;

        // 索引孩子中的Drone
        var childCount = transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            var child = transform.GetChild(i);
            if (child.name.StartsWith("Drone"))
            {
                var effectTrans = child.GetChild(0);
                effects.Add(effectTrans.GetComponent<DroneEffect>());
            }
        }

        base.Awake();
    }

    /// <summary>
    /// Stops the effects before base Init resets the queue and state.
    /// </summary>
    public override void Init(Unit enemyBase, int player, int chl, Unit summoner)
    {
        effects.ForEach(e => { e.Stop(); });

        base.Init(enemyBase, player, chl, summoner);
    }

    Vector3 _lastAttackPos;

    bool inRisk;

    /// <summary>
    /// Never ends by itself below half HP. At exactly half HP the boost is removed if it was
    /// applied.
    /// </summary>
    protected bool CmdUpdate_SelfDestruction(Cmd cmd, bool firstIn)
    {
        if (unit.curHp > unit.hp * 0.5f)
        {
            effects.ForEach(e => { e.Stop(); });
            unit.engine.moveSpeedBuffAdd -= unit.engine.moveSpeed; // 降速
            PushCmd(VSMove);
            return false;
        }
        else if (unit.curHp < unit.hp * 0.5f)
        {
            if (!inRisk)
            {
                inRisk = true;
                effects.ForEach(e => { e.Play(); e.SetDurationFast(); });
                unit.engine.moveSpeedBuffAdd += unit.engine.moveSpeed; // 加速
            }
        }
        else
        {
            if (inRisk)
            {
                inRisk = false;
                effects.ForEach(e => { e.Stop(); });
                unit.engine.moveSpeedBuffAdd -= unit.engine.moveSpeed; // 降速
            }
        }

        m_AttackTargetUnit = _DetectTarget(m_AttackTargetUnit, attackDistance);
        unit.targetLocked = m_AttackTargetUnit;
        if (m_AttackTargetUnit != null)
        {
            unit.AimTarget(null);
            unit.Fire(FireControl.Hold);

            // Stops once within 25 plus the target's bound radius short of the target's y, or past
            // it.
            if (IsFrontOf(m_AttackTargetUnit.position.y, -25 - m_AttackTargetUnit.boundRadius))
            {
                unit.MoveTo(Vector3.zero);
            }
            else
            {
                unit.MoveTo(CibaMath.Z(m_AttackTargetUnit.position, 1.0f));
            }
        }
        else
        {
            m_AttackTargetUnit = _CanAttckEnemyBaseOrTurret();
            if (m_AttackTargetUnit != null)
            {
                unit.AimTarget(m_AttackTargetUnit);
                unit.MoveTo(Vector3.zero);
                unit.Fire(FireControl.Hold);
            }
            else
            {
                unit.MoveTo(new Vector3(transform.position.x, moveEndPosY, 1.0f));
                unit.Fire(FireControl.Release);
                unit.AimTarget(null);
            }
        }

        return true;
    }

    protected override bool CmdUpdate_VSMove(Cmd cmd, bool firstIn)
    {
        if (isOtherUnit)
        {
            return true;
        }

        if (firstIn)
        {
            effects.ForEach(e => { e.Stop(); });
        }

        // Returning false removes VSMove, so the queued SelfDestruction runs next.
        if (unit.curHp < unit.hp * 0.5f)
        {
            PushCmd(SelfDestruction);
            effects.ForEach(e => { e.Play(); e.SetDurationFast(); });
            unit.engine.moveSpeedBuffAdd += unit.engine.moveSpeed; // 加速
            inRisk = true;
            return false;
        }

        return base.CmdUpdate_VSMove(cmd, firstIn);
    }
}
