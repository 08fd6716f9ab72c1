/*
 * Moves a defence-field unit forward until an enemy base or turret is in reach, then parks it and
 * destroys it after the lifetime passed to InitDefenceField. It also dies at once, hiding its
 * sprite, when its shield stops working.
 */
using UnityEngine;

[RequireComponent(typeof(Unit))]
public class VSUnitAI_DefenceField : VSUnitAI
{
	private bool arrive;
	private float timer = 3f;

	private GameObject defenceFieldSprite;
	private void Awake()
	{
		defenceFieldSprite = transform.Find("DefenceFieldSprite").gameObject;
		base.Awake();
	}

	public void InitDefenceField(float lifeTimeAfterArrive)
	{
		arrive = false;
		timer = lifeTimeAfterArrive;

		defenceFieldSprite.SetActive(true);
	}

	protected override bool CmdUpdate_VSMove(VSUnitAI.Cmd cmd, bool firstIn)
	{
		if (isOtherUnit)
			return true;

		if (unit.shield != null && !unit.shield.IsWork()) // 处理盾被摧毁的情况
		{
			unit.curHp = 0;
			defenceFieldSprite.SetActive(false);
            return true;
		}

		// Once arrived it stays still and counts down; at expiry its hp is set to 0.
		if (arrive){
			unit.MoveTo(Vector3.zero);
			timer -= Time.deltaTime;
			if (timer < 0f){
				unit.curHp = 0;
			}
			return false;
        }
		
		// A detected enemy unit only pauses the advance; only a reachable base or turret sets
		// arrive and starts the countdown.
		m_AttackTargetUnit = _DetectTarget(m_AttackTargetUnit, attackDistance);
		if (m_AttackTargetUnit == null){
			m_AttackTargetUnit = _CanAttckEnemyBaseOrTurret();
			if (m_AttackTargetUnit != null){
				arrive = true;
            }
		}
        
		if (m_AttackTargetUnit != null)
		{
			this.unit.MoveTo(Vector3.zero);
		}
		else
		{
			this.unit.MoveTo(new Vector3(this.unit.transform.position.x, moveEndPosY, 1f));
		}
        
		return true;
	}
}
