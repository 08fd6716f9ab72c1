/*
 * On each attack it summons, locks onto m_AttackTargetUnit rather than the target argument, and
 * stops.
 */
using UnityEngine;

public class VSUnitAI_Carrier : VSUnitAI_Summoner
{
    protected override void OnAttack(Unit target)
    {
        _Summon();

        unit.targetLocked = m_AttackTargetUnit;
        unit.MoveTo(Vector3.zero);
    }
}
