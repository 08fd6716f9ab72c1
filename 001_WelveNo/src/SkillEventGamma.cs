/*
 * Passive skill that, once cast, listens to unit creation on both sides and gives a
 * BuffEventDamageDPC to new units whose defence type is Heavy.
 */
using UnityEngine;

public class SkillEventGamma : Skill
{
    void OnUnitCreated( Unit unit, int channel)
    {
        // Units of other defence types get no buff.
        if (unit.defenceType == DefenceType.Heavy)
        {
            Buff target         = Buff.CreateAndAdd<BuffEventDamageDPC>(unit, this, "EventGamma");
        }
    }

    protected override void OnStartCast()
    {
        VSBattle.onUnitCreatedPlayer0   += OnUnitCreated;
        VSBattle.onUnitCreatedEnemy1    += OnUnitCreated;
    }

    protected override void OnNew()
    {
        mode = SkillMode.Passive;
    }
}
