/*
 * Sweeps fans of bullets from each child transform whose name starts with "Strafe". After a
 * one-second start delay set up in OnInit, OnUpdate calls _FireImp once every duration seconds.
 * Each call schedules attackCount shots per point, spread over duration and across a 90° arc
 * around the point's facing. Each call then flips dir, so consecutive sweeps run in opposite
 * directions, and odd-indexed points sweep opposite to even ones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkillBossStrafe : Skill
{
    public float        radius;
    public float        hpRecoverPercent;

    string          flyerTypeName               = "Missile";

    int             channel                         = -1;
    int             playerId                        = -1;

    int             attackCount;
    int             circleCount;
    /// <summary>
    /// Sign of the sweep direction, flipped after every _FireImp.
    /// </summary>
    int             dir                             = 1;

    AttackInfo      attackInfo;
    
    List<Transform>     firePoints                      = new List<Transform>();

    float           m_FireCooldown;

    float _findCDTimer;

    Unit            m_Dest1;
    Unit            m_Dest2;

    bool            startFire;

    public override void OnUpdate()
    {
        if (startFire)
        {
            m_FireCooldown -= Time.deltaTime;
            if (m_FireCooldown <= 0f)
            {
                _FireImp();
                // Adding duration keeps a steady cadence even when a frame overshoots.
                m_FireCooldown += duration;
            }
        }
        
        _findCDTimer -= Time.deltaTime;
        
        base.OnUpdate();
    }

    void _FireImp ()
    {
        for ( int k = 0; k < firePoints.Count; k++)
        {
            // Angular step across 90°: attackCount 4 gives 30°, so the shots point at facing-45,
            // -15, +15 and +45.
            float       angle       = 90f / Mathf.Max(attackCount-1, 1);
            float       count       = VSUtils.DirToAngle(firePoints[k].up);
            for ( int i = 0; i < attackCount; i++)
            {
                int     idx         = i;
                
                if (dir < 0)
                {
                    // Reversing idx reverses the order in which angles and offsets are used; i
                    // still sets the timing.
                    idx             = attackCount-idx-1;
                }
                
                if (k % 2 == 1)
                {
                    // Odd-indexed points reverse again, so neighbouring points sweep in opposite
                    // directions.
                    idx             = attackCount-idx-1;
                }
                
                float   angle2      = count-45+angle*idx;
                
                // Shot i fires at i*duration/(attackCount-1): duration 1.5 with 4 shots gives 0,
                // 0.5, 1 and 1.5 s.
                VSBattle.monoInstance.StartCoroutine( _FireOne( duration/Mathf.Max(attackCount-1, 1)*i, firePoints[k], idx, VSUtils.AngleToDir(angle2)));
            }
        }

        dir = -dir;
    }

    IEnumerator _FireOne (float time, Transform t, int idx, Vector3 dir)
    {
        yield return new WaitForSeconds(time);
        if (unit != null && t != null)
        {
            float       length      = 160f / Mathf.Max(attackCount-1, 1);
            // Lateral offset runs from +80 to -80 along the point's right axis: with 4 shots,
            // steps of about 53.3 give 80, 26.7, -26.7, -80.
            Vector3     pos         = t.position + t.right*(80 - idx*length);
            // The shared attackInfo is passed as is, without a copy.
            BulletManager.CreateBullet( flyerTypeName, dir, pos, unit, attackInfo);
        }
    }

    protected override void OnEndCast()
    {
    }

    protected override void OnStartCast()
    {
    }

    IEnumerator _StartCastSkill (float time)
    {
        yield return new WaitForSeconds(time);
        // This skill gates on startFire rather than allowCast.
        startFire   = true;
    }

    protected override void OnNew()
    {
        attackInfo              = SkillAttackInfoLoader.LoadAttackInfo( this);
        flyerTypeName           = attr.info.GetStr( "bullet", flyerTypeName);

        attackCount             = (int)attr.Get( "attackCount", 0f);

        for ( int i = 0; i < unit.transform.childCount; i++)
        {
            if ( unit.transform.GetChild(i).name.StartsWith("Strafe"))
            {
                firePoints.Add( unit.transform.GetChild(i));
            }
        }
    }

    protected override void OnInit()
    {
        playerId                = unit.playerId; 

        channel                 = -1;
        if (unit.GetComponent<VSUnitAI>())
        {
            channel             = unit.GetComponent<VSUnitAI>().channel;
        }

        startFire               = false;
        if (Common.isInBattle)
        {
            VSBattle.monoInstance.StartCoroutine( _StartCastSkill(1.0f));
        }
    }
}
