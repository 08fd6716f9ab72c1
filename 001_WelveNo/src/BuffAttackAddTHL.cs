/*
 * Raises the damage of hits from the skill's own weapon part when the target's current HP is below
 * a configured share of its maximum.
 */
using UnityEngine;

public class BuffAttackAddTHL : Buff
{
    private float attackAddPercent = 100f;

    private float targetHpLessPerent = 50f;

    public override void OnInit()
    {
        attackOnEffect = true;
        // The percentage is cut to a whole number when read. The field default of 100 only holds
        // until OnInit runs.
        attackAddPercent = (int)srcSkill.attr.Get("attackAddPercent");
        targetHpLessPerent = srcSkill.attr.Get("targetHpLessPerent");
    }

    public override void OnAttackOn(TargetPick pick, Vector3 attackFromPos, AttackInfo orignInfo, AttackInfo aeInfo, IDamageSource damageSource)
    {
        if (!(orignInfo.srcWeapon.part != srcSkill.part))
        {
            Unit ownUnit = pick.ownUnit;
            // Example: hp 1000 and targetHpLessPerent 50 give a threshold of 500. At 400 HP with
            // attackAddPercent 100, an attack of 30 becomes 60.
            if (ownUnit.curHp < ownUnit.hp * targetHpLessPerent * 0.01f)
            {
                aeInfo.attack = (int)(orignInfo.attack * (1f + attackAddPercent * 0.01f));
            }
        }
    }
}
