/*
 * Once cast, it changes the speed of new units by side and channel. Player 0 units spawned on
 * channel 0 speed up and those on channel 2 slow down. Enemy units get the reverse, and other
 * channels get no buff.
 */
using UnityEngine;

public class SkillEventStar : Skill
{
	private void OnUnitCreated(Unit unit, int channel)
	{
		if (channel == 2)
		{
			Buff.CreateAndAdd<BuffEventSpeedDown>(unit, this, "EventStar");
		}
		if (channel == 0)
		{
			Buff.CreateAndAdd<BuffEventSpeedUp>(unit, this, "EventStar");
		}
	}

	private void OnEnemyCreated(Unit unit, int channel)
	{
		if (channel == 2)
		{
			Buff.CreateAndAdd<BuffEventSpeedUp>(unit, this, "EventStar");
		}
		if (channel == 0)
		{
			Buff.CreateAndAdd<BuffEventSpeedDown>(unit, this, "EventStar");
		}
	}

	protected override void OnStartCast()
	{
		VSBattle.onUnitCreatedPlayer0 += new VSUnitCreatedDelegate(OnUnitCreated);
		VSBattle.onUnitCreatedEnemy1 += new VSUnitCreatedDelegate(OnEnemyCreated);
	}

	protected override void OnNew()
	{
	}
}
