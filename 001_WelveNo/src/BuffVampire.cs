/*
 * Heals the unit by a percentage of the damage dealt by hits from the skill's weapon part, never
 * above max HP, and pops up the amount actually healed.
 */
using UnityEngine;

public class BuffVampire : Buff
{
	private float hpVampirePercent;

	public BuffVampire()
	{
	}

	public override void OnInit()
	{
		this.hpVampirePercent = this.srcSkill.attr.Get("hpVampirePercent", 0f);
		this.attackOnEffect = true;
	}

	public override void OnDamageOn(TargetPick target, Vector3 attackFromPos, AttackInfo info, bool isCrit, int realDamage, ref int realDamageModify, IDamageSource damageSource)
	{
		if (info.srcWeapon == null || info.srcWeapon.part != this.srcSkill.part)
		{
			return;
		}
		// Rounded up: 15 percent of 33 damage is 4.95, which heals 5.
		int healHp = Mathf.CeilToInt(this.hpVampirePercent * 0.01f * realDamage);
		if (this.unitOn != null && this.unitOn.isValid && this.unitOn.curHp < this.unitOn.hp)
		{
			this.unitOn.curHp += healHp;
			if (this.unitOn.curHp > this.unitOn.hp)
			{
				// The pop-up shows only the HP actually gained: at 95 of 100 HP, a heal of 8 shows
				// 5.
				healHp -= this.unitOn.curHp - this.unitOn.hp;
				this.unitOn.curHp = this.unitOn.hp;
			}
			if (healHp > 0)
			{
				BattleTextPopManager.DrawAddHp(healHp, this.unitOn.faction, this.unitOn.transform.position, false, this.unitOn.boundRadius);
			}
		}
	}
}
