using UnityEngine;

public class VSUnitAI_Light : VSUnitAI
{
	/// <summary>
	/// Light unit that picks a target from its own detector, then the enemy base, then an enemy
	/// turret. A target more than 1000 units away draws it along its own x toward the target's y;
	/// closer, it stops, aims and holds fire. With no target it gives no move order at all.
	/// </summary>
	protected override bool CmdUpdate_VSMove(VSUnitAI.Cmd cmd, bool firstIn)
    {
		this.m_AttackTargetUnit = this._DetectTargetLight(this.m_AttackTargetUnit);
		bool hasTarget = this.m_AttackTargetUnit != null;
		if (!hasTarget)
		{
			bool hasBaseTarget = (this.m_AttackTargetUnit = this._CanAttckEnemyBase()) != null;
			if (!hasBaseTarget)
			{
				this.m_AttackTargetUnit = this._CanAttckEnemyTurret();
			}
		}
		if (this.m_AttackTargetUnit != null)
		{
			float sqrMagnitude = (this.m_AttackTargetUnit.position - this.unit.position).sqrMagnitude;
			// 1000000 is 1000 squared.
			if (sqrMagnitude > 1000000f)
			{
				this.unit.MoveTo(new Vector3(this.unit.position.x, this.m_AttackTargetUnit.position.y, 0.5f));
			}
			else
			{
				this.unit.MoveTo(Vector3.zero);
				this.unit.AimTarget(this.m_AttackTargetUnit);
				this.unit.Fire(FireControl.Hold);
			}
		}
		return true;
    }

	/// <summary>
	/// Keeps the current target while it stays valid. Otherwise it returns the first valid,
	/// not-far-away enemy in the opposing channel that is no more than 300 units behind, relative
	/// to the direction of travel. Example: moving up at y 0, an enemy at -250 is accepted and one
	/// at -350 is skipped. There is no forward distance limit.
	/// </summary>
	protected Unit _DetectTargetLight(Unit curTarget)
	{
		Unit result;
		if (curTarget != null && curTarget.isValid)
		{
			result = curTarget;
		}
		else
		{
			CibaLinkedList<VSUnitAI> chanUnits = VSBattle.chlUnits[1 - this.player][this.channel];
			foreach (var enemyAI in chanUnits)
			{
                if (!enemyAI.unit.isValid)
                {
                    continue;
                }
                if (Mathf.Abs(enemyAI.unit.position.y) > VSConst.battleFaraway)
                {
                    continue;
                }
				if(this.moveEndPosY > 0f)
				{
                    if(enemyAI.unit.position.y < unit.position.y - 300)
					{
                        continue;
					}
				}
				else
				{
                    if (enemyAI.unit.position.y > unit.position.y + 300)
                    {
                        continue;
                    }
                }
				return enemyAI.unit;
			}
			result = null;
		}
		return result;
	}
}
