/*
 * Aura buff that raises outgoing attack by a configured percentage and shows an attack-up label on
 * start.
 */
using UnityEngine;

public class BuffAuraAttackUp : Buff
{
    private float percent;

    public override void OnInit()
    {
        percent = srcSkill.attr.Get("attackUpPercent");
        // Duration is fixed at 0.5 and is not read from the skill attributes.
        duration = 0.5f;
    }

    public override void OnCalcAttackInfo(AttackInfo orignInfo, AttackInfo buffedInfo)
    {
        // Rounds up: 21 attack with 15 percent gives 24.15, which becomes 25.
        buffedInfo.attack = Mathf.CeilToInt(orignInfo.attack * (100f + percent) / 100f);
    }

    public override void OnCancel()
    {
    }

    public override void OnStart()
    {
        BattleTextPopManager.DrawGoodState(CibaLocalization.GetScene("AttackUp"), unitOn.faction, unitOn.transform.position + new Vector3(0f, unitOn.boundRadius * 2f, 0f), showOutline: true, unitOn.boundRadius);
    }
}
