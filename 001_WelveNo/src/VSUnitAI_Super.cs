/*
 * Controls a boss unit with a fixed attack distance of 850. Its move tick marches unconditionally
 * until the unit is more than 100 past its starting line. After that it halts if the first
 * ground-or-air enemy in its channel is within range in y, if the enemy base or a turret can be
 * attacked, or if it leads its own channel and has a guard module. Free attack marches straight
 * until reachOppZone is set, then chases targets from _SuperDetectTarget, which ignores Mini
 * units. Enabling and disabling an instance whose playerId is not 0 plays boss audio and notifies
 * the battle.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(Unit))]
public class VSUnitAI_Super : VSUnitAI
{
    public SkillPartGuardModule skillGuardModule = null;
    private float _attackDistance = -1f;
    /// <summary>
    /// Starting at 3 means the first IsFirst scan waits 3 seconds; later scans are spaced 0.75
    /// seconds apart.
    /// </summary>
    private float _timer = 3f;
    private bool _isFirst = false;

    // 第1个Zone对手生怪物
    private bool reachOppZone;

    public VSUnitAI_Super()
    {
    }

    public override void Init(Unit enemyBase, int player, int chl, Unit summoner)
    {
        reachOppZone = false;
        // This is a direct cast, so an entry of another type throws; a null result leaves
        // skillGuardModule null, which the move tick checks.
        skillGuardModule = (SkillPartGuardModule)unit.skillList.Get("PartGuardModule");
        base.Init(enemyBase, player, chl, summoner);
    }

    protected override void OnEnable()
    {
        if(unit.playerId != 0)
        {
            VSAudioPlayer.BossIn();
            VSBattle.Enemy1BossCreate();
        }
    }

    protected override void OnDisable()
    {
        if(unit.playerId != 0)
        {
            VSAudioPlayer.BossOut();
            VSBattle.Enemy1BossDead();
        }
    }

    public override bool IsStartCruiseModeFreeAttack()
    {
        // Cruise free attack starts only when PeekCmd returns 0.
        if(PeekCmd() == 0)
        {
            return true;
        }

        return false;
    }

    protected override float attackDistance
    {
        get{
            return 850f;
        }
    }

    protected override void OnAttack(Unit target)
    {
        // Attacking here only stops the unit and clears the lock; no aim or fire call is made.
        unit.targetLocked = null;
        unit.MoveTo(Vector3.zero);
    }

    protected Unit _SuperDetectTarget(Unit curTarget, float searchRange, float keepRange)
    {
        if (curTarget != null && curTarget.isValid)
        {
            if (_detectTimer > 0f)
                return curTarget;
            // The current target is kept while the detect cooldown runs, or while it stays within
            // keepRange plus both bound radii. With keepRange 935 (850 × 1.1) and radii 40 and 60,
            // that is 1035, and the cooldown refreshes to 0.15 s.
            if (CibaDir2D.DistanceLessThan(curTarget.position, unit.position, keepRange + curTarget.boundRadius + unit.boundRadius))
            {
                _detectTimer = 0.15f;
                return curTarget;
            }
        }

        // Otherwise the first entry from GetNearestUnits for the other player within searchRange
        // is taken, with Mini units filtered out.
        List<Unit> units = UnitManager.GetNearestUnits(unit.position, 1 - unit.playerId, searchRange, false, -1, delegate (Unit u) {
            return u.defenceType != DefenceType.Mini;
        });

        if (units.Count > 0)
            return units[0];
        
        return null;
    }

    protected override bool CmdUpdate_FreeAttack(Cmd cmd, bool firstIn)
    {
        if (!reachOppZone)
        {
            if (IsFrontOfRelativeDistance(-100f))
            {
                reachOppZone = true;
            }
        }
        // The in-range check on the first non-Mini enemy comes before any chasing.
        if (_TargetInRange_FreeAttack(attackDistance))
        {
            unit.targetLocked = null;
            unit.MoveTo(Vector3.zero);
            return true;
        }

        m_AttackTargetUnit = _SuperDetectTarget(m_AttackTargetUnit, VSConst.battleAllSearchDis, attackDistance * 1.1f);

        if (m_AttackTargetUnit != null)
        {
            Vector3 delta = m_AttackTargetUnit.position - unit.position;
            delta.z = 0f;

            if (delta.sqrMagnitude > attackDistance * attackDistance)
            {
                // Until reachOppZone is set, an out-of-range target does not pull the unit
                // sideways: it keeps its x and heads to moveEndPosY.
                if (reachOppZone)
                {
                    OnMoveTo(m_AttackTargetUnit.position);
                }
                else
                {
                    OnMoveTo(new Vector3(unit.transform.position.x, moveEndPosY, 1));
                }
            }
            else
                OnAttack(m_AttackTargetUnit);
        }
        else
            OnIdle();

        return true;
    }

    protected override bool CmdUpdate_VSMove(VSUnitAI.Cmd cmd, bool firstIn)
    {
        _timer -= Time.deltaTime;

        IsFirst();

        bool moving = false;
        if (moveEndPosY > 0)
        {
            // Marching up, moving stays true below -battleVSStartPosY + 100: with a start y of
            // 1800 that is below -1700. While moving, all target checks are skipped.
            if (unit.position.y < -VSConst.battleVSStartPosY + 100f)
            {
                moving = true;
            }
        }
        else if (moveEndPosY < 0)
        {
            if (unit.position.y > VSConst.battleVSStartPosY - 100f)
            {
                moving = true;
            }
        }
        if (!moving)
        {
            if (_TargetInRange(attackDistance))
            {
                unit.targetLocked = null;
                unit.MoveTo(Vector3.zero);
                return true;
            }
            // 可以打基地
            m_AttackTargetUnit = _CanAttckEnemyBase();
            if (m_AttackTargetUnit != null)
            {
                unit.targetLocked = m_AttackTargetUnit;
                unit.MoveTo(Vector3.zero);
                return true;
            }
            m_AttackTargetUnit = _CanAttckEnemyTurret();
            if (m_AttackTargetUnit != null)
            {
                unit.targetLocked = m_AttackTargetUnit;
                unit.MoveTo(Vector3.zero);
                return true;
            }

            // The leading unit of its channel with a guard module halts even with nothing to
            // attack.
            if(_isFirst && skillGuardModule != null)
            {
                unit.MoveTo(Vector3.zero);
                return true;
            }
        }

        unit.MoveTo(new Vector3(unit.transform.position.x, moveEndPosY, 1));
        return true;
    }

    protected bool _TargetInRange(float searchRange)
    {
        // searchDisFactor scales the range, and only the y gap is compared.
        float range = searchRange * searchDisFactor;
        CibaLinkedList<VSUnitAI> cbl = VSBattle.chlUnits[(1 - player)][channel];
        foreach (VSUnitAI AI in cbl)
        {
            if(!AI.unit.isValid)
            {
                continue;
            }
            // 水平面外的unit不索敌
            if (Mathf.Abs(AI.unit.position.y) > VSConst.battleFaraway)
            {
                continue;
            }
            float delta = Mathf.Abs(AI.unit.position.y - unit.position.y);
            // Only the first valid, on-field enemy in list order is examined, because the loop
            // returns after it.
            if(delta < range)
            {
                return true;
            }
            // 只查第1个小兵 
            return false;
        }
        return false;
    }

    protected bool _TargetInRange_FreeAttack(float searchRange)
    {
        float range = searchRange * searchDisFactor;
        CibaLinkedList<VSUnitAI> cbl = VSBattle.chlUnits[(1 - player)][channel];
        foreach(VSUnitAI AI in cbl)
        {
            if (!AI.unit.isValid)
            {
                continue;
            }
            // 水平面外的unit不索敌
            if (Mathf.Abs(AI.unit.position.y) > VSConst.battleFaraway)
            {
                continue;
            }
            // 只查地面单位
            if(AI.unit.defenceType == DefenceType.Mini)
            {
                continue;
            }
            float delta = Mathf.Abs(AI.unit.position.y - unit.position.y);
            if(delta < range)
            {
                return true;
            }
            // 只查第1个地面单位
            return false;
        }
        return false;
    }

    protected bool IsFirst()
    {
        // Between scans the cached result is returned.
        if(_timer > 0f)
        {
            return _isFirst;
        }

        _timer = 0.75f;

        bool otherAI = false;
        CibaLinkedList<VSUnitAI> cbl = VSBattle.chlUnits[player][channel];
        foreach(VSUnitAI AI in cbl)
        {
            if(null == AI || null == AI.unit || !AI.unit.isValid)
            {
                continue;
            }

            // Units beyond |y| 2000 are ignored, and units whose names end in _Guard or
            // _ShootGuard do not count.
            if(Mathf.Abs(AI.unit.position.y) > 2000f)
            {
                continue;
            }

            // otherAI becomes true only once this unit has been passed. A counted unit listed
            // before this one means it is not first. The first counted unit after it decides: not
            // first if within 500 in y, first otherwise. With this unit at y 100 and the next at y
            // 700, the result is first.
            if(AI != this && !AI.unit.unitName.EndsWith("_Guard") && !AI.unit.unitName.EndsWith("_ShootGuard"))
            {
                if(!otherAI)
                {
                    _isFirst = false;
                    return false;
                }

                if(Mathf.Abs(unit.position.y - AI.unit.position.y) < 500f)
                {
                    _isFirst = false;
                    return false;
                }
                else
                {
                    _isFirst = true;
                    return true;
                }
            }

            if(AI == this)
            {
                otherAI = true;
            }
        }

        // No counted unit after this one, or an empty list, also counts as first.
        _isFirst = true;
        return true;
    }
}
