/*
 * Strikes enemies in the boss's channel with pre-spawned flash objects, one parented under each
 * child whose name starts with the configured skillPointName. OnUpdate runs a repeating cycle of
 * cooldown + duration seconds. During the last duration seconds of each cycle it fires the next
 * fire point's flash, spaced by duration/(firePoints.Count + 1). When the cycle wraps, it resets
 * the point index, the spacing timer and the target filter. _Attack chooses a target by vertical
 * distance, preferring units that pass m_Filter. OnNew fills flashes and firePoints together, so
 * index i refers to the same point in both lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillBossFlash : Skill {
    AttackInfo attackInfo;
    /// <summary>
    /// Cycle timer. It starts at 0, so the very first update fires point 0 and then wraps the cycle
    /// straight away.
    /// </summary>
    float m_FireCooldown = 0;
    string flyerTypeName = "Flash";
    private int channel = -1;
    private int playerId = -1;
    /// <summary>
    /// One flash per fire point, reused for every strike from that point.
    /// </summary>
    List<AppointFlash> flashes = new List<AppointFlash>();
    List<Transform> firePoints = new List<Transform>();
    /// <summary>
    /// Time left before the next flash in the current attack window.
    /// </summary>
    float _attackInterval = 0;
    /// <summary>
    /// Cleared at every cycle wrap, so target preference only spans a single cycle.
    /// </summary>
    AttackUtils.AttackRangeFilter m_Filter = new AttackUtils.AttackRangeFilter();
    /// <summary>
    /// Index of the next fire point to use in this cycle. It is reset to 0 at each wrap.
    /// </summary>
    int _curAttackPoint;
    public SkillBossFlash() {
    }

    public override void OnUpdate() {
        if (channel == -1) {
            if (unit.GetComponent<VSUnitAI>()) {
                channel = unit.GetComponent<VSUnitAI>().channel;
            }
        }
        if (channel >= 0) {
            m_FireCooldown -= Time.deltaTime;
            if (_attackInterval > 0) {
                _attackInterval -= Time.deltaTime;
            }
            // Example with cooldown 4, duration 2 and 3 points: the cycle lasts 6 s. Strikes begin
            // once the timer reaches 2 and are 0.5 s apart, at about 2, 1.5 and 1.0. At 0.5 the
            // index is already 3, so nothing fires.
            if (m_FireCooldown <= duration/*攻击持续时间*/ && _attackInterval <= 0) {
                if (_curAttackPoint < firePoints.Count) {
                    _Attack(_curAttackPoint);
                    _curAttackPoint++;
                }
                //每隔一段时间放一次
                _attackInterval += duration / (firePoints.Count + 1);
            }
            if (m_FireCooldown < 0) {
                // Wraps into the next cycle and clears the per-cycle state, so the first point
                // fires again when the next window opens.
                m_FireCooldown += cooldown + duration;
                _attackInterval = 0;
                _curAttackPoint = 0;
                m_Filter.Clear();
            }
        }
        base.OnUpdate();
    }

    /// <summary>
    /// Returns true when a flash was sent, and false only when no valid enemy lies within
    /// castDistance vertically.
    /// </summary>
    bool _Attack(int idx) {
        var units = VSBattle.chlUnits[1 - playerId][channel];
        bool findOtherAttackTarget = false;
        foreach (var u in units) {
            if (u == null || u.unit == null || !u.unit.isValid) {
                continue;
            }
            float deltaY = Mathf.Abs(u.transform.position.y - unit.transform.position.y);
            // The range test uses vertical distance only and is strict, so a unit exactly
            // castDistance away is out of range.
            if (deltaY < castDistance) {
                // The first in-range unit that passes the filter is struck. The aim comes from the
                // flash's own position, flattened to z = 0.
                if (m_Filter.Test(u.unit)) {
                    flashes[idx].transform.up = CibaMath.Z0(u.unit.position - flashes[idx].transform.position);
                    flashes[idx].Attack(unit, u.unit, attackInfo);
                    return true;
                }
                // Records that an in-range unit exists even though the filter rejected it, so the
                // fallback pass below can still strike something.
                findOtherAttackTarget = true;
            }
        }
        // Fallback: every in-range unit failed the filter, so the first in-range unit in list
        // order is struck. Here the aim comes from the boss's position.
        if (findOtherAttackTarget) { //存在没有被攻击的单位
            foreach (var u in units) {
                if (u == null || u.unit == null || !u.unit.isValid) {
                    continue;
                }
                float deltaY = Mathf.Abs(u.transform.position.y - unit.transform.position.y);
                if (deltaY < castDistance) {
                    flashes[idx].transform.up = u.transform.position - unit.transform.position;
                    flashes[idx].Attack(unit, u.unit, attackInfo);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Coroutine form of a strike sequence. It walks enemies in list order, hits one per flash with
    /// a wait of 2 × duration / firePoints.Count between hits, and stops at the first unit out of
    /// range.
    /// </summary>
    IEnumerator _Attack_Old() {
        float interval = duration / firePoints.Count * 2;
        m_Filter.Clear();
        int curUse = 0;
        var units = VSBattle.chlUnits[1 - playerId][channel];
        foreach (var u in units) {
            if (u == null) {
                continue;
            }
            float deltaY = Mathf.Abs(u.transform.position.y - unit.transform.position.y);
            if (deltaY < castDistance) {
                flashes[curUse].Attack(unit, u.unit, attackInfo);
                ++curUse;
                if (curUse >= firePoints.Count) {
                    break;
                }
                yield return new WaitForSeconds(interval);
            }
            else {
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

    protected override void OnInit() {
        allowCast = false;
        if (Common.isInBattle) {
            VSBattle.monoInstance.StartCoroutine(_StartCastSkill(1));
        }
    }

    protected override void OnNew() {
        attackInfo = SkillAttackInfoLoader.LoadAttackInfo(this);
        flyerTypeName = attr.info.GetStr("bullet", flyerTypeName);
        // An empty skillPointName leaves both lists empty. OnUpdate then only cycles timers, since
        // the index check blocks any strike.
        string skillPointName = attr.info.GetStr("skillPointName", string.Empty);
        if (skillPointName != string.Empty) {
            for (int i = 0; i < unit.transform.childCount; ++i) {
                if (unit.transform.GetChild(i).name.StartsWith(skillPointName)) {
                    firePoints.Add(unit.transform.GetChild(i));
                    // Each flash is created outside bullet management and parented to its fire
                    // point. It sits at local z = -1 with no rotation, so it follows the point as
                    // the boss moves.
                    var g = BulletManager.CreateUnmanaged(flyerTypeName, unit);
                    g.name = "Flash";
                    var flash = g.GetComponent<AppointFlash>();
                    flash.transform.SetParent(unit.transform.GetChild(i));
                    flash.transform.localPosition = new Vector3(0, 0, -1);
                    flash.transform.localEulerAngles = Vector3.zero;
                    flash.Init(unit);
                    flashes.Add(flash);
                }
            }
        }
        playerId = unit.playerId;
        // Reset, then read from VSUnitAI. If that component is missing, OnUpdate keeps retrying
        // and does nothing until the channel is known.
        channel = -1;
        if (unit.GetComponent<VSUnitAI>()) {
            channel = unit.GetComponent<VSUnitAI>().channel;
        }
    }

    #endregion
}
