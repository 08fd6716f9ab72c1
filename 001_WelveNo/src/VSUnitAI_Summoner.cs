/*
 * Drives a summoning unit. Init finds its skill via GetLike("Summon"), and every OnAttack call
 * summons, then locks onto, aims at and fires on the current attack target while standing still.
 * OnAttack uses m_AttackTargetUnit, not its target parameter.
 */
using UnityEngine;

#pragma warning disable 0169
#pragma warning disable 0414
public class VSUnitAI_Summoner : VSUnitAI
{
    public SkillSummonUnit skill;

	public VSUnitAI_Summoner()
	{
	}

    public override void Init(Unit enemyBase, int player, int chl, Unit summoner)
    {
        base.Init(enemyBase, player, chl, summoner);
        skill = GetComponent<Unit>().skillList.GetLike("Summon") as SkillSummonUnit;
    }

    protected virtual void _Summon()
    {
        skill.Summon();
    }

    protected override void OnAttack(Unit target)
    {
        _Summon();
        unit.targetLocked = m_AttackTargetUnit;
        unit.AimTarget(m_AttackTargetUnit);
        unit.Fire(FireControl.Hold);
        unit.MoveTo(Vector3.zero);
    }
}
#pragma warning restore 0169
#pragma warning restore 0414
