/*
 * On each cast, fires a ring of attackCount missiles around every child whose name starts with the
 * firePoint setting (default "CirclePoint"). The directions are evenly spaced by 360/attackCount
 * degrees, and each missile spawns 200 units out along its own direction. Each missile copies
 * attackInfo, then randomly scales its distance by 0.8–1.2 and its rotate speed by 0.7–1.3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// firePointName
/// </summary>
public class SkillBossGuideMissileCircle : Skill {
    AttackInfo attackInfo;
    string flyerTypeName = "Missile";
    int attackCount = 0;
    string fpName = "CirclePoint";
    List<Transform> firePoints = new List<Transform>();

    public SkillBossGuideMissileCircle() {
    }

    #region 默认接口

    protected override void OnEndCast() {
    }

    protected override void OnStartCast() {
        for (int j = 0; j < firePoints.Count; ++j) {
            // Even spacing around the ring. For attackCount 8 the step is 45°, giving directions
            // 0°, 45° and so on up to 315°.
            float angle = 360.0f / attackCount;
            for (int i = 0; i < attackCount; ++i) {
                AttackInfo info = attackInfo.Copy();
                info.bulletDistance *= UnityEngine.Random.Range(0.8f, 1.2f);
                info.bulletRotateSpeed *= UnityEngine.Random.Range(0.7f, 1.3f);
                Vector3 dir = VSUtils.AngleToDir(angle * i);
                // Spawning 200 units out places the ring around the fire point instead of at its
                // centre.
                BulletManager.CreateBullet(flyerTypeName, dir, firePoints[j].position + dir * 200, unit, info);
            }
        }
    }

    IEnumerator _StartCastSkill(float time) {
        yield return new WaitForSeconds(time);
        allowCast = true;
    }

    protected override void OnInit() {
        allowCast = false;
        if (Common.isInBattle) {
            VSBattle.monoInstance.StartCoroutine(_StartCastSkill(3));
        }
    }

    protected override void OnNew() {
        attackInfo = SkillAttackInfoLoader.LoadAttackInfo(this);
        flyerTypeName = attr.info.GetStr("bullet", flyerTypeName);
        // Defaults to 0, which fires no missiles.
        attackCount = (int)attr.Get("attackCount", 0);
        fpName = attr.info.GetStr("firePoint", fpName);

        //initialize firepoints
        for (int i = 0; i < unit.transform.childCount; ++i) {
            if (unit.transform.GetChild(i).name.StartsWith(fpName)) {
                firePoints.Add(unit.transform.GetChild(i));
            }
        }

    }

    #endregion
}
