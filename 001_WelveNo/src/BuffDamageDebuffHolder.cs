/*
 * Passive holder buff that watches its unit's hits. When a hit from the skill's own weapon part
 * deals damage, it adds the skill's configured debuff to the unit that was hit.
 */
using UnityEngine;

public class BuffDamageDebuffHolder : Buff
{
	private SkillAttackPassiveDebuff skill;

	public BuffDamageDebuffHolder()
	{
	}

	public override void OnInit()
	{
		this.attackOnEffect = true;
	}

	public override void OnStart()
	{
		this.skill = (this.srcSkill as SkillAttackPassiveDebuff);
		base.OnStart();
	}

	public override void OnDamageOn(TargetPick target, Vector3 attackFromPos, AttackInfo info, bool isCrit, int realDamage, ref int realDamageModify, IDamageSource damageSource)
	{
		// Hits with no source weapon, or from any other part, add nothing.
		if (info.srcWeapon == null || info.srcWeapon.part != this.skill.part)
		{
			return;
		}
		Buff.CreateAndAdd(target.ownUnit, this.skill, this.skill.debuffName);
	}
}
