/*
 * Casting adds a Thorns buff and hands it this skill. The skill's attack info is a copy of the
 * unit's weapon, set to tracing missiles with a fixed turn rate, speed and range.
 */
using UnityEngine;

public class SkillThorns : Skill
{
	public AttackInfo attackInfo;

	public float radius;

	public string flyerTypeName = string.Empty;

	protected override void OnStartCast()
	{
		BuffThorns buffThorns = Buff.CreateAndAdd<BuffThorns>(base.unit, this, "Thorns");
		if (buffThorns != null)
		{
			buffThorns.skill = this;
		}
	}

	protected override void OnNew()
	{
		flyerTypeName = attr.info.GetStr("bullet", flyerTypeName);
		radius = attr.Get("radius", radius);
		attackInfo = base.unit.GetComponent<Weapon>().attackInfo.Copy();
		attackInfo.missileType = MissileType.Trace;
		attackInfo.bulletRotateSpeed = 270f;
		attackInfo.bulletSpeed = 700f;
		attackInfo.bulletDistance = 1100f;
	}
}
