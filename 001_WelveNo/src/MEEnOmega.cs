/*
 * Casts the EventOmega skill once at event start, built by SkillFactory on VSBattle.envUnit and
 * envPart with a freshly made virtual part; OnUpdate does nothing, so it never recasts.
 */
using UnityEngine;

class MEEnOmega : MissionEvent {
    Skill eventSkill;

    public override void OnStart(VSMissionData.Mission mission, string paramStr) {
        base.OnStart(mission, paramStr);

        VS2BattleMain m = VS2BattleMain.instance;

        VirtualPartProperty virtualPart = new VirtualPartProperty(1, 0, null);

        SkillInfo skillInfo = new SkillInfo("EventOmega", virtualPart, 0, 0, -1, string.Empty);
        eventSkill = SkillFactory.Create(skillInfo, VSBattle.envUnit, VSBattle.envPart);
        eventSkill.Cast();
    }

    public override void OnUpdate() { }
}
