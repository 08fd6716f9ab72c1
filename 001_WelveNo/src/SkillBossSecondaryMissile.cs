/*
 * Launches one MissileSecondary from each child transform whose name starts with fpName, each at a
 * random moment within duration. Each missile is then given the settings for the secondary bullets
 * it will use. OnNew reads both primary and secondary settings from config, and OnStartCast starts
 * one coroutine per fire point on VSBattle.monoInstance. Casting unlocks 3 seconds after OnInit
 * when in battle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkillBossSecondaryMissile : Skill
{
    public float        radius;
    public float        hpRecoverPercent;

    string          fpName                               = "SecondaryPoint";
    string          flyerTypeName                       = "MissileShort";

    /// <summary>
    /// These secondary-bullet settings are copied onto every spawned MissileSecondary.
    /// </summary>
    string          flyerTypeName2;
    float           attack2scale;
    float           attackDistance2;
    float           speed2;

    int             attackCount;

    AttackInfo      attackInfo;
    
    List<Transform>     firePoints                      = new List<Transform>();

    protected override void OnEndCast()
    {
    }

    protected override void OnStartCast()
    {
        for ( int i = 0; i < firePoints.Count; i++)
        {
            VSBattle.monoInstance.StartCoroutine( _CreateOneMissiles( firePoints[i]));
        }
    }

    IEnumerator _CreateOneMissiles (Transform firePoint)
    {
        yield return new WaitForSeconds( UnityEngine.Random.Range(0f, duration));

        if (unit != null)
        {
            AttackInfo info = attackInfo.Copy();
            Vector3 pos = firePoint.transform.position;
            // Distance varies ±30% and speed ±20%, each on a fresh copy so the shared attackInfo
            // is unchanged.
            info.bulletDistance *= UnityEngine.Random.Range(0.7f, 1.3f);
            info.bulletSpeed    *= UnityEngine.Random.Range(0.8f, 1.2f);
            // The cast requires the "bullet" type to produce a MissileSecondary.
            MissileSecondary    br  = (MissileSecondary)BulletManager.CreateBullet( flyerTypeName, firePoint.up, pos, unit, info);
            br.flyerTypeName    = flyerTypeName2;
            br.attack2scale     = attack2scale;
            br.attackDistance2  = attackDistance2;
            br.speed2           = speed2;
            br.attackCount      = attackCount;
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
        attackCount             = (int)attr.Get( "attackCount", 0f);

        flyerTypeName           = attr.info.GetStr( "bullet", flyerTypeName);
        fpName                  = attr.info.GetStr( "firePoint", fpName);

        // bullet2 defaults to an empty type name.
        flyerTypeName2          = attr.info.GetStr( "bullet2", "");
        attack2scale            = attr.info.GetFloat( "attack2scale", 0.5f);
        // Defaults to the primary bullet distance, which is why attackInfo is loaded first.
        attackDistance2         = attr.info.GetFloat( "attackDistance2", attackInfo.bulletDistance);
        speed2                  = attr.info.GetFloat( "speed2", 1000f);

        for ( int i = 0; i < unit.transform.childCount; i++)
        {
            if ( unit.transform.GetChild(i).name.StartsWith(fpName))
            {
                firePoints.Add( unit.transform.GetChild(i));
            }
        }
    }
}
