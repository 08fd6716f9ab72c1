/*
 * When the unit carrying this buff dies, flashes the screen red. After 0.3 seconds, unless the
 * battle has stopped, it applies the skill's attack to every valid unit of the other player that
 * the target pick accepts.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BuffDeathAllDamage : Buff
{
    private SkillSelfBuffAttackInfo skill;

    public override void OnInit()
    {
        skill = (SkillSelfBuffAttackInfo)srcSkill;
    }

    public override void OnDie()
    {
        base.OnDie();
        EffectManager.CreateEffect("ScreenBlink", "Red", Color.white, skill.unit.style, Vector3.zero, null);
        DOVirtual.DelayedCall(0.3f, delegate
        {
            if (!VSBattle.isGameStop)
            {
                // 1 - playerId maps player 0 to 1 and player 1 to 0.
                LinkedList<Unit> units = UnitManager.GetUnits(1 - skill.unit.playerId);
                TargetPick targetPick = new TargetPick();
                foreach (Unit item in units)
                {
                    if (!(item == null) && item.isValid && targetPick.From(item, skill.unit.position))
                    {
                        // Every hit starts from the skill unit's position and uses the skill's own
                        // hit effect and faction.
                        skill.attackInfo.AttackOn(targetPick, skill.unit.position, skill.unit, skill.attackInfo.hitEffect, skill.unit.faction);
                    }
                }
            }
        });
    }
}
