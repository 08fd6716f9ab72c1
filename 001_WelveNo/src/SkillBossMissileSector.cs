/*
 * Drops rows of missiles straight down under each child transform whose name starts with fpName.
 * OnStartCast schedules circleCount waves per point, each of attackCount missiles, as coroutines
 * on VSBattle.monoInstance. Each missile waits until its wave time plus some random jitter, then
 * spawns at its slot in a 400-unit horizontal row. Casting unlocks 3 seconds after OnInit when in
 * battle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkillBossMissileSector : Skill
{
    public float        radius;
    public float        hpRecoverPercent;

    string          fpName                           = "SectorPoint";
    string          flyerTypeName                   = "Missile";

    int             attackCount;
    int             circleCount;

    AttackInfo      attackInfo;
    
    List<Transform>     firePoints                      = new List<Transform>();

    protected override void OnEndCast()
    {
    }

    protected override void OnStartCast()
    {
        for ( int k = 0; k < firePoints.Count; k++)
        {
            // Wave spacing: duration 2 with circleCount 5 gives 0.5 s, so waves start at 0, 0.5,
            // 1, 1.5 and 2 s.
            float       cirleTime       = duration/Mathf.Max(1, circleCount-1);
            
            for ( int j = 0; j < circleCount; j++)
            {
                for ( int i = 0; i < attackCount; i++)
                {
                    VSBattle.monoInstance.StartCoroutine( _CreateOneMissiles( firePoints[k], cirleTime*j, j, i));
                }
            }
        }
    }

    IEnumerator _CreateOneMissiles (Transform firePoint, float time, int circle, int idx)
    {
        AttackInfo info         = attackInfo.Copy();
        // Recomputes the same wave spacing as OnStartCast to size the jitter.
        float       cirleTime   = duration/Mathf.Max(1, circleCount-1);
        // Jitter is up to a quarter of the wave spacing: with spacing 0.5, wave 2 fires between
        // 1.0 and 1.125 s.
        yield return new WaitForSeconds( UnityEngine.Random.Range(time,time+0.25f*cirleTime));

        if (unit != null)
        {
            // Slots span x from -200 to +200; attackCount 5 gives a 100 step, so -200, -100, 0,
            // 100, 200, and a single missile sits at -200.
            Vector3 pos = firePoint.transform.position + new Vector3( -200f + 400f/Mathf.Max(1, attackCount-1)*idx, 0f, 0f);

            info.bulletDistance *= UnityEngine.Random.Range(0.8f, 1.2f);
            
            // Direction is world-space down, whatever the fire point's rotation.
            BulletManager.CreateBullet( flyerTypeName, new Vector3(0f, -1f, 0f), pos, unit, info);
        }
    }
    
    IEnumerator _StartCastSkill (float time)
    {
        yield return new WaitForSeconds(time);
        allowCast   = true;
    }
    protected override void OnInit()
    {
        allowCast   = false;
        if (Common.isInBattle)
        {
            VSBattle.monoInstance.StartCoroutine( _StartCastSkill(3.0f));
        }
    }

    protected override void OnNew()
    {
        attackInfo              = SkillAttackInfoLoader.LoadAttackInfo( this);
        flyerTypeName           = attr.info.GetStr( "bullet", flyerTypeName);
        // Both counts default to 0, and a zero count means no coroutines are scheduled.
        attackCount             = (int)attr.Get( "attackCount", 0f);
        circleCount             = (int)attr.Get( "circleCount", 0f);

        fpName                  = attr.info.GetStr( "firePoint", fpName);

        for ( int i = 0; i < unit.transform.childCount; i++)
        {
            if ( unit.transform.GetChild(i).name.StartsWith(fpName))
            {
                firePoints.Add( unit.transform.GetChild(i));
            }
        }
    }
}
