/*
 * Fires every ray beam the unit carries three times per cooldown cycle. OnNew creates one
 * RayPierce under each child whose name starts with the configured skillPointName. Once a channel
 * is known and allowCast has been set one second after OnInit, OnUpdate counts m_FireCooldown
 * down. When it goes negative, OnUpdate starts three delayed coroutines per ray, one in each third
 * of duration, then adds cooldown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkillBossRayLaser : Skill
{
    string          flyerTypeName               = "RayLaser";

    int             channel                         = -1;
    int             playerId                        = -1;
    
    AttackInfo      attackInfo;
    
    /// <summary>
    /// One beam per matching child point, created and parented in OnNew.
    /// </summary>
    List<RayPierce> rays                            = new List<RayPierce>();
    /// <summary>
    /// Starts at 0, so the first volley fires on the first frame that is allowed to fire.
    /// </summary>
    float           m_FireCooldown;

    public override void OnUpdate()
    {
        // The channel lookup is retried each frame until a VSUnitAI is found.
        if (channel == -1 && unit.GetComponent<VSUnitAI>())
        {
            channel         = unit.GetComponent<VSUnitAI>().channel;
        }

        // While channel is -1 the cooldown does not tick and no beam fires.
        if (channel >= 0 && allowCast)
        {
            m_FireCooldown -= Time.deltaTime;
            if (m_FireCooldown < 0f)
            {
                for (int i = 0; i < rays.Count; i++)
                {
                    // With duration 3, each ray fires once in [0, 1), once in [1, 2) and once in
                    // [2, 3], giving three shots per cycle.
                    VSBattle.monoInstance.StartCoroutine( _CreateRayLaser( i, UnityEngine.Random.Range(0f, duration/3.0f)));
                }
                
                for (int i = 0; i < rays.Count; i++)
                {
                    VSBattle.monoInstance.StartCoroutine( _CreateRayLaser( i, UnityEngine.Random.Range(duration/3.0f, 2f*duration/3.0f)));
                }
                
                for (int i = 0; i < rays.Count; i++)
                {
                    VSBattle.monoInstance.StartCoroutine( _CreateRayLaser( i, UnityEngine.Random.Range(2f*duration/3.0f, duration)));
                }
                
                // Adding, rather than assigning, carries any overshoot into the next cycle, so the
                // average period stays at cooldown.
                m_FireCooldown += cooldown;
            }
        }
        
        base.OnUpdate();
    }

    IEnumerator _CreateRayLaser (int i, float delay)
    {
        yield return new WaitForSeconds(delay);
        rays[i].Attack( attackInfo);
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
        allowCast   = true;
    }
    protected override void OnInit()
    {
        allowCast   = false;
        if (Common.isInBattle)
        {
            VSBattle.monoInstance.StartCoroutine( _StartCastSkill(1.0f));
        }
    }

    protected override void OnNew()
    {
        attackInfo              = SkillAttackInfoLoader.LoadAttackInfo( this);
        flyerTypeName           = attr.info.GetStr( "bullet", flyerTypeName);
        string skillPointName   = attr.info.GetStr( "skillPointName", string.Empty);

        // An empty name means no rays are created, and volleys start no coroutines.
        if (skillPointName != string.Empty)
        {
            for ( int i = 0; i < unit.transform.childCount; i++)
            {
                if ( unit.transform.GetChild(i).name.StartsWith(skillPointName))
                {
                    var target      = BulletManager.CreateUnmanaged( flyerTypeName, unit);
                    target.name     = "Ray";
                    RayPierce ray   = target.GetComponent<RayPierce>();
                    ray.transform.SetParent( unit.transform.GetChild(i));
                    ray.transform.localPosition = Vector3.zero;
                    ray.transform.localEulerAngles = Vector3.zero;
                    ray.Init( unit);
                    rays.Add( ray);
                }
            }
        }

        playerId                = unit.playerId; 

        channel                 = -1;
        if (unit.GetComponent<VSUnitAI>())
        {
            channel             = unit.GetComponent<VSUnitAI>().channel;
        }
    }
}
