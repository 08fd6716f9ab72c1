/*
 * Adds a move speed bonus to the unit's engine while active and subtracts the same amount on
 * cancel. The bonus is derived once from the engine's base speed at init.
 */
using UnityEngine;

public class BuffAuraSpeedUp : Buff
{
    private float speedUpPercent;

    private int speedUp;

    public override void OnInit()
    {
        speedUpPercent = srcSkill.attr.Get("speedUpPercent");
        // Example: moveSpeed 120 at 10 percent gives 12. The cast cuts off fractions.
        speedUp = (int)(unitOn.engine.moveSpeed * speedUpPercent * 0.01f);
        duration = 0.5f;
    }

    public override void OnCancel()
    {
        unitOn.engine.moveSpeedBuffAdd -= speedUp;
    }

    public override void OnStart()
    {
        unitOn.engine.moveSpeedBuffAdd += speedUp;
        BattleTextPopManager.DrawGoodState(CibaLocalization.GetScene("SpeedUp"), unitOn.faction, unitOn.transform.position + new Vector3(0f, unitOn.boundRadius * 2f, 0f), showOutline: true, unitOn.boundRadius);
    }
}
