/*
 * Fires one missile from each direct child named SkillPoint when an enemy base, or failing that an
 * enemy turret, is within castDistance. The target found is stored in the shared attack info
 * before casting, so the bullets that OnStartCast creates receive it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillSapper : Skill
{
	private AttackInfo attackInfo;

	private VSUnitAI ai;

	private string flyerTypeName = "Missile";

	private List<Transform> firePoints = new List<Transform>();

	public override void OnUpdate()
	{
		if (ai == null)
		{
			ai = base.unit.GetComponent<VSUnitAI>();
		}
		if (!(ai == null) && GetSkillState() == SkillState.Ready)
		{
			Unit targetLocked = (attackInfo.targetLocked = ai.IsEnemyBaseInRange(castDistance));
			if (targetLocked != null)
			{
				Cast();
			}
			else if ((targetLocked = (attackInfo.targetLocked = ai.IsEnemyTurretInRange(castDistance))) != null)
			{
				Cast();
			}
		}
		// This replaces the base update. Only the state machine is advanced here, after the target
		// check.
		m_States.OnUpdate();
	}

	protected override void OnEndCast()
	{
	}

	protected override void OnStartCast()
	{
		for (int i = 0; i < firePoints.Count; i++)
		{
			BulletManager.CreateBullet(flyerTypeName, firePoints[i].up, firePoints[i].position, base.unit, attackInfo);
		}
	}

	protected override void OnNew()
	{
		attackInfo = SkillAttackInfoLoader.LoadAttackInfo(this);
		flyerTypeName = attr.info.GetStr("bullet", flyerTypeName);
		for (int i = 0; i < base.unit.transform.childCount; i++)
		{
			if (base.unit.transform.GetChild(i).name.StartsWith("SkillPoint"))
			{
				firePoints.Add(base.unit.transform.GetChild(i));
			}
		}
	}

	protected override void OnInit()
	{
		ai = base.unit.GetComponent<VSUnitAI>();
	}
}
