/*
 * When cast, it removes 99 percent of maximum hp from every unit in the three channels of both
 * sides, so hp 250 loses 247.
 */
using UnityEngine;

public class SkillEventSuperStar : Skill
{
	protected override void OnStartCast()
	{
		for (int i = 0; i < 3; i++)
		{
			VSBattle.chlUnits[0][i].ForEach(delegate(VSUnitAI u)
			{
				u.unit.curHp -= u.unit.hp * 99 / 100;
			});
		}
		for (int j = 0; j < 3; j++)
		{
			VSBattle.chlUnits[1][j].ForEach(delegate(VSUnitAI u)
			{
				u.unit.curHp -= u.unit.hp * 99 / 100;
			});
		}
	}

	protected override void OnNew()
	{
		mode = SkillMode.Passive;
	}
}
