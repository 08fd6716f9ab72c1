using UnityEngine;
public class VSUnitAI_Factory: VSUnitAI_Summoner
{
	protected override bool CmdUpdate_VSMove(VSUnitAI.Cmd cmd, bool firstIn)
	{
		this.m_AttackTargetUnit = this._DetectTarget(this.m_AttackTargetUnit, (float)this.attackDistance);
		bool flag = this.m_AttackTargetUnit != null;
		bool result;
		if (flag)
		{
			this._Summon();
			this.unit.AimTarget(this.m_AttackTargetUnit);
			this.unit.MoveTo(Vector3.zero);
			this.unit.Fire(FireControl.Hold);
			result = true;
		}
		else
		{
			bool flag2 = (this.m_AttackTargetUnit = this._CanAttckEnemyBase()) != null;
			if (flag2)
			{
				this._Summon();
				this.unit.MoveTo(Vector3.zero);
				this.unit.Fire(FireControl.Hold);
				result = true;
			}
			else
			{
				bool flag3 = (this.m_AttackTargetUnit = this._CanAttckEnemyTurret()) != null;
				if (flag3)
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

	protected override void _Summon()
	{
		this.skill.Summon();
	}
}
