/*
 * On start, a unit slower than its linked medic gets a bonus that lifts its buffed move speed to
 * the medic's; cancel removes that same bonus.
 */
using UnityEngine;

public class BuffMedicLink : Buff
{
	public Unit medicUnit;

	private int speedAdd;

	public BuffMedicLink()
	{
	}

	public override void OnCancel()
	{
		this.unitOn.engine.moveSpeedBuffAdd -= this.speedAdd;
	}

	public override void OnStart()
	{
		if (this.unitOn.engine.moveSpeedBuffed < this.medicUnit.engine.moveSpeedBuffed)
		{
			// For example, unit 80 and medic 120 give speedAdd 40.
			this.speedAdd = this.medicUnit.engine.moveSpeedBuffed - this.unitOn.engine.moveSpeedBuffed;
			this.unitOn.engine.moveSpeedBuffAdd += this.speedAdd;
		}
		else
		{
			this.speedAdd = 0;
		}
	}

	public override void OnUpdate()
	{
	}

	public override void OnFire()
	{
	}
}
