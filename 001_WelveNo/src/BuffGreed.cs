/*
 * On each attack that lands, a unit of the main player has a percent chance to add a fixed money
 * amount to the battle loot and show it as floating text at the hit point.
 */
using System;
using UnityEngine;

public class BuffGreed : Buff
{
	private int money;

	private float prob;

	public BuffGreed()
	{
	}

	public override void OnInit()
	{
		this.attackOnEffect = true;
		this.money = (int)this.srcSkill.attr.Get("money", 0f);
		this.prob = this.srcSkill.attr.Get("prob", 0f);
	}

	public override void OnAttackOn(TargetPick pick, Vector3 attackFromPos, AttackInfo orignInfo, AttackInfo aeInfo, IDamageSource damageSource)
	{
		// prob is a percentage: with prob 25, a roll below 25 out of 0 to 100 pays out about one
		// hit in four.
		if (this.unitOn != null && this.unitOn.isValid && this.unitOn.playerId == Const.PLAYERID_MAIN_PLAYER && UnityEngine.Random.Range(0f, 100f) < this.prob)
		{
			VSBattle.loot.moneyBattleGet += this.money;
			string text = CibaLocalization.FormatScene("ItemMoney", new object[]
			{
				this.money
			});
			BattleTextPopManager.Draw(text, Color.white, pick.point, true, pick.ownUnit.boundRadius);
		}
	}
}
