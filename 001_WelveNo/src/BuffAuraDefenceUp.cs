/*
 * Adds a flat defence bonus to the unit, and to its shield if it has one, and removes the same
 * amount on cancel. The bonus is computed once from the unit's defence at init.
 */
using UnityEngine;

public class BuffAuraDefenceUp : Buff
{
    private float defenceUpPercent;

    private int defenceUp;

    public override void OnInit()
    {
        defenceUpPercent = srcSkill.attr.Get("defenceUpPercent");
        // Example: defence 80 at 25 percent gives 20. Fractions are cut off.
        defenceUp = (int)(unitOn.defence * defenceUpPercent * 0.01f);
        duration = 0.5f;
    }

    public override void OnCancel()
    {
        // Removes exactly what OnStart added, because defenceUp is not recomputed.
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
        BattleTextPopManager.DrawGoodState(CibaLocalization.GetScene("DefenceUp"), unitOn.faction, unitOn.transform.position + new Vector3(0f, unitOn.boundRadius * 2f, 0f), showOutline: true, unitOn.boundRadius);
    }
}
