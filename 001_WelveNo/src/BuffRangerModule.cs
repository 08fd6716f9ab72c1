/*
 * Sprint buff from SkillPartRangerModule. Start adds its speed bonus and each update keeps sprint
 * flames on. Firing cancels the buff, and cancel removes speed and flames.
 */
using UnityEngine;

public class BuffRangerModule : Buff
{
	/// <summary>
	/// Cleared on cancel so updates stop restarting the flames.
	/// </summary>
	private bool _inCast;

	public BuffRangerModule()
	{
	}

	public override void OnCancel()
	{
		this.unitOn.engine.moveSpeedBuffAdd -= ((SkillPartRangerModule)this.srcSkill).speedAdd;
		this.unitOn.mainFrame.flameCtrl.StopSprint(0);
		this._inCast = false;
	}

	public override void OnStart()
	{
		this.unitOn.engine.moveSpeedBuffAdd += ((SkillPartRangerModule)this.srcSkill).speedAdd;
		this._inCast = true;
	}

	public override void OnUpdate()
	{
		if (this._inCast)
		{
			this.unitOn.mainFrame.flameCtrl.StartSprint(0, 0f);
		}
	}

	public override void OnFire()
	{
		this.unitOn.buffList.CancelBuff(this, false);
	}
}
