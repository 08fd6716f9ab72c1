/*
 * Keeps one persistent lance attached to the unit's fire point and aims it at whatever enemy a ray
 * from that point hits. OnNew creates the lance with BulletManager.CreateUnmanaged, parents it to
 * the first child whose name starts with skillPointName, and initializes it. Once allowCast is set
 * one second after OnInit, OnUpdate asks _PickTarget for a target each frame and starts or
 * retargets the lance's attack. _PickTarget casts a new ray only every 0.2 seconds and otherwise
 * returns the cached target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkillBossRayLance : Skill
{
    string          flyerTypeName               = "Lance_1";

    int             channel                         = -1;
    int             playerId                        = -1;

    protected AppointLance          m_MyLance;

    AttackInfo      attackInfo;
    
    string          skillPointName                  = "LancePoint";

    private Unit                    _attackTarget;
    private Transform               _lancePoint;
    private TargetPick              _targetPick     = new TargetPick();
    private float                   __pickTimer;
    /// <summary>
    /// Static buffer shared by every instance; its length caps how many ray hits are checked.
    /// </summary>
    private static RaycastHit2D[]   __tempHits      = new RaycastHit2D[Const.CAST_HIT_CACHE_COUNT];
    
    public override void OnUpdate()
    {
        if (unit == null || !unit.isValid)
        {
            return;
        }

        if (allowCast)
        {
            // An idle lance attacks as soon as any target is found.
            if ( !m_MyLance.inAttack)
            {
                _attackTarget   = _PickTarget();
                if (_attackTarget != null)
                {
                    m_MyLance.Attack( _attackTarget, attackInfo, duration);
                }
            }
            else
            {
                Unit target = _PickTarget();
                // During an attack the lance is retargeted only to a different unit, so picking
                // the same target does not restart the attack.
                if (target != null && target != _attackTarget)
                {
                    _attackTarget = target;
                    m_MyLance.Attack( _attackTarget, attackInfo, duration);
                }
            }

            // The timer counts down after the pick, so the first pick after it expires casts at
            // once.
            __pickTimer -= Time.deltaTime;
        }
        
        base.OnUpdate();
    }

    private Unit _PickTarget ()
    {
        // Inside the 0.2 s window the previous target is returned without casting.
        if ( __pickTimer > 0f)
        {
            return _attackTarget;
        }

        __pickTimer = 0.2f;
        
        // The ray follows the lance point's local up axis.
        Vector3 direction = _lancePoint.up;
        // cast a ray toward the enemy direction
        int hitCount = Physics2D.RaycastNonAlloc( _lancePoint.position, direction, __tempHits, castDistance, LayerManager.GetLayer( unit).oppUnitMask);
        
        // Physics2D returns hits sorted by distance, so the first usable hit is the nearest.
        for (int i = 0; i < hitCount; ++i)
        {
            if (_targetPick.From( ref __tempHits[i]))
            {
                TargetPick pick = _targetPick;
                Unit target     = pick.ownUnit;
                // Special units and buildings are skipped, and the ray keeps looking past them.
                if (target.isSpecial)
                {
                    continue;
                }
                else if (target.defenceType   == DefenceType.Building)
                {
                    continue;
                }

                return target;
            }
        }
        
        return null;
    }

    void _Attack ()
    {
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
        skillPointName          = attr.info.GetStr( "firePoint", skillPointName);

        // If no child matches skillPointName, m_MyLance stays null.
        m_MyLance               = null;

        for ( int i = 0; i < unit.transform.childCount; i++)
        {
            if ( unit.transform.GetChild(i).name.StartsWith(skillPointName))
            {
                _lancePoint     = unit.transform.GetChild(i);

                var target      = BulletManager.CreateUnmanaged( flyerTypeName, unit);
                target.name     = "Lance";
                m_MyLance       = target.GetComponent<AppointLance>();
                m_MyLance.transform.SetParent( unit.transform.GetChild(i));
                m_MyLance.transform.localPosition = new Vector3(0f, 0f, -1f);
                m_MyLance.transform.localEulerAngles = Vector3.zero;
                m_MyLance.Init( unit, null, attackInfo);

                // Only the first matching child gets a lance.
                break;
            }
        }

        playerId                = unit.playerId; 

        channel                 = -1;
        // channel keeps -1 when the unit has no VSUnitAI.
        if (unit.GetComponent<VSUnitAI>())
        {
            channel             = unit.GetComponent<VSUnitAI>().channel;
        }
    }
}
