/*
 * On start, creates an EventPirate skill on side 1's base and sets the battle clock from the
 * quest's second lose parameter. When a battle main instance exists, it also gives the player 30
 * building points and the enemy none.
 */
using UnityEngine;

class MEPirate : MissionEvent
{
    public static int pirateGametime = 60;

    Skill eventSkill;

    public override void OnStart(VSMissionData.Mission mission, string paramStr)
    {
        base.OnStart(mission, paramStr);

        VirtualPartProperty pro = new VirtualPartProperty(1, 0, null);
        SkillInfo info = new SkillInfo("EventPirate", pro, 0, 0, -1, string.Empty);
        eventSkill = (SkillEventPirate)SkillFactory.Create(info, VSBattle.GetBase(1), VSBattle.GetBasePart(1));

		VSBattle.gameTime = mission.quest.loseQuestParam2;

		if(VS2BattleMain.instance!=null)
		{
			VS2BattleMain.instance.enemy1Building.point = 0;
			VS2BattleMain.instance.player0Building.point = 30;
		}
    }

    public override void OnUpdate()
    {
    }
}
