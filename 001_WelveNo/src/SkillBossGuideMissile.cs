/*
 * Launches one guided missile from each matching fire point when a cast starts, along that point's
 * up direction. There are two independent groups: children whose names start with the "firePoint"
 * setting and those starting with "firePoint2". With a near-zero duration, each group launches at
 * once. Otherwise launches are staggered across duration by coroutines run on
 * VSBattle.monoInstance. Every missile gets its own copy of attackInfo, with its travel distance
 * scaled randomly by 0.8–1.2. When angleDiff is set, its rotate speed also changes linearly with
 * the fire point index, and each group uses its own formula.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// firePointName
/// </summary>
public class SkillBossGuideMissile : Skill {
    AttackInfo attackInfo;
    string flyerTypeName = "Missile";
    /// <summary>
    /// Enables the per-index rotate-speed spread. Read from config in OnNew, false by default.
    /// </summary>
    private bool angleDiff = false;
    public float hpRecoverPercent = 0;
    /// <summary>
    /// First group of fire points, filled from the "firePoint" name prefix.
    /// </summary>
    List<Transform> firePoints = new List<Transform>();
    /// <summary>
    /// Second group, filled from the "firePoint2" prefix. It gets a rising rotate-speed spread
    /// instead of a falling one.
    /// </summary>
    List<Transform> firePoints2 = new List<Transform>();
    public float radius = 0;
    int attackCount = 0;
    int circleCount = 0;

    public SkillBossGuideMissile() {
    }

    #region 默认接口

    protected override void OnEndCast() {
    }

    protected override void OnStartCast() {
        if (firePoints.Count != 0) {
            // A duration below 0.001 is treated as zero, and all missiles of the group launch in
            // this frame.
            if (duration < 0.001f) {
                for (int i = 0; i < firePoints.Count; ++i) {
                    // A fresh copy per missile, so the random distance and rotate speed never
                    // change the shared attackInfo.
                    AttackInfo info = attackInfo.Copy();
                    Vector3 pos = firePoints[i].position;
                    info.bulletDistance *= UnityEngine.Random.Range(0.8f, 1.2f);
                    float angle1 = info.bulletRotateSpeed * 1.2f;
                    // Example with bulletRotateSpeed 100 and 4 points: angle1 is 120 and angle2 is
                    // -10, so the speeds are 120, 110, 100 and 90.
                    float angle2 = -info.bulletRotateSpeed * 0.4f / firePoints.Count;
                    if (angleDiff) {
                        info.bulletRotateSpeed = angle1 + angle2 * i;
                    }
                    BulletManager.CreateBullet(flyerTypeName, firePoints[i].up, pos, unit, info);
                }
            } else {
                // Spacing puts the first launch at 0 and the last at duration. With duration 2 and
                // 5 points the step is 0.5 s. Max(1, …) keeps a single point from dividing by
                // zero.
                float time = duration / Mathf.Max(1, firePoints.Count - 1);
                for (int i = 0; i < firePoints.Count; ++i) {
                    VSBattle.monoInstance.StartCoroutine(_CreateOneMissiles(time, i));
                }
            }
        }
        if (firePoints2.Count != 0) {
            if (duration < 0.001f) {
                for (int i = 0; i < firePoints2.Count; ++i) {
                    AttackInfo info = attackInfo.Copy();
                    Vector3 pos = firePoints2[i].position;
                    info.bulletDistance *= UnityEngine.Random.Range(0.8f, 1.2f);
                    float angle3 = info.bulletRotateSpeed * 0.8f;
                    // Example with bulletRotateSpeed 100 and 4 points: 80 + 10·i gives 80, 90, 100
                    // and 110.
                    float angle4 = info.bulletRotateSpeed * 0.4f / firePoints2.Count;
                    if (angleDiff) {
                        info.bulletRotateSpeed = angle3 + angle4 * i;
                    }
                    BulletManager.CreateBullet(flyerTypeName, firePoints2[i].up, pos, unit, info);
                }
            } else {
                float time2 = duration / Mathf.Max(1, firePoints2.Count - 1);
                for (int i = 0; i < firePoints2.Count; ++i) {
                    VSBattle.monoInstance.StartCoroutine(_CreateOneMissiles2(time2, i));
                }
            }
        }
    }

    /// <summary>
    /// Delayed launch for the first group. With angleDiff set, the spread here is 1.2·s − 0.2·s/n
    /// per index. For s = 100 and n = 4 that gives 120, 115, 110 and 105.
    /// </summary>
    IEnumerator _CreateOneMissiles(float time, int idx) {
        AttackInfo info = attackInfo.Copy();
        yield return new WaitForSeconds(time * idx);
        // The owner may be gone after the wait, so the launch is skipped when unit is null.
        if (unit != null) {
            Vector3 pos = firePoints[idx].position;
            info.bulletDistance *= UnityEngine.Random.Range(0.8f, 1.2f);
            float angle1 = info.bulletRotateSpeed * 1.2f;
            float angle2 = -info.bulletRotateSpeed * 0.2f / firePoints.Count;
            if (angleDiff) {
                info.bulletRotateSpeed = angle1 + angle2 * idx;
            }
            BulletManager.CreateBullet(flyerTypeName, firePoints[idx].up, pos, unit, info);
        }

    }
    /// <summary>
    /// Delayed launch for the second group, using the same formula as the instant path: 0.8·s +
    /// 0.4·s/n per index.
    /// </summary>
    IEnumerator _CreateOneMissiles2(float time, int idx) {
        AttackInfo info = attackInfo.Copy();
        yield return new WaitForSeconds(time * idx);
        if (unit != null) {
            Vector3 pos = firePoints2[idx].position;
            info.bulletDistance *= UnityEngine.Random.Range(0.8f, 1.2f);
            float angle1 = info.bulletRotateSpeed * 0.8f;
            float angle2 = info.bulletRotateSpeed * 0.4f / firePoints2.Count;
            if (angleDiff) {
                info.bulletRotateSpeed = angle1 + angle2 * idx;
            }
            BulletManager.CreateBullet(flyerTypeName, firePoints2[idx].up, pos, unit, info);
        }
    }

    IEnumerator _StartCastSkill(float time) {
        yield return new WaitForSeconds(time);
        allowCast = true;
    }

    /// <summary>
    /// Casting is blocked and re-enabled after 3 s in battle. Outside battle it stays blocked.
    /// </summary>
    protected override void OnInit() {
        allowCast = false;
        if (Common.isInBattle) {
            VSBattle.monoInstance.StartCoroutine(_StartCastSkill(3));
        }
    }

    protected override void OnNew() {
        attackInfo = SkillAttackInfoLoader.LoadAttackInfo(this);
        flyerTypeName = attr.info.GetStr("bullet", flyerTypeName);
        angleDiff = attr.info.GetBool("angleDiff", angleDiff);
        //initialize firepoints
        string fpName = attr.info.GetStr("firePoint", string.Empty);
        string fpName2 = attr.info.GetStr("firePoint2", string.Empty);

        if (fpName != string.Empty) {
            for (int i = 0; i < unit.transform.childCount; ++i) {
                if (unit.transform.GetChild(i).name.StartsWith(fpName)) {
                    firePoints.Add(unit.transform.GetChild(i));
                }
            }
        }
        if (fpName2 != string.Empty) {
            for (int i = 0; i < unit.transform.childCount; ++i) {
                if (unit.transform.GetChild(i).name.StartsWith(fpName2)) {
                    firePoints2.Add(unit.transform.GetChild(i));
                }
            }
        }

    }

    #endregion
}
