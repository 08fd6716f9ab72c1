/*
 * Fires one MissileEngineTearer at the skill's single locked target and passes the missile this
 * skill, which carries effectTime and speedDownPercent. The missile spawns at the edge of the
 * unit's bound radius, facing the target. _DetectTarget is a throttled picker over enemies in the
 * unit's channel. It gathers candidates by vertical distance within castDistance, then picks
 * either the nearest or a random one.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillEngineTearer : Skill
{
    public float        effectTime;
    public float        speedDownPercent;

    string      flyerTypeName               = "PositionAOEMissile";

    private AttackInfo      attackInfo;
    private float           _detectTimer                    = 0.15f;

    private List<Unit> __tempTargetList = new List<Unit>();

    protected override void OnEndCast()
    {
    }

    protected override void OnStartCast()
    {
        // Without a single target there is nothing to aim at, so the cast logs an error and stops.
        if (null == target)
        {
            Debug.LogError("SkillEngineTearer.OnStartCast: target is null");
            return;
        }
        if (null == target.single)
        {
            Debug.LogError("SkillEngineTearer.OnStartCast: target.single is null");
            return;
        }
        // The target is written into the shared attackInfo, which is also passed to the missile.
        attackInfo.targetLocked = target.single;

        Vector3 dir     = attackInfo.targetLocked.position - unit.position;
        // z is cleared before normalizing, so the direction stays in the 2D plane.
        dir.z           = 0f;
        dir.Normalize();
        Vector3 pos     = unit.position + dir*unit.boundRadius;

        VSAudioPlayer.Play( VSAudio.FireNormal, 1.0f);

        MissileEngineTearer br = (MissileEngineTearer)BulletManager.CreateBullet( flyerTypeName, dir, pos, unit, attackInfo);
        // The missile keeps this skill so it can reach the skill's public values.
        br.skill = this;
    }

    protected override void OnNew()
    {
        attackInfo              = SkillAttackInfoLoader.LoadAttackInfo( this);
        flyerTypeName           = attr.info.GetStr( "bullet", flyerTypeName);

        effectTime              = attr.Get( "effectTime", 0f);
        speedDownPercent        = attr.Get( "speedDownPercent", 0f);
    }
    
    protected Unit _DetectTarget ()
    {
        float range = castDistance;

        VSUnitAI ai = unit.GetComponent<VSUnitAI>();
        if (null == ai)
        {
            return null;
        }

        // Every call inside the 0.15 s window returns null and counts down by deltaTime, so the
        // timing assumes one call per frame.
        if ( _detectTimer > 0f)
        {
            _detectTimer -= Time.deltaTime;
            return null;
        }

        _detectTimer = 0.15f;
        __tempTargetList.Clear();

        bool afterRange = false;
        // The enemy list is indexed by the opposing player (1 - player) and by the unit's channel.
        CibaLinkedList<VSUnitAI> enemyTeam = VSBattle.chlUnits[1 - ai.player][ai.channel];
        // 找到在射程范围内的一个可用敌人
        foreach ( var eai in enemyTeam)
        {
            if (eai == null ||
                eai.unit == null || !eai.unit.isValid)
            {
                continue;
            }

            // Units more than 2000 from y = 0 are ignored.
            if (Mathf.Abs(eai.unit.position.y) > 2000f)
            {
                continue;
            }

            float dis = Mathf.Abs(eai.unit.position.y - unit.position.y);
            // Gathering starts only once some enemy is within 90% of range and stops at the first
            // enemy out of range. With range 1000 and distances 950, 850, 980, 1100, the 950 is
            // skipped, 850 and 980 are kept, and the loop stops at 1100.
            if (dis < range*0.9f)
            {
                afterRange = true;
            }

            if (afterRange)
            {
                if (dis < range)
                {
                    __tempTargetList.Add(eai.unit);
                }
                else
                {
                    break;
                }
            }
        }

        if (0 == __tempTargetList.Count)
        {
            return null;
        }

        if (1 == __tempTargetList.Count)
        {
            return __tempTargetList[0];
        }

        // Fair coin: one half of the time the nearest candidate is chosen, otherwise a random one.
        if (Random.Range(0, 2) == 0)
        {
            // The sentinel exceeds any expected squared distance, so the first candidate always
            // replaces it.
            float best = 1e11f;
            Unit choosen = null;

            for (int i = 0; i < __tempTargetList.Count; ++i)
            {
                float d = (unit.position - __tempTargetList[i].position).sqrMagnitude;
                if (d < best)
                {
                    best = d;
                    choosen = __tempTargetList[i];
                }
            }
            return choosen;
        }
        else
        {
            return __tempTargetList[(Random.Range(0, __tempTargetList.Count))];
        }
    }
}
