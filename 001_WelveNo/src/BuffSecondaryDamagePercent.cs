/*
 * Like the flat secondary hit, but the follow-up hit 0.1 seconds later deals a percentage of the
 * triggering hit's attack value.
 */
using DG.Tweening;
using UnityEngine;

public class BuffSecondaryDamagePercent : Buff
{
	private AttackInfo _attackInfo;

	public BuffSecondaryDamagePercent()
	{
	}

	public override void OnInit()
	{
		this.attackOnEffect = true;
	}

	public override void OnAttackOn(TargetPick pick, Vector3 attackFromPos, AttackInfo orignInfo, AttackInfo aeInfo, IDamageSource damageSource)
	{
		if (orignInfo.srcWeapon == null || orignInfo.srcWeapon.part != this.srcSkill.part)
		{
			return;
		}
		if (this._attackInfo == null)
		{
			this._attackInfo = new AttackInfo();
			this._attackInfo.damageType = this.srcSkill.attr.info.GetEnumCombin("damageType", DamageType.Normal);
			this._attackInfo.antiList = new AntiList();
			AntiListInfo.ApplyDefaultBase(this._attackInfo.antiList, this._attackInfo.damageType);
			this._attackInfo.armorPenetration = 0f;
			this._attackInfo.defencePenetration = 0f;
			this._attackInfo.critProb = 0f;
			this._attackInfo.critAttackAddPercent = 0f;
			this._attackInfo.hitStrengthAddPercent = 0f;
		}
		// Worked out now from this hit: attackPercent 30 with attack 200 gives 60, truncated to
		// int.
		int attack = (int)(this.srcSkill.attr.Get("attackPercent", 0f) * orignInfo.attack * 0.01f);
		DOVirtual.DelayedCall(0.1f, delegate
		{
			// Set inside the callback because the one info object is shared, so each delayed hit
			// writes its own captured value just before it fires.
			this._attackInfo.attack = attack;
			this._attackInfo.AttackOn(pick, attackFromPos, this.srcSkill.unit, this.srcSkill.unit.faction, null);
		}, true);
	}
}
