/*
 * Passive skill that, once cast, listens to unit creation on both sides and gives every newly
 * created unit a BuffEventDefenceDown.
 */
using UnityEngine;

public class SkillEventNeutron : Skill
{
    void OnUnitCreated( Unit unit, int channel)
    {
        Buff target         = Buff.CreateAndAdd<BuffEventDefenceDown>(unit, this, "EventNeutron");
    }

    protected override void OnStartCast()
    {
        // The same handler serves player 0 and enemy 1.
        VSBattle.onUnitCreatedPlayer0   += OnUnitCreated;
        VSBattle.onUnitCreatedEnemy1    += OnUnitCreated;
    }

    protected override void OnNew()
    {
        mode = SkillMode.Passive;
    }
}
