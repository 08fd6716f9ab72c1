/*
 * Adds an AOEHolder component to the unit when the skill is created and hands it this skill; cast
 * start and end do nothing.
 */
using UnityEngine;

public class SkillDemolition : Skill
{
    protected override void OnStartCast()
    {
    }

    protected override void OnEndCast()
    {
    }

    protected override void OnNew()
    {
        AOEHolder target = unit.gameObject.AddComponent<AOEHolder>();
        target.Init( this);
    }
}
