/*
 * Self-destructing area attack. While ready, it casts when an enemy base, then a turret, then any
 * non-building target is within castDistance. It spawns the loaded AOE at its own position and
 * sets its own hp to 0.
 */
using UnityEngine;

public class SkillMakeAOE : Skill
{
	private AttackInfo m_Info;

	private VSUnitAI ai;

	public override void OnUpdate()
	{
		if (ai == null)
		{
			ai = unit.GetComponent<VSUnitAI>();
		}
		if (ai != null && GetSkillState() == SkillState.Ready)
		{
			// A found base or turret is stored as targetLocked in the attack info.
			if ((m_Info.targetLocked = ai.IsEnemyBaseInRange(castDistance)) != null)
			{
				Cast();
			}
			else if ((m_Info.targetLocked = ai.IsEnemyTurretInRange(castDistance)) != null)
			{
				Cast();
			}
			else if (ai.FindTargetUnit(castDistance) != null && ai.FindTargetUnit(castDistance).defenceType != DefenceType.Building)
			{
				Cast();
			}
		}
		m_States.OnUpdate();
	}

	protected override void OnStartCast()
	{
		if (!(unit == null) && unit.isValid)
		{
			BulletManager.CreateAOE(m_Info.aoeEffect, unit.transform.position, m_Info, unit, unit.faction, unit.playerId);
			unit.curHp = 0;
		}
	}

	protected override void OnEndCast()
	{
	}

	protected override void OnNew()
	{
		m_Info = SkillAttackInfoLoader.LoadAttackInfo(this);
	}

	protected override void OnInit()
	{
		ai = unit.GetComponent<VSUnitAI>();
	}
}
