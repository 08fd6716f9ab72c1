/*
 * Passive skill that, once cast, listens to unit creation on both sides and gives a
 * BuffEventDefenceDown to new units whose defence type is Middle.
 */
using UnityEngine;

public class SkillEventEle : Skill
{
    void OnUnitCreated( Unit unit, int channel)
    {
        // Units of other defence types get no buff.
        if (unit.defenceType == DefenceType.Middle)
        {
            Buff target         = Buff.CreateAndAdd<BuffEventDefenceDown>(unit, this, "EventEle");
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
