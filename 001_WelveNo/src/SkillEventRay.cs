/*
 * Passive skill that, once cast, takes 60 percent of maximum hp, in integer math, from each unit
 * created afterwards on either side.
 */
using UnityEngine;

public class SkillEventRay : Skill
{
	private void OnUnitCreated(Unit unit, int channel)
	{
		unit.curHp -= unit.hp * 60 / 100;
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
