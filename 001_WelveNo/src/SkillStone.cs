/*
 * Throws one projectile from each child transform whose name starts with the firePoint prefix.
 * When duration is near zero they all fire at once; otherwise coroutines stagger them across
 * duration. In battle, casting is locked for delay seconds after init. With angleDiff set, each
 * point's rotate speed steps down from 1.2 times the base, so the projectiles turn at different
 * rates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillStone : Skill
{
	public float radius;

	private int attackCount;

	private int circleCount;

	private float delay;

	private bool angleDiff;

	private bool randomTime;

	private AttackInfo attackInfo = new AttackInfo();

	private string flyerTypeName = "Stone1";

	private List<Transform> firePoints = new List<Transform>();

	protected override void OnEndCast()
	{
	}

	protected override void OnStartCast()
	{
		if (firePoints.Count == 0)
		{
			return;
		}
		if (duration < 0.001f)
		{
			for (int i = 0; i < firePoints.Count; i++)
			{
				AttackInfo attackInfo = this.attackInfo.Copy();
				Vector3 position = firePoints[i].position;
				attackInfo.bulletDistance *= Random.Range(0.8f, 1.2f);
				float startRotateSpeed = attackInfo.bulletRotateSpeed * 1.2f;
				// On the instant path, a base rotate speed of 100 over 4 points gives 120, 110,
				// 100 and 90.
				float rotateSpeedStep = (0f - attackInfo.bulletRotateSpeed) * 0.4f / firePoints.Count;
				if (angleDiff)
				{
					attackInfo.bulletRotateSpeed = startRotateSpeed + rotateSpeedStep * i;
				}
				BulletManager.CreateBullet(flyerTypeName, firePoints[i].up, position, base.unit, attackInfo);
			}
			return;
		}
		// Points are spaced so the last one fires at duration. With 1 s over 5 points the delays
		// are 0, 0.25, 0.5, 0.75 and 1.0.
		float interval = this.duration / Mathf.Max(1, firePoints.Count - 1);
		for (int j = 0; j < firePoints.Count; j++)
		{
			VSBattle.monoInstance.StartCoroutine(_CreateOneMissiles(interval, j));
		}
	}

	private IEnumerator _CreateOneMissiles(float time, int idx)
	{
		// The copy is taken before waiting, so each delayed projectile owns its attack info. The
		// staggered path steps rotate speed half as far: base 100 over 4 points gives 120, 115,
		// 110 and 105.
		AttackInfo info = attackInfo.Copy();
		yield return new WaitForSeconds((!randomTime) ? (time * idx) : Random.Range(0f, duration));
		if (!(base.unit == null))
		{
			Vector3 position = firePoints[idx].position;
			info.bulletDistance *= Random.Range(0.8f, 1.2f);
			float startRotateSpeed = info.bulletRotateSpeed * 1.2f;
			float rotateSpeedStep = (0f - info.bulletRotateSpeed) * 0.2f / firePoints.Count;
			if (angleDiff)
			{
				info.bulletRotateSpeed = startRotateSpeed + rotateSpeedStep * idx;
			}
			BulletManager.CreateBullet(flyerTypeName, firePoints[idx].up, position, base.unit, info);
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
			VSBattle.monoInstance.StartCoroutine(_StartCastSkill(delay));
		}
	}

	protected override void OnNew()
	{
		attackInfo = SkillAttackInfoLoader.LoadAttackInfo(this);
		flyerTypeName = attr.info.GetStr("bullet", flyerTypeName);
		angleDiff = attr.info.GetBool("angleDiff", angleDiff);
		randomTime = attr.info.GetBool("randomTime", randomTime);
		delay = attr.info.GetFloat("delay", 3f);
		// An empty prefix leaves firePoints empty, and OnStartCast then fires nothing.
		string str = attr.info.GetStr("firePoint", string.Empty);
		if (str != string.Empty)
		{
			for (int i = 0; i < base.unit.transform.childCount; i++)
			{
				if (base.unit.transform.GetChild(i).name.StartsWith(str))
				{
					firePoints.Add(base.unit.transform.GetChild(i));
				}
			}
		}
	}
}
