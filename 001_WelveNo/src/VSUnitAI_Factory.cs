/*
 * Advances a summoner unit and makes it summon while anything is in reach: first a detected enemy
 * unit, then the enemy base, then an enemy turret. Each of those stops the unit and holds fire,
 * but only a detected unit is also aimed at. With nothing in reach it releases fire, clears its
 * aim and heads toward moveEndPosY.
 */
using UnityEngine;
public class VSUnitAI_Factory: VSUnitAI_Summoner
{
	protected override bool CmdUpdate_VSMove(VSUnitAI.Cmd cmd, bool firstIn)
	{
		this.m_AttackTargetUnit = this._DetectTarget(this.m_AttackTargetUnit, this.attackDistance);
		bool result;
		if (this.m_AttackTargetUnit != null)
		{
			this._Summon();
			this.unit.AimTarget(this.m_AttackTargetUnit);
			this.unit.MoveTo(Vector3.zero);
			this.unit.Fire(FireControl.Hold);
			result = true;
		}
		else
		{
			if ((this.m_AttackTargetUnit = this._CanAttckEnemyBase()) != null)
			{
				this._Summon();
				this.unit.MoveTo(Vector3.zero);
				this.unit.Fire(FireControl.Hold);
				result = true;
			}
			else
			{
				if ((this.m_AttackTargetUnit = this._CanAttckEnemyTurret()) != null)
				{
					this._Summon();
					this.unit.MoveTo(Vector3.zero);
					this.unit.Fire(FireControl.Hold);
					result = true;
				}
				else
				{
					this.unit.Fire(FireControl.Release);
					this.unit.MoveTo(new Vector3(this.unit.transform.position.x, this.moveEndPosY, 1f));
					this.unit.AimTarget(null);
					result = true;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// _Summon is called on every frame that any target exists.
	/// </summary>
	protected override void _Summon()
	{
		this.skill.Summon();
	}
}
