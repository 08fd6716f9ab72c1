/*
 * Passive skill that, when cast during battle, cuts every unit in the three channels of both sides
 * by a quarter of max hp in integer math (hp 150 loses 37).
 */
using UnityEngine;

public class SkillEventPulse : Skill
{
	public int percent;

	protected override void OnStartCast()
	{
		if (Common.isInBattle)
		{
			for (int i = 0; i < 3; i++)
			{
				VSBattle.chlUnits[0][i].ForEach(delegate(VSUnitAI u)
				{
					u.unit.curHp -= u.unit.hp * 25 / 100;
				});
			}
			for (int j = 0; j < 3; j++)
			{
				VSBattle.chlUnits[1][j].ForEach(delegate(VSUnitAI u)
				{
					u.unit.curHp -= u.unit.hp / 4;
				});
			}
		}
	}

	protected override void OnNew()
	{
		mode = SkillMode.Passive;
	}
}
