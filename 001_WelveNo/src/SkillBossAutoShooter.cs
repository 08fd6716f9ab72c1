/*
 * Fires a steady stream of bullets from child transforms whose names start with "AutoFire" at up
 * to two enemy units in the boss's channel. OnUpdate counts down a shared cooldown and calls
 * _FireImp once per 1/fireRate seconds. _FireImp drops targets that are no longer valid and asks
 * _FindDest to refill them; _FindDest is throttled to one search per 0.25 s. Even-indexed fire
 * points aim at the first target and odd-indexed ones at the second. OnNew has to run before any
 * update, because it loads attackInfo, fireRate, the bullet type, the fire points, the player id
 * and the channel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 持续发射子弹攻击当前敌对阵营的前两个单位
/// 子弹或暂命名为Missile(自制子弹)
/// float fireRate = 12.5f; //每秒发射子弹数   发射间隔为1/firerate
/// string flyerTypeName = "Missile";// 发射单位
/// int channel = -1;
/// int playerId = -1;//playerId
/// List<UnityEngine.Transform> firePoints//发射点
/// Point（发射点）至少有一个子单位，命名为AutoFire***。发射点个数，发射时与 其子单位们 轮流发射。
/// 攻击目标为 敌方两个单位。
/// 发射点所在节点作为发射单位
/// </summary>
public class SkillBossAutoShooter : Skill {
    /// <summary>
    /// Loaded once in OnNew and handed unchanged to every bullet this skill creates.
    /// </summary>
    AttackInfo attackInfo;
    /// <summary>
    /// Shot timer. Adding the period instead of resetting it carries any overshoot into the next
    /// shot. At fireRate 12.5 the period is 0.08 s, so a timer at -0.02 after a shot becomes 0.06.
    /// </summary>
    float m_FireCooldown = 0;

    float fireRate = 12.5f; //每秒发射子弹数   发射间隔为1/firerate
    string flyerTypeName = "Missile";

    /// <summary>
    /// The current pair of targets. Either one may be null when fewer than two enemies qualify.
    /// </summary>
    Unit m_Dest1,m_Dest2;
    /// <summary>
    /// -1 means the channel is not known yet. _FindDest retries reading it from VSUnitAI until it
    /// is 0 or more.
    /// </summary>
    private int channel = -1;
    private int playerId = -1;

    List<Transform> firePoints = new List<Transform>();
    public SkillBossAutoShooter() {
    }

    /// <summary>
    /// Throttle for _FindDest. It is decremented every frame and set to 0.25 after each real
    /// search.
    /// </summary>
    float _findCDTimer = 0;
    public override void OnUpdate() {
        m_FireCooldown -= Time.deltaTime;
        _findCDTimer -= Time.deltaTime;
        if (m_FireCooldown <= 0) {
            _FireImp();
            // Only one shot is fired per frame, because this is an if and not a loop, so a very
            // long frame leaves the timer below zero and the next frame fires again.
            m_FireCooldown += 1f / fireRate;
        }
        base.OnUpdate();
    }

    bool _FireImp() {
        if (m_Dest1 != null && !m_Dest1.isValid) {
            m_Dest1 = null;
        }
        if (m_Dest2 != null && !m_Dest2.isValid) {
            m_Dest2 = null;
        }
        // A refill is attempted when either slot is empty. Because of the throttle, a slot can
        // stay empty for up to 0.25 s.
        if (m_Dest1 == null || m_Dest2 == null) {
            _FindDest();
        }
        if (m_Dest1 == null && m_Dest2 == null) {
            return true;
        }
        for (int j = 0; j < firePoints.Count; ++j) {
            // Fire points alternate between targets by index. With 3 points, points 0 and 2 shoot
            // m_Dest1 and point 1 shoots m_Dest2. A missing target silences only its own points.
            Unit dest = j % 2 != 0 ? m_Dest2 : m_Dest1;
            if (dest == null) {
                continue;
            }
            // The aim is measured from the fire point itself and flattened to z = 0, so bullets
            // travel in the XY plane.
            Vector3 delta = dest.transform.position - firePoints[j].position;
            delta.z = 0;
            // The spawn spot is pushed a random distance of up to 30 around the fire point and
            // flattened. The direction is still the one computed from the unjittered point.
            Vector3 startPos = firePoints[j].position + Random.onUnitSphere * 30;
            startPos.z = 0;
            // A point skips its shot when the target is more than castDistance away vertically.
            if (Mathf.Abs(delta.y) > castDistance) {
                continue;
            }
            delta.Normalize();
            BulletManager.CreateBullet(flyerTypeName, delta, startPos, unit, attackInfo);
        }
        return true;
    }

    void _FindDest() {
        if (_findCDTimer > 0) {
            return;
        }
        _findCDTimer = 0.25f;

        if (channel == -1) {
            if (unit.GetComponent<VSUnitAI>()) {
                channel = unit.GetComponent<VSUnitAI>().channel;
            }
        }
        if (channel < 0) {
            return;
        }

        // Index 1 - playerId selects the opposing side's unit lists when playerId is 0 or 1.
        var units = VSBattle.chlUnits[1 - playerId][channel];
        // Both slots are cleared first, so the targets always become the first two qualifying
        // units in list order, even if an old target is still valid.
        m_Dest1 = m_Dest2 = null;
        foreach (var u in units) {
            if (!u.unit.isValid) {
                continue;
            }
            // Units farther than VSConst.battleFaraway from y = 0 are ignored.
            if (Mathf.Abs(u.unit.position.y) > VSConst.battleFaraway) {
                continue;
            }
            if (m_Dest1 == null) {
                m_Dest1 = u.unit;
            }
            else if (m_Dest2 == null) {
                m_Dest2 = u.unit;
            }
            if (m_Dest1 != null && m_Dest2 != null) {
                break;
            }
        }
    }
    #region 默认接口
    protected override void OnEndCast() {
    }

    protected override void OnStartCast() {
    }

    IEnumerator _StartCastSkill(float time) {
        yield return new WaitForSeconds(time);
        allowCast = true;
    }

    /// <summary>
    /// Casting is blocked at init and re-enabled after 1 s, but only in battle. Outside battle
    /// allowCast stays false.
    /// </summary>
    protected override void OnInit() {
        allowCast = false;
        if (Common.isInBattle) {
            VSBattle.monoInstance.StartCoroutine(_StartCastSkill(1));
        }
    }

    protected override void OnNew() {
        attackInfo = SkillAttackInfoLoader.LoadAttackInfo(this);

        //初始化技能参数
        {
            fireRate = attr.Get("fireRate", fireRate);
            flyerTypeName = attr.info.GetStr("bullet", flyerTypeName);
        }

        //初始化firePoints
        for (int i = 0; i < unit.transform.childCount; ++i) {
            // Only direct children are searched, and the matching order follows the child order in
            // the hierarchy.
            if (unit.transform.GetChild(i).name.StartsWith("AutoFire")) {
                firePoints.Add(unit.transform.GetChild(i));
            }
        }

        playerId = unit.playerId;
        // If the unit has no VSUnitAI the channel stays -1, and _FindDest then keeps retrying the
        // lookup.
        channel = -1;
        if (unit.GetComponent<VSUnitAI>()) {
            channel = unit.GetComponent<VSUnitAI>().channel;
        }
    }

    #endregion
}
