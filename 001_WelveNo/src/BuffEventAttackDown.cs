/*
 * Halves outgoing attack, rounding up, so 25 becomes 13.
 */
using UnityEngine;

public class BuffEventAttackDown : Buff
{
    public override void OnCalcAttackInfo(AttackInfo orignInfo, AttackInfo buffedInfo)
    {
        buffedInfo.attack = Mathf.CeilToInt(orignInfo.attack * 50f / 100f);
    }
}
