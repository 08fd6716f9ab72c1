/*
 * Passive skill that subscribes to unit creation on both sides once cast, but buffs only new units
 * whose playerId is 0, giving them BuffEventLeave.
 */
using UnityEngine;

public class SkillEventLeave : Skill
{
    void OnUnitCreated( Unit unit, int channel)
    {
        // The enemy event is also handled, but its units are filtered out here unless their
        // playerId is 0.
        if (unit.playerId == 0)
        {
            Buff target         = Buff.CreateAndAdd<BuffEventLeave>(unit, this, "EventLeave");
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
