/*
 * Forces a critical hit on any target whose unit name contains one of the listed keys.
 */
using UnityEngine;

public class BuffDehead : Buff
{
    private string[] critUnitKeys = new string[3] { "Base", "Turret", "Tower" };

    public override void OnInit()
    {
        attackOnEffect = true;
    }

    public override void OnAttackOn(TargetPick pick, Vector3 attackFromPos, AttackInfo orignInfo, AttackInfo aeInfo, IDamageSource damageSource)
    {
        Unit ownUnit = pick.ownUnit;
        foreach (string value in critUnitKeys)
        {
            // Matching is by case-sensitive substring, so a name that only contains a key also
            // matches. The loop stops at the first match.
            if (ownUnit.unitName.Contains(value))
            {
                aeInfo.critProb = 100f;
                break;
            }
        }
    }
}
