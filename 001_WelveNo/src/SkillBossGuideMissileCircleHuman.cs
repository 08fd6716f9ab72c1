/*
 * Fires waves of missile rings around matching fire points and casts itself. OnUpdate calls Cast
 * whenever the skill is Ready, and one extra time the first time the unit's shield stops working.
 * Each cast schedules circleCount waves per fire point, 2 s apart. Each wave lights the UnitGlow,
 * waits 0.5 s, then fires attackCount missiles evenly around the point, each spawned 200 units
 * out. The glow starts with the cast and is ended by a DOTween delayed call after the last wave.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// firePointName
/// </summary>
public class SkillBossGuideMissileCircleHuman : Skill {
    AttackInfo attackInfo;
    string flyerTypeName = "Missile";
    int attackCount = 0;
    string fpName = "CirclePoint";
    List<Transform> firePoints = new List<Transform>();
    int circleCount = 0;
    bool shieldBroken = false;

    public SkillBossGuideMissileCircleHuman() {
    }

    #region 默认接口

    protected override void OnEndCast() {
    }

    /// <summary>
    /// Fetched and initialised in OnInit, so it must be present on the unit.
    /// </summary>
    UnitGlow glow;
    protected override void OnStartCast() {
        if (glow != null) {
            glow.GlowStart(0.5f);
        }
        for (int i = 0; i < firePoints.Count; ++i) {
            for (int j = 0; j < circleCount; ++j) {
                // Wave j begins at 2j + 0.5 s and fires 0.5 s later. With circleCount 3, the rings
                // go off at 1, 3 and 5 s.
                VSBattle.monoInstance.StartCoroutine(_Missiles(j * 2 + 0.5f, i));
            }
        }
        // Ends the glow at 2·circleCount + 0.5 s, when the last wave fires. The final true makes
        // the delay ignore Unity's time scale.
        DOVirtual.DelayedCall(circleCount * 2 + .5f, () => glow.GlowEnd(2), true);
    }

    IEnumerator _Missiles(float time, int idx) {
        yield return new WaitForSeconds(time);
        if (glow != null) {
            glow.Glow(2f);
        }
        yield return new WaitForSeconds(0.5f);
        float angle = 360.0f / attackCount;
        for (int i = 0; i < attackCount; ++i) {
            AttackInfo info = attackInfo.Copy();
            info.bulletDistance *= UnityEngine.Random.Range(0.8f, 1.2f);
            info.bulletRotateSpeed *= UnityEngine.Random.Range(0.7f, 1.3f);
            Vector3 dir = VSUtils.AngleToDir(angle * i);
            BulletManager.CreateBullet(flyerTypeName, dir, firePoints[idx].position + dir * 200, unit, info);
        }
    }

    /// <summary>
    /// Unlike the other boss skills, casting is not blocked or delayed at init.
    /// </summary>
    protected override void OnInit() {
        glow = unit.GetComponent<UnitGlow>();
        glow.Init(3);
    }

    public override void OnUpdate() {
        if (GetSkillState() == SkillState.Ready) {
            Cast();
        } else if (!shieldBroken && !unit.shield.IsWork()) {
            shieldBroken = true;
            Cast();
        }
        // Advances the skill's state machine directly instead of calling base.OnUpdate.
        m_States.OnUpdate();
    }

    protected override void OnNew() {
        attackInfo = SkillAttackInfoLoader.LoadAttackInfo(this);
        attackCount = (int)attr.Get("attackCount", 0);
        circleCount = (int)attr.Get("circleCount", 0);
        fpName = attr.info.GetStr("firePoint", fpName);
        flyerTypeName = attr.info.GetStr("bullet", flyerTypeName);

        //initialize firepoints
        for (int i = 0; i < unit.transform.childCount; ++i) {
            if (unit.transform.GetChild(i).name.StartsWith(fpName)) {
                firePoints.Add(unit.transform.GetChild(i));
            }
        }

    }
    #endregion
}
