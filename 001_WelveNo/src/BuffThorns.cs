/*
 * Whenever the unit is damaged by a valid attacker within the skill's radius on the y axis, fires
 * one of the skill's bullets in a random direction from the skill's unit.
 */
using System;
using UnityEngine;

public class BuffThorns : Buff
{
	public SkillThorns skill;

	public BuffThorns()
	{
	}

	public override void OnInit()
	{
		this.damageByEffect = true;
	}

	public override void OnDamageBy(Unit attacker, TargetPick target, Vector3 attackFromPos, AttackInfo info, bool isCrit, int realDamage, ref int realDamageModify, IDamageSource damageSource)
	{
		if (this.skill != null && attacker != null && attacker.isValid && Mathf.Abs(attacker.position.y - this.skill.unit.position.y) < this.skill.radius)
		{
			AttackInfo attackInfo = this.skill.attackInfo.Copy();
			// Twelve directions 30 degrees apart, from 0 to 330.
			int angle = UnityEngine.Random.Range(0, 12) * 30;
			Vector3 dir = VSUtils.AngleToDir(angle);
			Vector3 position = this.skill.unit.position + dir * 50f;
			BulletManager.CreateBullet(this.skill.flyerTypeName, dir, position, this.skill.unit, attackInfo);
		}
	}
}
