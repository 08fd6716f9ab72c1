/*
 * Passive skill that, once cast, listens for unit creation on both sides and gives each new unit
 * whose playerId is not 0 the EventPirate buff.
 */
using UnityEngine;

public class SkillEventPirate : Skill
{
	private void OnUnitCreated(Unit unit, int channel)
	{
		if (unit.playerId != 0)
		{
			Buff.CreateAndAdd<BuffEventPirate>(unit, this, "EventPirate");
		}
	}

	protected override void OnStartCast()
	{
		VSBattle.onUnitCreatedPlayer0 += new VSUnitCreatedDelegate(OnUnitCreated);
		VSBattle.onUnitCreatedEnemy1 += new VSUnitCreatedDelegate(OnUnitCreated);
	}

	protected override void OnNew()
	{
		mode = SkillMode.Passive;
	}
}
