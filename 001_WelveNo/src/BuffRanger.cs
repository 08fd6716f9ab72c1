/*
 * Sprint buff from SkillRanger. Start adds the skill's speed bonus and dodge, and each update
 * shows sprint flames. Firing cancels the buff, and cancel undoes speed, dodge and flames.
 */
using UnityEngine;

public class BuffRanger : Buff
{
	/// <summary>
	/// Cleared on cancel so OnUpdate stops restarting the sprint flames.
	/// </summary>
	private bool _inCast;

	public BuffRanger()
	{
	}

	public override void OnCancel()
	{
		this.unitOn.engine.moveSpeedBuffAdd -= ((SkillRanger)this.srcSkill).speedAdd;
		this.unitOn.dodge -= this.srcSkill.attr.Get("dodge", 0f);
		this.unitOn.mainFrame.flameCtrl.StopSprint(0);
		this._inCast = false;
	}

	public override void OnStart()
	{
		this.unitOn.engine.moveSpeedBuffAdd += ((SkillRanger)this.srcSkill).speedAdd;
		this.unitOn.dodge += this.srcSkill.attr.Get("dodge", 0f);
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
