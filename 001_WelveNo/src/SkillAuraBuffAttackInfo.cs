/*
 * Aura skill that, after the base aura settings, also loads an attack info and a bullet name from
 * config.
 */
using UnityEngine;

public class SkillAuraBuffAttackInfo : SkillAuraBuff
{
	public AttackInfo attackInfo = new AttackInfo();

	public string bulletName = string.Empty;

	public SkillAuraBuffAttackInfo()
	{
	}

	protected override void OnNew()
	{
		base.OnNew();
		this.attackInfo = SkillAttackInfoLoader.LoadAttackInfo(this);
		this.bulletName = this.attr.info.GetStr("bullet", this.bulletName);
	}
}
