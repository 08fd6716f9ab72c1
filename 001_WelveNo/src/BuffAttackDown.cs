/*
 * Lowers the attack of a unit's outgoing hits by a configured percentage and runs hull damage
 * effects on the unit while the buff is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuffAttackDown : Buff
{
    private float downPercent;

    private float effectTime;

    public override void OnInit()
    {
        downPercent = srcSkill.attr.Get("attackDownPercent");
        effectTime = srcSkill.attr.Get("effectTime");
    }

    public override void OnCalcAttackInfo(AttackInfo orignInfo, AttackInfo buffedInfo)
    {
        // Rounds up: 10 attack with 25 percent down gives 7.5, which becomes 8.
        buffedInfo.attack = Mathf.CeilToInt(orignInfo.attack * (100f - downPercent) / 100f);
    }

    public override void OnCancel()
    {
        unitOn.StopHullDamage();
    }

    public override void OnStart()
    {
        BattleTextPopManager.DrawBadState(CibaLocalization.GetScene("AttackDown"), unitOn.faction, unitOn.transform.position + new Vector3(0f, unitOn.boundRadius * 2f, 0f), showOutline: true, unitOn.boundRadius);
        // Paired with StopHullDamage in OnCancel.
        unitOn.StartHullDamage();
    }
}
