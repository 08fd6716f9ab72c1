/*
 * Slows the unit by a percentage of its engine speed for the skill's effect time and shows smoke
 * until the buff is cancelled.
 */
using UnityEngine;

public class BuffEngineTearer : Buff
{
    private float speedDownPercent;

    private int speedSlowDown;

    public override void OnInit()
    {
        SkillEngineTearer skillEngineTearer = (SkillEngineTearer)srcSkill;
        speedDownPercent = skillEngineTearer.speedDownPercent;
        duration = skillEngineTearer.effectTime;
    }

    public override void OnCancel()
    {
        unitOn.engine.moveSpeedBuffAdd += speedSlowDown;
        unitOn.StopSmoke();
    }

    public override void OnStart()
    {
        // Computed at start from the current moveSpeed and stored, so cancel adds back exactly
        // what was taken. Example: 30 percent of 200 is 60.
        speedSlowDown = (int)(speedDownPercent / 100f * unitOn.engine.moveSpeed);
        unitOn.engine.moveSpeedBuffAdd -= speedSlowDown;
        unitOn.StartSmoke();
        // Faction 1 gets red text; any other faction gets cyan.
        BattleTextPopManager.Draw(CibaLocalization.GetScene("EngineTearer"), (unitOn.faction != 1) ? Color.cyan : Color.red, unitOn.transform.position + new Vector3(0f, unitOn.boundRadius * 2f, 0f), false, unitOn.boundRadius);
    }
}
