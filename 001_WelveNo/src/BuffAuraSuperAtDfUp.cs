/*
 * Combines two effects set by the skill's percentages: an attack uplift applied in each attack
 * calculation, and a flat defence bonus on the unit and its shield.
 */
using UnityEngine;

public class BuffAuraSuperAtDfUp : Buff
{
    private float attackUpPercent;

    private float defenceUpPercent;

    private int defenceUp;

    public override void OnInit()
    {
        attackUpPercent = srcSkill.attr.Get("attackUpPercent");
        defenceUpPercent = srcSkill.attr.Get("defenceUpPercent");
        // The shield gets the same bonus as the hull, since both use defenceUp, which is computed
        // from the unit's own defence.
        defenceUp = (int)(unitOn.defence * defenceUpPercent * 0.01f);
        duration = 0.5f;
    }

    public override void OnCalcAttackInfo(AttackInfo orignInfo, AttackInfo buffedInfo)
    {
        // Example: attack 40 with attackUpPercent 30 gives 52.
        buffedInfo.attack = Mathf.CeilToInt(orignInfo.attack * (100f + attackUpPercent) / 100f);
    }

    public override void OnCancel()
    {
        unitOn.defenceBuffAdd -= defenceUp;
        if (unitOn.shield != null)
        {
            unitOn.shield.defenceBuffAdd -= defenceUp;
        }
    }

    public override void OnStart()
    {
        unitOn.defenceBuffAdd += defenceUp;
        if (unitOn.shield != null)
        {
            unitOn.shield.defenceBuffAdd += defenceUp;
        }
        BattleTextPopManager.DrawGoodState(CibaLocalization.GetScene("AtDfUp"), unitOn.faction, unitOn.transform.position + new Vector3(0f, unitOn.boundRadius * 2f, 0f), showOutline: true, unitOn.boundRadius);
    }
}
