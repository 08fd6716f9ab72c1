/*
 * On cast, plays a MedicShield effect on the caster and adds recover points to each valid
 * same-player unit within radius. A unit qualifies when its shield exists, has positive capacity
 * and is not full; the caster is not excluded.
 */
using UnityEngine;

public class SkillMedicShield : Skill
{
	public float recover;

	public float radius;

	protected override void OnEndCast()
	{
	}

	protected override void OnStartCast()
	{
		EffectManager.CreateEffect("MedicShield", string.Empty, Color.white, unit.style, unit.transform.position, null);
		foreach (Unit other in UnitManager.GetUnits(unit.playerId))
		{
			if (other == null || !other.isValid)
			{
				continue;
			}
			Vector3 offset = unit.position - other.position;
			offset.z = 0f;
			if (!(other.shield == null) && other.shield.hp > 0 && other.shield.curHp < other.shield.hp && offset.sqrMagnitude < radius * radius)
			{
				int shieldAdded = (int)recover;
				other.shield.curHp += shieldAdded;
				other.shield.Renew();
				if (other.shield.curHp > other.shield.hp)
				{
					// Only the amount actually absorbed is reported: a 90/100 shield given recover
					// 25 ends at 100 and shows 10.
					shieldAdded -= other.shield.curHp - other.shield.hp;
					other.shield.curHp = other.shield.hp;
				}
				if (shieldAdded > 0)
				{
					BattleTextPopManager.DrawAddShield(shieldAdded, other.faction, other.transform.position + new Vector3(0f, other.boundRadius, 0f), false, other.boundRadius);
				}
			}
		}
	}

	protected override void OnNew()
	{
		recover = (int)attr.Get("recover", 0f);
		radius = attr.Get("radius", 0f);
	}
}
