/*
 * Passive skill that, once cast, listens for unit creation on both sides and gives each newly
 * created Heavy-defence unit the EventDefenceDown buff.
 */
using UnityEngine;

public class SkillEventProton : Skill
{
	private void OnUnitCreated(Unit unit, int channel)
	{
		if (unit.defenceType == DefenceType.Heavy)
		{
			Buff.CreateAndAdd<BuffEventDefenceDown>(unit, this, "EventProton");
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
