/*
 * Heals the unit in 0.25 s ticks while casting. It casts itself once it is ready and current HP
 * falls below restorePercent of max. The total heal, hpRecoverPercent of max HP, is split evenly
 * across the cast duration.
 */
using UnityEngine;

public class SkillPartRestoreHpModule : Skill
{
	public float hpRecoverPercent;

	public float restorePercent;

	public int restoreHp;

	public int recoverOneCircle;

	private const float RECOVER_CIRCLE = 0.25f;

	public float timer;

	protected override void OnEndCast()
	{
	}

	protected override void OnStartCast()
	{
		timer = 0.125f;
	}

	protected override bool OnCasting()
	{
		timer -= Time.deltaTime;
		if (timer < 0f)
		{
			timer += RECOVER_CIRCLE;
			base.unit.curHp += recoverOneCircle;
			if (base.unit.curHp > base.unit.hp)
			{
				base.unit.curHp = base.unit.hp;
			}
		}
		return true;
	}

	public override void OnUpdate()
	{
		base.OnUpdate();
		if (GetSkillState() == SkillState.Ready && base.unit.curHp < restoreHp)
		{
			Cast();
		}
	}

	protected override void OnNew()
	{
		hpRecoverPercent = attr.Get("hpRecoverPercent");
		restorePercent = attr.Get("restorePercent");
	}

	protected override void OnInit()
	{
		restoreHp = (int)(base.unit.hp * restorePercent * 0.01f);
		// With hp 1000, hpRecoverPercent 20 and duration 5, each tick heals 200 / 5 * 0.25 = 10,
		// about 200 in total.
		recoverOneCircle = (int)(base.unit.hp * hpRecoverPercent * 0.01f / duration * RECOVER_CIRCLE);
	}
}
