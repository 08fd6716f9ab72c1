/*
 * A lance attack that, when its main hit lands on a unit rather than a shield, spreads secondary
 * lance attacks to units around the hit point. OnNew reads the sub-lance type and count from the
 * bullet parameters, and OnInit creates and initialises that many sub-lances beside this one.
 * After each base attack, _OnAttack either runs _SubAttack at the hit point or ends all sub-lances
 * if a shield was hit. _SubAttack moves every sub-lance to the hit point, circle-casts for units
 * and gives each accepted unit to the first idle sub-lance. EndAttack ends the sub-lances, then
 * the base attack, then clears the filter.
 */
using System.Collections.Generic;
using UnityEngine;

public class AppointLanceTexSplash : AppointLanceTex {
    /// <summary>
    /// Static buffer shared by every instance; the cast writes at most its length of hits, so any
    /// further units in range are ignored.
    /// </summary>
    private static RaycastHit2D[] _hits = new RaycastHit2D[Const.CAST_HIT_CACHE_COUNT];
    public GameObject subType;
    private readonly AttackUtils.AttackRangeFilter m_Filter = new AttackUtils.AttackRangeFilter();
    private AttackInfo subAttackInfo;
    private string subTypeName;
    /// <summary>
    /// The default of 6 is replaced in OnNew by the "subCount" parameter.
    /// </summary>
    private int subCount = 6;
    private readonly List<AppointLanceTex> subLance = new List<AppointLanceTex>();
    private readonly TargetPick _targetPick = new TargetPick();

    public override void OnNew(Model mode, InfoBullet infoBullet, int faction) {
        base.OnNew(mode, infoBullet, faction);
        subTypeName = infoBullet.param.GetStr("subType");
        subCount = infoBullet.param.GetInt("subCount");
    }

    public override void OnInit(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo attackInfo) {
        base.OnInit(p, dir, fromUnit, playerId, attackInfo);
        // Each sub-lance gets the same parent, origin and attack setup as this lance and is kept
        // in subLance for the rest of its life.
        for (var i = 0; i < subCount; i++) {
            var bullet = BulletManager.CreateUnmanaged(subTypeName, fromUnit);
            var subTex = bullet.GetComponent<AppointLanceTex>();
            subTex.transform.SetParent(transform.parent);
            subTex.transform.localPosition = new Vector3(0f, 0f, 0f);
            subTex.transform.localEulerAngles = Vector3.zero;
            subTex.OnInit(p, dir, fromUnit, playerId, attackInfo);
            subLance.Add(subTex);
        }
    }

    public override void EndAttack() {
        foreach (var appointLance in subLance)
            appointLance.EndAttack();
        base.EndAttack();
        m_Filter.Clear();
    }

    public override bool Attack(Unit t, AttackInfo info, float duration) {
        m_Info = info;
        // The copy is made only on the first Attack; later calls update m_Info but keep reusing
        // this same copy for the sub-lances.
        if (subAttackInfo == null) subAttackInfo = info.Copy();
        return base.Attack(t, info, duration);
    }

    private void _SubAttack(Vector3 fromPos) {
        foreach (var appointLance in subLance) {
            appointLance.transform.position = fromPos;
            // Sub-lances that are already attacking stay aimed at their own target from the new
            // origin.
            if (appointLance.inAttack) appointLance.transform.up = appointLance.target.transform.position - fromPos;
        }
        m_Filter.ClearNull();
        // With a zero direction the cast only reports colliders overlapping the circle of
        // aoeRadius at fromPos.
        var c = Physics2D.CircleCastNonAlloc(fromPos, m_Info.aoeRadius, Vector2.zero, _hits, float.PositiveInfinity, LayerManager.GetLayer(target).unitMask);
        _targetPick.Clear();
        for (var i = 0; i < c; i++)
            if (_targetPick.From(ref _hits[i])) {
                var t = _targetPick.ownUnit;
                if (t.isSpecial) continue;
                if (t.IsProjectByOtherShield()) continue;
                _targetPick.ToShield();
                if (m_Filter.Test(_targetPick)) {
                    // Hits go to the first idle sub-lance; once none are idle the scan stops, so
                    // with 6 sub-lances and 9 units in range at most 6 units are hit.
                    var old = subLance.Find(l => !l.inAttack);
                    if (old == null) break;
                    // Base units are attacked without turning the sub-lance toward them.
                    if (!t.isBase) old.transform.up = (t.transform.position - fromPos).Z0();
                    old.Attack(t, subAttackInfo, _duration);
                }
            }
    }

    protected override void _OnAttack(TargetPick targetPick) {
        base._OnAttack(targetPick);
        // A shield hit spreads nothing and stops every sub-lance.
        if (targetPick.shield == null)
            _SubAttack(targetPick.point);
        else subLance.ForEach(s => s.EndAttack());
    }
}
