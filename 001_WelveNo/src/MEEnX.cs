/*
 * On mission start, builds an EventX skill owned by the battle environment's unit and part and
 * casts it once; per-frame updates do nothing.
 */
using UnityEngine;

class MEEnX : MissionEvent
{
    Skill eventSkill;

    public override void OnStart(VSMissionData.Mission mission, string paramStr)
    {
        base.OnStart(mission, paramStr);

        VirtualPartProperty pro = new VirtualPartProperty(1, 0, null);
        SkillInfo info = new SkillInfo("EventX", pro, 0, 0, -1, string.Empty);
        eventSkill = SkillFactory.Create(info, VSBattle.envUnit, VSBattle.envPart);
        eventSkill.Cast();

    }

    public override void OnUpdate()
    {
    }

}
