/*
 * Keeps a pool of attackCount lances under each child whose name starts with "LancePoint". Every
 * cooldown seconds it sends idle lances at enemies in the boss's channel. OnNew picks one of three
 * targeting routines from avoidAttackSameUnitLevel: level 0 ignores what busy lances are hitting,
 * level 1 skips units already chased by that fire point's busy lances, and any other value skips
 * units chased by any busy lance. Each routine first re-aims busy lances at their targets, then
 * walks the enemy list per fire point. Each eligible unit in vertical range takes the first idle
 * lance until the point's pool runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//每隔一段时间在发射单位下方生成Lance(子单位) 下落攻击敌方单位
public class SkillBossLance : Skill {
    AttackInfo attackInfo;
    string flyerTypeName = "Lance_1";
    private int channel = -1;
    private int playerId = -1;
    /// <summary>
    /// lances[i] is the pool belonging to firePoints[i]. Both lists are filled together in OnNew.
    /// </summary>
    List<List<AppointLance>> lances = new List<List<AppointLance>>();
    List<Transform> firePoints = new List<Transform>();
    //子弹的发射数量
    int attackCount = 0;
    /// <summary>
    /// Starts at 0, so the first update attacks immediately. After that, an attack happens every
    /// cooldown seconds.
    /// </summary>
    float m_FireCooldown = 0;
    float _findCDTimer = 0;
    /// <summary>
    /// Shared filter used by level 2 and above. m_Filters holds one filter per fire point and is
    /// used by level 1.
    /// </summary>
    AttackUtils.AttackRangeFilter m_Filter = new AttackUtils.AttackRangeFilter();
    List<AttackUtils.AttackRangeFilter> m_Filters = new List<AttackUtils.AttackRangeFilter>();
    /// <summary>
    /// Overwritten in OnNew by the config value, which defaults to 0 when the key is missing.
    /// </summary>
    private int avoidAttackSameUnitLevel = 2;

    delegate void AttackFunc();
    /// <summary>
    /// Set in OnNew and called unconditionally by OnUpdate, so OnNew must run before the first
    /// update.
    /// </summary>
    AttackFunc _attackFunc;
    public SkillBossLance() {
    }

    public override void OnUpdate() {
        m_FireCooldown -= Time.deltaTime;
        if (m_FireCooldown <= 0) {
            _attackFunc();
            // Adding the cooldown instead of resetting keeps the period steady when a frame
            // overshoots.
            m_FireCooldown += cooldown;
        }
        _findCDTimer -= Time.deltaTime;
        base.OnUpdate();
    }

    /// <summary>
    /// Level 0: every eligible unit in range gets one lance from each fire point that still has an
    /// idle one. Several points may therefore hit the same unit.
    /// </summary>
    void _Attack0() {
        if (channel == -1) {
            if (unit.GetComponent<VSUnitAI>()) {
                channel = unit.GetComponent<VSUnitAI>().channel;
            }
        }
        if (channel < 0) {
            return;
        }
        
        for (int i = 0; i < firePoints.Count; ++i) {//每个发射单位 shoot一次克制的敌人
            foreach (var lance in lances[i]) {
                if (lance.inAttack) {
                    // Busy lances are turned toward their target's current position on each attack
                    // tick. This aim is not flattened to z = 0.
                    lance.transform.up = lance.target.transform.position - lance.transform.position;
                }
            }
        }
        for (int i = 0; i < firePoints.Count; ++i) {//每个发射单位 shoot一次克制的敌人
            // Enemy-side lists for the same channel, selected by 1 - playerId.
            var units = VSBattle.chlUnits[1 - playerId][channel];
            foreach (var u in units) {
                Unit dest = u.unit;
                if (dest == null || !dest.isValid) {
                    continue;
                }
                // Special units and units protected by another unit's shield are never targeted.
                if (dest.isSpecial) {
                    continue;
                }
                if (dest.IsProjectByOtherShield()) {
                    continue;
                }
                Vector3 unitPos = dest.transform.position;
                // The vertical range is measured from the fire point, not from the boss.
                if (Mathf.Abs(unitPos.y - firePoints[i].position.y) > castDistance) {
                    continue;
                }
                AppointLance lanceUsed = lances[i].Find(l => !l.inAttack);
                if (lanceUsed == null) {
                    // This fire point's pool is exhausted. The loop moves on to the next fire
                    // point instead of the next unit.
                    break;
                }
                else {
                    // Lances sent at base units keep their current orientation. Others are aimed
                    // along the flattened direction from the fire point.
                    if (!dest.isBase) {
                        lanceUsed.transform.up = CibaMath.Z0(dest.transform.position - firePoints[i].position);
                    }
                    lanceUsed.Attack(dest, attackInfo, duration);
                }//如果lance没有在攻击中时，使用lance进攻  否则，注视lance接下来进攻的target，无法使用时，选取下一个target
            }
        }
    }

    /// <summary>
    /// Level 1: a fire point avoids units that its own busy lances are already chasing. Other
    /// points may still choose those units.
    /// </summary>
    void _Attack1() {
        if (channel == -1) {
            if (unit.GetComponent<VSUnitAI>()) {
                channel = unit.GetComponent<VSUnitAI>().channel;
            }
        }
        if (channel < 0) {
            return;
        }

        for (int i = 0; i < firePoints.Count; ++i) {//每个发射单位 shoot一次克制的敌人
            // Each point's filter is rebuilt from scratch on every tick, using only that point's
            // busy lances.
            m_Filters[i].Clear();
            foreach (var lance in lances[i]) {
                if (lance.inAttack) {
                    lance.transform.up = lance.target.transform.position - lance.transform.position;
                    m_Filters[i].Add(lance.target);
                }
            }
        }
        for (int i = 0; i < firePoints.Count; ++i) {//每个发射单位 shoot一次克制的敌人
            var units = VSBattle.chlUnits[1 - playerId][channel];
            foreach (var u in units) {
                Unit dest = u.unit;
                if (dest == null || !dest.isValid) {
                    continue;
                }
                if (dest.isSpecial) {
                    continue;
                }
                if (dest.IsProjectByOtherShield()) {
                    continue;
                }
                Vector3 unitPos = dest.transform.position;
                if (Mathf.Abs(unitPos.y - firePoints[i].position.y) > castDistance) {
                    continue;
                }
                // Only units that pass this point's filter get a lance. The rest are passed over
                // without ending the loop.
                if (m_Filters[i].Test(dest)) {
                    AppointLance lanceUsed = lances[i].Find(l => !l.inAttack);
                    if (lanceUsed == null) {
                        break;
                    }
                    else {
                        if (!dest.isBase) {
                            lanceUsed.transform.up = CibaMath.Z0(dest.transform.position - firePoints[i].position);
                        }
                        lanceUsed.Attack(dest, attackInfo, duration);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Level 2 and above: a unit chased by any busy lance is avoided by every fire point.
    /// </summary>
    void _Attack2() {
        if (channel == -1) {
            if (unit.GetComponent<VSUnitAI>()) {
                channel = unit.GetComponent<VSUnitAI>().channel;
            }
        }
        if (channel < 0) {
            return;
        }

        // Cleared once, then filled from the busy lances of all points before any new target is
        // chosen.
        m_Filter.Clear();

        for (int i = 0; i < firePoints.Count; ++i) {//每个发射单位 shoot一次克制的敌人
            foreach (var lance in lances[i]) {
                if (lance.inAttack) {
                    lance.transform.up = lance.target.transform.position - lance.transform.position;
                    m_Filter.Add(lance.target);
                }
            }
        }
        for (int i = 0; i < firePoints.Count; ++i) {//每个发射单位 shoot一次克制的敌人
            var units = VSBattle.chlUnits[1 - playerId][channel];
            foreach (var u in units) {
                Unit dest = u.unit;
                if (dest == null || !dest.isValid) {
                    continue;
                }
                if (dest.isSpecial) {
                    continue;
                }
                if (dest.IsProjectByOtherShield()) {
                    continue;
                }
                Vector3 unitPos = dest.transform.position;
                if (Mathf.Abs(unitPos.y - firePoints[i].position.y) > castDistance) {
                    continue;
                }

                if (m_Filter.Test(dest)) {
                    AppointLance lanceUsed = lances[i].Find(l => !l.inAttack);
                    if (lanceUsed == null) {
                        break;
                    }
                    else {
                        if (!dest.isBase) {
                            lanceUsed.transform.up = CibaMath.Z0(dest.transform.position - firePoints[i].position);
                        }
                        lanceUsed.Attack(dest, attackInfo, duration);
                    }
                }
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

    protected override void OnInit() {
        allowCast = false;
        if (Common.isInBattle) {
            VSBattle.monoInstance.StartCoroutine(_StartCastSkill(1));
        }
    }

    protected override void OnNew() {
        attackInfo = SkillAttackInfoLoader.LoadAttackInfo(this);
        flyerTypeName = attr.info.GetStr("bullet", flyerTypeName);
        attackCount = (int)attr.Get("attackCount", 0);
        // A missing key yields 0, which selects _Attack0.
        avoidAttackSameUnitLevel = attr.info.GetInt("avoidAttackSameUnitLevel", 0);

        //初始化firePoints
        for (int i = 0; i < unit.transform.childCount; ++i) {
            if (unit.transform.GetChild(i).name.StartsWith("LancePoint")) {
                firePoints.Add(unit.transform.GetChild(i));
                var newLances = new List<AppointLance>();
                for (int j = 0; j < attackCount; ++j) {
                    // Each lance is created outside bullet management, parented to its point at
                    // local z = -1 with no rotation, and initialised with no target.
                    var g = BulletManager.CreateUnmanaged(flyerTypeName, unit);
                    g.name = "Lance";
                    var lance = g.GetComponent<AppointLance>();
                    lance.transform.SetParent(unit.transform.GetChild(i));
                    lance.transform.localPosition = new Vector3(0, 0, -1);
                    lance.transform.localEulerAngles = Vector3.zero;
                    lance.Init(unit, null, attackInfo);
                    newLances.Add(lance);
                }
                lances.Add(newLances);
            }
        }
        playerId = unit.playerId;
        channel = -1;
        if (unit.GetComponent<VSUnitAI>()) {
            channel = unit.GetComponent<VSUnitAI>().channel;
        }

        // This runs after the fire points are collected, because level 1 needs one filter per fire
        // point, created in the same order.
        switch (avoidAttackSameUnitLevel) {
            case 0:
                _attackFunc = _Attack0;
                break;
            case 1:
                _attackFunc = _Attack1;
                firePoints.ForEach(x => {
                    m_Filters.Add(new AttackUtils.AttackRangeFilter());
                });
                break;
            // Any value other than 0 or 1, including negative ones, selects _Attack2.
            default:
                _attackFunc = _Attack2;
                break;
        }
    }

    #endregion
}
