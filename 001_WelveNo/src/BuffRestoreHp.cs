/*
 * Heals the unit every 0.1 seconds by a fixed amount worked out on start, capping current HP at
 * max HP.
 */
using UnityEngine;

public class BuffRestoreHp : Buff
{
	private int hpRecoverPercent;

	private float _hpRC;

	private float _timer = 0.1f;

	public BuffRestoreHp()
	{
	}

	public override void OnCancel()
	{
	}

	public override void OnStart()
	{
		this.hpRecoverPercent = (int)this.srcSkill.attr.Get("hpRecoverPercent", 0f);
		// The percent is per mille of max HP per tick: 1000 HP at 5 gives 5 per tick, 50 per
		// second. Fractions are dropped each tick.
		this._hpRC = (this.unitOn.hp * this.hpRecoverPercent) / 1000f;
		this._timer = 0f;
	}

	public override void OnUpdate()
	{
		this._timer -= Time.deltaTime;
		if (this._timer <= 0f)
		{
			this._timer = 0.1f;
			this.unitOn.curHp += (int)this._hpRC;
			if (this.unitOn.curHp > this.unitOn.hp)
			{
				this.unitOn.curHp = this.unitOn.hp;
			}
		}
	}
}
