/*
 * Fires missiles from up to two groups of child transforms on the owning unit, and OnNew collects
 * each group by name prefix. When duration is about zero, OnStartCast spawns one missile per fire
 * point at once. Otherwise each point gets a coroutine, hosted on VSBattle.monoInstance, that
 * waits a staggered or random delay and then spawns its missile. Each missile gets its own copy of
 * attackInfo with bullet distance scattered by ±20%, and, when angleDiff is set, a rotate speed
 * that depends on its index. Casting stays blocked until the coroutine started in OnInit sets
 * allowCast.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkillBossMissile : Skill
{
    public float        radius;

    /// <summary>
    /// Bullet type passed to BulletManager.CreateBullet; the "bullet" config key overrides this
    /// default in OnNew.
    /// </summary>
    string          flyerTypeName               = "Missile";

    int             attackCount;
    int             circleCount;

    /// <summary>
    /// Seconds after OnInit before allowCast becomes true; read from "delay" with a default of 3.
    /// </summary>
    float           delay;

    AttackInfo      attackInfo;
    
    /// <summary>
    /// Filled in OnNew from children whose names start with the firePoint prefix, in hierarchy
    /// order; a point's index sets its launch delay and rotate offset.
    /// </summary>
    List<Transform>     firePoints                      = new List<Transform>();
    List<Transform>     firePoints2                      = new List<Transform>();

    /// <summary>
    /// When true, each missile's rotate speed is spread by its index instead of using the value
    /// from attackInfo.
    /// </summary>
    bool            angleDiff                           = false;
    /// <summary>
    /// When true, each delayed missile waits a random time within duration instead of its staggered
    /// slot.
    /// </summary>
    bool            randomTime                          = false;
    /// <summary>
    /// Base rotate speed captured from attackInfo in OnNew; per-missile speeds are derived from it
    /// and written only to copies.
    /// </summary>
    float           bulletRotateSpeed;

    protected override void OnEndCast()
    {
    }

    protected override void OnStartCast()
    {
        if (firePoints.Count != 0)
        {
            // A duration under 0.001 is treated as instant, so all missiles in the group spawn
            // this frame.
            if (duration < 0.001f)
            {
                for ( int i = 0; i < firePoints.Count; i++)
                {
                    // The copy keeps per-missile changes to distance and rotate speed out of the
                    // shared attackInfo.
                    AttackInfo info     = attackInfo.Copy();
                    Vector3    pos      = firePoints[i].position;

                    info.bulletDistance *= UnityEngine.Random.Range(0.8f, 1.2f);

                    // First group fans downward from 1.2x: with bulletRotateSpeed 100 and 4
                    // points, angle 120 and diff -10 give 120, 110, 100, 90.
                    float angle = bulletRotateSpeed * 1.2f;
                    float diff = -bulletRotateSpeed * 0.4f / firePoints.Count;

                    if (angleDiff)
                    {
                        info.bulletRotateSpeed = angle + diff * i;
                    }

                    BulletManager.CreateBullet( flyerTypeName, firePoints[i].up, pos, unit, info);
                }
            }
            else
            {
                // Gap between launches: duration 3 with 4 points gives 1 s, so launches come at 0,
                // 1, 2 and 3 s; Max(1, …) keeps a single point from dividing by zero, and that
                // point fires at once.
                float       time    = duration/Mathf.Max(1, firePoints.Count-1);

                for ( int i = 0; i < firePoints.Count; i++)
                {
                    // Each coroutine gets its own index, so the timing and rotate offset are fixed
                    // when it starts.
                    VSBattle.monoInstance.StartCoroutine( _CreateOneMissiles( time, i));
                }
            }
        }

        if (firePoints2.Count != 0)
        {
            if (duration < 0.001f)
            {
                for ( int i = 0; i < firePoints2.Count; i++)
                {
                    AttackInfo info     = attackInfo.Copy();
                    Vector3    pos      = firePoints2[i].position;

                    info.bulletDistance *= UnityEngine.Random.Range(0.8f, 1.2f);

                    // Second group fans upward from 0.8x: with 100 and 4 points, angle 80 and diff
                    // 10 give 80, 90, 100, 110.
                    float angle = bulletRotateSpeed * 0.8f;
                    float diff = bulletRotateSpeed * 0.4f / firePoints2.Count;

                    if (angleDiff)
                    {
                        info.bulletRotateSpeed = angle + diff * i;
                    }

                    BulletManager.CreateBullet( flyerTypeName, firePoints2[i].up, pos, unit, info);
                }
            }
            else
            {
                float       time    = duration/Mathf.Max(1, firePoints2.Count-1);

                for ( int i = 0; i < firePoints2.Count; i++)
                {
                    VSBattle.monoInstance.StartCoroutine( _CreateOneMissiles2( time, i));
                }
            }
        }
    }

    IEnumerator _CreateOneMissiles (float time, int idx)
    {
        // The copy is taken before the wait, so it reflects attackInfo as it stood when the cast
        // began.
        AttackInfo info     = attackInfo.Copy();
        // With randomTime the index is ignored and any moment in [0, duration] may be picked, so
        // shots can bunch or reorder.
        yield return new WaitForSeconds( !randomTime ? time*idx : UnityEngine.Random.Range(0f, duration));

        // The owning unit may be gone by the time the wait ends; in that case no missile is
        // spawned.
        if (unit != null)
        {
            Vector3 pos = firePoints[idx].position;

            info.bulletDistance *= UnityEngine.Random.Range(0.8f, 1.2f);

            float angle = bulletRotateSpeed * 1.2f;
            float diff = -bulletRotateSpeed * 0.2f / firePoints.Count;

            if (angleDiff)
            {
                info.bulletRotateSpeed = angle + diff * idx;
            }

            BulletManager.CreateBullet( flyerTypeName, firePoints[idx].up, pos, unit, info);
        }
    }

    IEnumerator _CreateOneMissiles2 (float time, int idx)
    {
        AttackInfo info     = attackInfo.Copy();
        yield return new WaitForSeconds( !randomTime ? time*idx : UnityEngine.Random.Range(0f, duration));

        if (unit != null)
        {
            Vector3 pos = firePoints2[idx].position;

            info.bulletDistance *= UnityEngine.Random.Range(0.8f, 1.2f);

            float angle = bulletRotateSpeed * 0.8f;
            float diff = bulletRotateSpeed * 0.4f / firePoints2.Count;

            if (angleDiff)
            {
                info.bulletRotateSpeed = angle + diff * idx;
            }
            
            BulletManager.CreateBullet( flyerTypeName, firePoints2[idx].up, pos, unit, info);
        }
    }
    
    IEnumerator _StartCastSkill (float time)
    {
        yield return new WaitForSeconds(time);
        // Opens the skill for casting once the initial delay has passed.
        allowCast   = true;
    }
    protected override void OnInit()
    {
        allowCast   = false;
        // Outside battle the coroutine is never started, so allowCast stays false.
        if (Common.isInBattle)
        {
            VSBattle.monoInstance.StartCoroutine( _StartCastSkill(delay));
        }
    }

    protected override void OnNew()
    {
        // attackInfo must load first because bulletRotateSpeed is read from it a few lines below.
        attackInfo              = SkillAttackInfoLoader.LoadAttackInfo( this);

        flyerTypeName           = attr.info.GetStr( "bullet", flyerTypeName);

        angleDiff               = attr.info.GetBool( "angleDiff", angleDiff);
        randomTime              = attr.info.GetBool( "randomTime", randomTime);

        delay                   = attr.info.GetFloat( "delay", 3.0f);

        bulletRotateSpeed       = attackInfo.bulletRotateSpeed;

        string firePoint        = attr.info.GetStr( "firePoint", string.Empty);

        string firePoint2       = attr.info.GetStr( "firePoint2", string.Empty);

        // An empty prefix leaves the group empty, and OnStartCast then skips it.
        if (firePoint != string.Empty)
        {
            for ( int i = 0; i < unit.transform.childCount; i++)
            {
                if ( unit.transform.GetChild(i).name.StartsWith(firePoint))
                {
                    firePoints.Add( unit.transform.GetChild(i));
                }
            }
        }
        if (firePoint2 != string.Empty)
        {
            for ( int i = 0; i < unit.transform.childCount; i++)
            {
                if ( unit.transform.GetChild(i).name.StartsWith(firePoint2))
                {
                    firePoints2.Add( unit.transform.GetChild(i));
                }
            }
        }
    }
}
