/*
 * Slows the unit by speedDownPercent of its base move speed for effectTime seconds. On start it
 * shows a localized slow label above the unit, and cancel gives the speed back.
 */
using UnityEngine;

public class BuffSpeedDown : Buff
{
	public int speedDown;

	public BuffSpeedDown()
	{
	}

	public override void OnInit()
	{
		float speedDownPercent = this.srcSkill.attr.Get("speedDownPercent", 0f);
		this.duration = this.srcSkill.attr.Get("effectTime", 0f);
		// For example, speed 300 at 25 percent gives 75.
		this.speedDown = (int)(this.unitOn.engine.moveSpeed * speedDownPercent / 100f);
	}

	public override void OnCancel()
	{
		this.unitOn.engine.moveSpeedBuffAdd += this.speedDown;
	}

	public override void OnStart()
	{
		this.unitOn.engine.moveSpeedBuffAdd -= this.speedDown;
		BattleTextPopManager.DrawBadState(CibaLocalization.GetScene("SpeedDown"), this.unitOn.faction, this.unitOn.transform.position + new Vector3(0f, this.unitOn.boundRadius * 2f, 0f), true, this.unitOn.boundRadius);
	}
}
