/*
 * Guard unit that halts when an enemy is in reach in front of it, or when the enemy base or a
 * turret can be attacked. Otherwise it advances unless iAmFirst reports that it should hold.
 * iAmFirst is cached and refreshed on a timer: first after 3 seconds, then every 0.75 seconds.
 * OnAttack clears the locked target and halts the unit.
 */
using System;
using UnityEngine;

public class VSUnitAI_Guard : VSUnitAI
{
	bool _isFirst;
	float _timer = 3f;
	public override void Init(Unit enemyBase, int player, int chl, Unit summoner)
	{
		base.Init(enemyBase, player, chl, summoner);
		this._timer = 3f;
		this._isFirst = false;
	}

	protected override void OnAttack(Unit target)
	{
        unit.targetLocked = null;
		unit.MoveTo(Vector3.zero);
	}

	/// <summary>
	/// Cruise-mode free attack starts only when the command on top of the stack has id 0.
	/// </summary>
	public override bool IsStartCruiseModeFreeAttack()
	{
		if(base.PeekCmd() == 0)
		{
			return true;
		}
		return false;
	}

	protected override bool CmdUpdate_FreeAttack(VSUnitAI.Cmd cmd, bool firstIn)
	{
		this.m_AttackTargetUnit = this._DetectTarget_Guard(this.m_AttackTargetUnit, this.attackDistance);
		if (this.m_AttackTargetUnit != null)
		{
			this.unit.MoveTo(Vector3.zero);
		}
		else
		{
			this.unit.MoveTo(new Vector3(this.unit.transform.position.x, this.moveEndPosY, 1f));
		}
        return true;
    }

    /// <summary>
    /// Returns the first valid, not-far-away enemy in the opposing channel that passes IsFrontOf.
    /// The range is widened by both bound radii, so attackDistance 500 with radii 40 and 30 gives
    /// 570.
    /// </summary>
    protected Unit _DetectTarget_Guard(Unit curTarget, float searchRange)
    {
        CibaLinkedList<VSUnitAI> chanUnits = VSBattle.chlUnits[1 - this.player][this.channel];
        foreach (var enemyAI in chanUnits)
        {
            if(!enemyAI.unit.isValid)
			{
                continue;
			}
			if (Mathf.Abs(enemyAI.unit.position.y) > VSConst.battleFaraway)
			{
				continue;
			}
			float range = searchRange + enemyAI.unit.boundRadius + base.unit.boundRadius;
            if (IsFrontOf(enemyAI.unit.position.y, -range))
            {
                return enemyAI.unit;
            }
        }
        return null;
    }


	protected override bool CmdUpdate_VSMove(VSUnitAI.Cmd cmd, bool firstIn)
	{
		this._timer -= Time.deltaTime;
		this.iAmFirst();
		this.m_AttackTargetUnit = this._DetectTarget_Guard(this.m_AttackTargetUnit, this.attackDistance);
		if (this.m_AttackTargetUnit != null)
		{
			this.unit.MoveTo(Vector3.zero);
			return true;
		}
		if ((this.m_AttackTargetUnit = this._CanAttckEnemyBase()) != null)
		{
			this.unit.MoveTo(Vector3.zero);
			return true;
		}
		if ((this.m_AttackTargetUnit = this._CanAttckEnemyTurret()) != null)
		{
			this.unit.MoveTo(Vector3.zero);
			return true;
		}
		if (this._isFirst)
		{
			this.unit.MoveTo(Vector3.zero);
			return true;
		}
		if (this.moveEndPosY > 0f)
		{
			this.unit.MoveTo(new Vector3(this.unit.transform.position.x, this.moveEndPosY, 1f));
		}
		else
		{
			this.unit.MoveTo(new Vector3(this.unit.transform.position.x, this.moveEndPosY, 1f));
		}
		return true;
	}

	/// <summary>
	/// Walks the allied channel in list order, skipping guards and shoot guards but noting when it
	/// passes itself. The first other ally decides the result: not first if it comes before self in
	/// the list or is within 300 units in y, first otherwise. With no such ally, the guard is
	/// first.
	/// </summary>
	protected bool iAmFirst()
	{
		if (this._timer > 0f)
		{
			return this._isFirst;
		}
		// Between refreshes the cached _isFirst is returned, so a change takes up to 0.75 seconds
		// to show.
		this._timer = 0.75f;
		bool selfSeen = false;
		CibaLinkedList<VSUnitAI> chanUnits = VSBattle.chlUnits[this.player][this.channel];
		foreach (var allyAI in chanUnits)
		{
			if(allyAI == null || allyAI.unit == null || !allyAI.unit.isValid)
			{
				continue;
			}
			if(Mathf.Abs(allyAI.unit.position.y) > VSConst.battleFaraway)
			{
				continue;
			}
			if (allyAI != this && !allyAI.unit.unitName.EndsWith("_Guard") && !allyAI.unit.unitName.EndsWith("_ShootGuard"))
			{
				if (!selfSeen)
				{
					this._isFirst = false;
					return false;
				}
				if (Mathf.Abs(unit.position.y - allyAI.unit.position.y) < 300)
				{
					this._isFirst = false;
					return false;
				}
				this._isFirst = true;
				return true;
			}
			else
			{
				if (allyAI == this)
				{
					selfSeen = true;
				}
			}
		}
		this._isFirst = true;
		return true;
	}
}
