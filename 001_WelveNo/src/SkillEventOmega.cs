/*
 * Passive skill that, once cast, gives the EventDamageDPC buff to every unit created afterwards on
 * either side.
 */
using UnityEngine;

public class SkillEventOmega : Skill
{
	private void OnUnitCreated(Unit unit, int channel)
	{
		Buff.CreateAndAdd<BuffEventDamageDPC>(unit, this, "EventOmega");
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
