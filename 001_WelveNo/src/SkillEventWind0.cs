/*
 * Passive skill that, once cast, takes 60 percent of maximum hp, truncated to an int, from each
 * newly created Light-defence unit on either side.
 */
using UnityEngine;

public class SkillEventWind0 : Skill
{
	private void OnUnitCreated(Unit unit, int channel)
	{
		if (unit.defenceType == DefenceType.Light)
		{
			unit.curHp -= (int)(unit.hp * 0.01f * 60f);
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
