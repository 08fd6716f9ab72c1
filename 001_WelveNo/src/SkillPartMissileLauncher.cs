/*
 * Launches attackCount missiles from each of firePointCount directions, spread across fireRange
 * degrees around the unit's up vector. Each missile is spawned by its own delayed coroutine. OnNew
 * reads the settings and clamps them to at least one fire point and one missile, and OnStartCast
 * works out the directions and delays.
 */
using System.Collections;
using UnityEngine;

public class SkillPartMissileLauncher : Skill
{
	private float attackAngleDelta;

	private int firePointCount = 1;

	private float fireRange = 120f;

	private bool fireDirForward = true;

	private int attackCount = 10;

	private bool sequence = true;

	private float shootDuration = 1f;

	private AttackInfo attackInfo = new AttackInfo();

	private string flyerTypeName = "Missile";

	protected override void OnEndCast()
	{
	}

	protected override void OnStartCast()
	{
		// With fireRange 120 and 3 fire points the step is 60, giving -60, 0 and 60 degrees. A
		// single point fires straight along up.
		float angleStep = ((firePointCount != 1) ? (fireRange / (firePointCount - 1)) : 0f);
		// Sequential shots spread evenly over shootDuration. With 1 s and 5 shots the delays are
		// 0, 0.25, 0.5, 0.75 and 1.0.
		float shotInterval = ((attackCount > 1) ? (shootDuration / (attackCount - 1)) : shootDuration);
		for (int i = 0; i < firePointCount; i++)
		{
			Vector3 bulletFirDir;
			if (firePointCount == 1)
			{
				bulletFirDir = base.unit.up;
			}
			else
			{
				float angle = (0f - fireRange) / 2f + i * angleStep;
				bulletFirDir = Quaternion.AngleAxis(angle, Vector3.forward) * base.unit.up;
			}
			for (int j = 0; j < attackCount; j++)
			{
				Vector3 fireDir = bulletFirDir;
				if (attackAngleDelta > 0f)
				{
					// Per-shot spread is centred by integer halving, so 5 shots get offsets of -2
					// to 2 times attackAngleDelta. Odd fire points rotate the other way, which
					// mirrors their fans.
					fireDir = Quaternion.AngleAxis(attackAngleDelta * (j - attackCount / 2), ((i % 2 != 0) ? Vector3.back : Vector3.forward)) * fireDir;
				}
				if (sequence)
				{
					VSBattle.monoInstance.StartCoroutine(_CreateOneMissiles(j * shotInterval, fireDir));
				}
				else
				{
					VSBattle.monoInstance.StartCoroutine(_CreateOneMissiles(Random.Range(0f, shootDuration), fireDir));
				}
			}
		}
	}

	private IEnumerator _CreateOneMissiles(float time, Vector3 bulletFirDir)
	{
		yield return new WaitForSeconds(time);
		Vector3 pos = base.unit.transform.position + bulletFirDir * base.unit.boundRadius;
		// With fireDirForward set, the missile faces the unit's up while its spawn point still
		// follows the spread direction.
		Vector3 up = ((!fireDirForward) ? bulletFirDir : base.unit.up);
		if (!(base.unit == null) && base.unit.isValid)
		{
			AttackInfo attackInfo = this.attackInfo.Copy();
			attackInfo.bulletDistance *= Random.Range(0.8f, 1.2f);
			attackInfo.bulletRotateSpeed *= Random.Range(0.9f, 1.1f);
			BulletManager.CreateBullet(flyerTypeName, up, pos, base.unit, attackInfo);
		}
	}

	protected override void OnNew()
	{
		attackInfo = SkillAttackInfoLoader.LoadAttackInfo(this);
		flyerTypeName = attr.info.GetStr("bullet", flyerTypeName);
		fireRange = attr.info.GetFloat("fireRange", fireRange);
		fireDirForward = attr.info.GetBool("fireDirForward", fireDirForward);
		attackAngleDelta = attr.info.GetFloat("attackAngleDelta", attackAngleDelta);
		attackCount = (int)attr.Get("attackCount", attackCount);
		firePointCount = attr.info.GetInt("firePointCount", firePointCount);
		sequence = attr.info.GetBool("sequence", sequence);
		shootDuration = attr.info.GetFloat("shootDuration", shootDuration);
		if (firePointCount <= 1)
		{
			firePointCount = 1;
			fireRange = 0f;
		}
		if (attackCount < 1)
		{
			attackCount = 1;
		}
	}
}
