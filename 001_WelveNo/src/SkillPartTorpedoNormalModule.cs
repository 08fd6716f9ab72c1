/*
 * After a 3 s battle lockout, each cast rings the unit with attackCount torpedoes spaced evenly
 * around 360 degrees. Each torpedo spawns 200 units out along its direction. The only fire point
 * is the unit's own transform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillPartTorpedoNormalModule : Skill
{
	private int attackCount;

	private AttackInfo attackInfo;

	private string flyerTypeName = "Torpedo";

	private List<Transform> firePoints = new List<Transform>();

	protected override void OnEndCast()
	{
	}

	protected override void OnStartCast()
	{
		for (int i = 0; i < firePoints.Count; i++)
		{
			float angleStep = 360f / attackCount;
			for (int j = 0; j < attackCount; j++)
			{
				AttackInfo attackInfo = this.attackInfo.Copy();
				attackInfo.bulletDistance *= Random.Range(0.8f, 1.2f);
				attackInfo.bulletRotateSpeed *= Random.Range(0.7f, 1.3f);
				// With attackCount 4 the directions are 0, 90, 180 and 270 degrees. Rotate speed
				// jitters more widely here, from 0.7 to 1.3.
				Vector3 dir = VSUtils.AngleToDir(angleStep * j);
				BulletManager.CreateBullet(flyerTypeName, dir, firePoints[i].position + dir * 200f, base.unit, attackInfo);
			}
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
		firePoints.Add(base.unit.transform);
	}
}
