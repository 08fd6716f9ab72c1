/*
 * Every override here is empty, so the buff has no behavior of its own.
 */
using UnityEngine;

public class BuffStealth : Buff
{
	public BuffStealth()
	{
	}

	public override void OnCalcAttackInfo(AttackInfo orignInfo, AttackInfo buffedInfo)
	{
	}

	public override void OnCancel()
	{
	}

	public override void OnStart()
	{
	}

	public override void OnUpdate()
	{
	}

	public override void OnFire()
	{
	}
}
