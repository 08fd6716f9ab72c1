/*
 * Fires a fan of attackCount missiles spread over 90 degrees each time the skill starts casting.
 * In battle, casting is held off for 3 s after init. Each missile gets its own copy of the loaded
 * attack info, with its distance and turn rate jittered.
 */
using System.Collections;
using UnityEngine;

public class SkillPartMissileArray : Skill
{
	private int attackCount;

	private AttackInfo attackInfo = new AttackInfo();

	private string flyerTypeName = "Missile";

	protected override void OnEndCast()
	{
	}

	protected override void OnStartCast()
	{
		float angleStep = 90f / attackCount;
		// Integer halving centres the fan. With 3 missiles the step is 30 and the start is -30,
		// giving -30, 0 and 30 degrees. Player 1 turns the whole fan by 180.
		float startAngle = (-attackCount / 2) * angleStep;
		if (base.unit.playerId == 1)
		{
			startAngle += 180f;
		}
		for (int i = 0; i < attackCount; i++)
		{
			AttackInfo attackInfo = this.attackInfo.Copy();
			attackInfo.bulletDistance *= Random.Range(0.8f, 1.2f);
			attackInfo.bulletRotateSpeed *= Random.Range(0.9f, 1.1f);
			Vector3 dir = VSUtils.AngleToDir(startAngle + angleStep * i);
			BulletManager.CreateBullet(flyerTypeName, dir, base.unit.transform.position + dir * base.unit.boundRadius * 1.5f, base.unit, attackInfo);
		}
	}

	private IEnumerator _StartCastSkill(float time)
	{
		yield return new WaitForSeconds(time);
		allowCast = true;
	}

	protected override void OnInit()
	{
		allowCast = false;
		if (Common.isInBattle)
		{
			VSBattle.monoInstance.StartCoroutine(_StartCastSkill(3f));
		}
	}

	protected override void OnNew()
	{
		attackInfo = SkillAttackInfoLoader.LoadAttackInfo(this);
		flyerTypeName = attr.info.GetStr("bullet", flyerTypeName);
		attackCount = (int)attr.Get("attackCount");
	}
}
