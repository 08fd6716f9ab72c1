/*
 * Callbacks for a damage source when it picks a target and when it deals hull, shield or armor
 * damage.
 */
using UnityEngine;

/// <summary>
/// 伤害头, (子弹，导弹，航母单位，技能等)
/// </summary>
public interface IDamageSource
{
	void OnAttackOn(TargetPick pick);

	void OnDamageOn(Unit target, int realDamage);
	void OnShieldDamageOn(Unit target, int realDamage);
	void OnArmorDamageOn(Unit target, int realDamage);
}
