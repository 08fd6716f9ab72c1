/*
 * Heals the unit in 0.1-second ticks, so that a set percentage of its maximum HP is restored over
 * the skill's duration.
 */
using UnityEngine;

public class BuffBossRestoreHp : Buff
{
    private float _hpRC;

    private float _timer = 0.1f;

    public override void OnCancel()
    {
    }

    public override void OnStart()
    {
        SkillBossRestoreHp skillBossRestoreHp = (SkillBossRestoreHp)srcSkill;
        float totalRecoverHp = unitOn.hp * skillBossRestoreHp.hpRecoverPercent / 100f;
        // Example: hp 10000, 30 percent and duration 10 give 3000 in total, which is 30 per tick
        // over 100 ticks.
        _hpRC = totalRecoverHp / skillBossRestoreHp.duration * 0.1f;
        // Setting the timer to zero makes the first heal happen on the next update.
        _timer = 0f;
    }

    public override void OnUpdate()
    {
        _timer -= Time.deltaTime;
        if (!(_timer > 0f))
        {
            _timer = 0.1f;
            // Each tick's amount is cut to a whole number, and the result is then capped at
            // maximum HP below.
            unitOn.curHp += (int)_hpRC;
            if (unitOn.curHp > unitOn.hp)
            {
                unitOn.curHp = unitOn.hp;
            }
        }
    }
}
