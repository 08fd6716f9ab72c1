/*
 * Passive skill that, once cast, gives the EventDamageDPC buff to each newly created
 * Middle-defence unit on either side.
 */
using UnityEngine;

public class SkillEventX : Skill
{
	private void OnUnitCreated(Unit unit, int channel)
	{
		if (unit.defenceType == DefenceType.Middle)
		{
			Buff.CreateAndAdd<BuffEventDamageDPC>(unit, this, "EventX");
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
