/*
 * Casting adds a Rogue buff to the unit. Setup reads no attributes.
 */
using UnityEngine;

public class SkillRogue : Skill
{
	public float speedAdd;

	private BuffRogue buff;

	protected override void OnStartCast()
	{
		Buff.CreateAndAdd<BuffRogue>(base.unit, this, "Rogue");
	}

	protected override void OnNew()
	{
	}
}
