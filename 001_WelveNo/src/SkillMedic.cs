/*
 * TriggerCast heal. On cast, every other unit of the same player within radius, measured in x and
 * y only, shows a Medic effect and regains hpRecoverPercent of its maximum hp, capped at the
 * maximum; 15 percent of 200 hp restores 30.
 */
using UnityEngine;

public class SkillMedic : Skill
{
	public float hpRecoverPercent;

	public float radius;

	protected override void OnEndCast()
	{
	}

	protected override void OnStartCast()
	{
		foreach (Unit other in UnitManager.GetUnits(unit.playerId))
		{
			Vector3 offset = unit.transform.position - other.transform.position;
			offset.z = 0f;
			if (!(other == unit) && offset.sqrMagnitude < radius * radius)
			{
				EffectManager.CreateEffect("Medic", string.Empty, Color.white, other.style, other.transform.position, null);
				other.curHp += (int)(other.hp * (hpRecoverPercent / 100f));
				if (other.curHp > other.hp)
				{
					other.curHp = other.hp;
				}
			}
		}
	}

	protected override void OnNew()
	{
		mode = SkillMode.TriggerCast;
		hpRecoverPercent = attr.Get("hpRecoverPercent", 0f);
		radius = attr.Get("radius", 0f);
	}
}
