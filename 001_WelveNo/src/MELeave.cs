/*
 * Timed hold mission. OnStart takes a countdown from the quest's first parameter, creates an
 * EventLeave skill on the side 0 base, and resets both buildings' points. OnUpdate then lowers the
 * timer every frame and declares victory once it drops below zero while the game is still running.
 * It also appends the remaining time to the quest text.
 */
using UnityEngine;

class MELeave : MissionEvent
{
    float timer = 0f;

    VSMissionData.Mission _mission;
    Skill eventSkill;

    public override void OnStart(VSMissionData.Mission mission, string paramStr)
    {
        string[] paramList = paramStr.Split(new char[] { ',' });
        _mission = mission;

        // The countdown is in seconds, because each frame subtracts Time.deltaTime.
        timer = _mission.quest.questParam1;
        VirtualPartProperty pro = new VirtualPartProperty(1, 0, null);
        SkillInfo info = new SkillInfo("EventLeave", pro, 0, 0, -1, string.Empty);
        eventSkill = (SkillEventLeave)SkillFactory.Create(info, VSBattle.GetBase(0), VSBattle.GetBasePart(0));

		if(VS2BattleMain.instance!=null)
		{
			// Building points change only when a battle main instance exists: the enemy gets 0 and
			// the player gets 20.
			VS2BattleMain.instance.enemy1Building.point = 0;
			VS2BattleMain.instance.player0Building.point = 20;
		}
	}

    public override void OnUpdate()
    {
        VS2BattleMain.instance.eventTurretShieldLock = true;
        VS2BattleMain.instance.eventPlayerTurretShieldLock = false;
		if(VS2BattleMain.instance!=null)
		{
	        VS2BattleMain.instance.eventTurretShieldLock = true;
            timer -= Time.deltaTime;
	        if (timer < 0 && !VSBattle.isGameStop)
	        {
	            VS2BattleMain.instance.GameWin();
	        }
	        // The timer is truncated to an int for display, so 12.9 is shown as 12.
	        VS2BattleMain.instance.uiPlay.textQuestInfo.text += CibaLocalization.FormatScene("EventHoldMinutes", (int)timer);
        }
    }

}
