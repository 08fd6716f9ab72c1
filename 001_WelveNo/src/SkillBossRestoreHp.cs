/*
 * Self-heal that casts itself when the unit's current HP drops below a third of its maximum.
 * Casting adds a BuffBossRestoreHp and starts the unit's glow; ending the cast removes that buff
 * and fades the glow.
 */
using UnityEngine;

public class SkillBossRestoreHp : Skill
{
    public float hpRecoverPercent;
    UnitGlow glow;
    Buff _buff;

    protected override void OnEndCast()
    {
        glow.GlowEnd(0.25f);
        unit.buffList.CancelBuff(_buff);
    }

    protected override void OnStartCast()
    {
        glow.GlowStart(0.25f, duration - 0.25f);
        _buff = Buff.CreateAndAdd<BuffBossRestoreHp>(unit, this, "BossRestoreHp");
    }

    protected override void OnInit()
    {
        glow = unit.GetComponent<UnitGlow>();
    }

    protected override void OnFree()
    {
        glow.GlowEnd(0.25f);
    }

    public override void OnUpdate()
    {
        // With hp 1000, it fires once curHp is under 330 and the skill is Ready.
        if (unit.curHp < (unit.hp * 0.33f))
        {
            if (GetSkillState() == SkillState.Ready)
            {
                Cast();
            }
        }

        // Advances the skill's state machine.
        m_States.OnUpdate();
    }

    protected override void OnNew()
    {
        hpRecoverPercent = attr.Get("hpRecoverPercent", 0f);
    }
}
