/*
 * While active, doubles bullet range, sets crit chance to 100 and adds 100 to crit damage percent;
 * firing cancels it.
 */
using UnityEngine;

public class BuffRogue : Buff
{
	public BuffRogue()
	{
	}

	public override void OnCalcAttackInfo(AttackInfo orignInfo, AttackInfo buffedInfo)
	{
		buffedInfo.bulletDistance *= 2f;
		buffedInfo.critProb = 100f;
		buffedInfo.critAttackAddPercent += 100f;
	}

	public override void OnCancel()
	{
	}

	public override void OnStart()
	{
	}

	public override void OnInit()
	{
	}

	public override void OnUpdate()
	{
	}

	public override void OnFire()
	{
		this.unitOn.buffList.CancelBuff(this, false);
	}
}
