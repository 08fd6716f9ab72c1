/*
 * Passive skill that, once cast, listens to unit creation on both sides and gives every newly
 * created unit a BuffEventSpeedUp.
 */
using UnityEngine;

public class SkillEventDistortion : Skill
{
    void OnUnitCreated( Unit unit, int channel)
    {
        Buff target         = Buff.CreateAndAdd<BuffEventSpeedUp>(unit, this, "EventDistortion");
    }

    protected override void OnStartCast()
    {
        // Both creation events use the same handler, so both sides get the buff.
        VSBattle.onUnitCreatedPlayer0   += OnUnitCreated;
        VSBattle.onUnitCreatedEnemy1    += OnUnitCreated;
    }

    protected override void OnNew()
    {
        mode = SkillMode.Passive;
    }
}
