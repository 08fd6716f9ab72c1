/*
 * Decides what a destroyed unit drops, using static state shared by every dropper in the battle.
 * Each kill adds the unit's strength times ten to a running point total, and when the total passes
 * a randomly drawn threshold, one item is created and a new threshold is drawn. That item is
 * either a queued type set through typeSpecified or a random one. Bosses skip this and scatter
 * money instead, with a chance of an HQ item. Init must run per battle before any Drop.
 */
using UnityEngine;

public class VSItemDropper : MonoBehaviour
{
	public static int valueSpecified = 1;
	static int curDropPoints = 0;
	public static int dropNext;
	public static bool start = true;

	public static VSItemType typeSpecified;

	public static VSItemDropNotify onItemDrop;
	public static VSItemGetNotify onItemGet;
	
	public static void Init()
	{
		curDropPoints = 0;
		
		int pointForDrop = (int)VSBattle.loot.pointForDrop.Get(0, 0);
		dropNext = (int)CibaRandom.GaussianDistribution(pointForDrop, 1f);
	}

	bool BossDrop()
	{
		bool result = VSUtils.IsBoss(GetComponent<Unit>());

		// Integer division by 3 or 4, since the int Random.Range excludes its max.
		int moneyToDrop = VSBattle.loot.bossDropMoneyBase / UnityEngine.Random.Range(3, 5); 
		int itemCount = 1;

		if (result)
		{
			if (VSBattle.statistics.enemy1BossTotalCount <= 3)
			{
				itemCount = UnityEngine.Random.Range(5, 8);
			}
			else
			{
				itemCount = UnityEngine.Random.Range(3, 5);
			}

			for (int i = 0; i < itemCount; ++i)
			{
				VSItemType itemDropType = VSItemType.Money;

				float multiplier;

				multiplier = UnityEngine.Random.Range(0.9f, 1.2f);
				
				// Each of the n coins gets its own angular sector, narrowed to leave gaps: with n
				// = 4 and i = 1 the angle lies between 99 and 162 degrees, at a distance of 100 to
				// 199.
				VSBattle.CreateItemDrop(transform.position + VSUtils.AngleToDir(UnityEngine.Random.Range(360 / itemCount * i * 1.1f, 360 / itemCount * (i + 1) * 0.9f)) * 
					UnityEngine.Random.Range(100, 200), itemDropType, (int)(multiplier * moneyToDrop));
			}

			if (VSBattle.loot.bossDropLootRandom != null)
			{
				float bossDropChance = 100f;

				// The chance is 100 before any boss count, 101 at one, then 120 divided by the
				// count in integers, so 40 at three.
				if (VSBattle.statistics.enemy1BossTotalCount > 0)
				{
					if (VSBattle.statistics.enemy1BossTotalCount == 1)
						bossDropChance = 101f;
					else
						bossDropChance = 120 / VSBattle.statistics.enemy1BossTotalCount;
				}

				if (CibaProbabilityFloat.FastNewAndTest(bossDropChance))
				{
					string itemType = VSBattle.loot.bossDropLootRandom.GetCatagory(VSBattle.loot.MFLevel, VSBattle.loot.CLevel);
				
					if (itemType == "Part")
					{
						VSBattle.CreateItemDrop(transform.position, VSItemType.HQPart, 0);
					}
					else if (itemType == "Blueprint")
					{
						VSBattle.CreateItemDrop(transform.position, VSItemType.HQBlueprint, 0);
					}
				}
			}
		}

		return result;
	}
	
	public void Drop()
	{
		if (VSBattle.isGameStop) return;
		if (!start) return;

		if (BossDrop()) return;
		
		int powerUnit = Mathf.RoundToInt(VSUnitConfigDefine.Get(this.name).strength * 10f);

		curDropPoints += powerUnit;
		
		if (curDropPoints > dropNext)
		{
			if (typeSpecified != VSItemType.None)
			{
				VSBattle.CreateItemDrop(transform.position, typeSpecified, valueSpecified);
				// A specified type is used for one drop only.
				typeSpecified = VSItemType.None;
			}
			else
			{
				VSBattle.CreateItemDrop(transform.position, VSItemType.None, 0);
			}
			
			// The next threshold comes from the table at the current whole game second.
			int pointForDrop = (int)VSBattle.loot.pointForDrop.Get(Mathf.FloorToInt(VSBattle.gameTimer), 0);
			dropNext = (int)CibaRandom.GaussianDistribution(pointForDrop, 1f);
			curDropPoints = 0;
		}
	}
}
