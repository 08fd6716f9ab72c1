/*
 * Casts the EventStar skill once at event start, built by SkillFactory on VSBattle.envUnit and
 * envPart with a freshly made virtual part; OnUpdate is empty, so it never recasts.
 */
using UnityEngine;

/// <summary>
/// 星核事件
/// </summary>
class MEEnStar : MissionEvent {
    Skill eventSkill;

    public override void OnStart(VSMissionData.Mission mission, string paramStr) {
        base.OnStart(mission, paramStr);

        VirtualPartProperty virtualPart = new VirtualPartProperty(1, 0, null);

        SkillInfo skillInfo = new SkillInfo("EventStar", virtualPart, 0, 0, -1, string.Empty);
        eventSkill = SkillFactory.Create(skillInfo, VSBattle.envUnit, VSBattle.envPart);
        eventSkill.Cast();
    }

    public override void OnUpdate() { }
}
