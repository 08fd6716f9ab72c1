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
			Vector3 vector = unit.position - other.position;
			vector.z = 0f;
			if (!(other.shield == null) && other.shield.hp > 0 && other.shield.curHp < other.shield.hp && vector.sqrMagnitude < radius * radius)
			{
				int num = (int)recover;
				other.shield.curHp += num;
				other.shield.Renew();
				if (other.shield.curHp > other.shield.hp)
				{
					num -= other.shield.curHp - other.shield.hp;
					other.shield.curHp = other.shield.hp;
				}
				if (num > 0)
				{
					BattleTextPopManager.DrawAddShield(num, other.faction, other.transform.position + new Vector3(0f, other.boundRadius, 0f), false, other.boundRadius);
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
