/*
 * Survival mission. After creating an EventLeave skill on side 0's base, it counts a timer down
 * from the quest's first parameter. It wins when the timer reaches zero and loses once the
 * battle's side 0 death statistic reaches the first lose parameter, showing both values in the
 * quest text.
 */
using UnityEngine;

class MERick : MissionEvent
{
    float timer = 0f;

    VSMissionData.Mission _mission;
    int _enemyDeadCount = 0;
    int _playerDeadCount = 0;
    Skill eventSkill;

    public override void OnStart(VSMissionData.Mission mission, string paramStr)
    {
        string[] paramList = paramStr.Split(new char[] { ',' });
        _mission = mission;

        VirtualPartProperty pro = new VirtualPartProperty(1, 0, null);
        SkillInfo info = new SkillInfo("EventLeave", pro, 0, 0, -1, string.Empty);
        eventSkill = (SkillEventLeave)SkillFactory.Create(info, VSBattle.GetBase(0), VSBattle.GetBasePart(0));
        timer = _mission.quest.questParam1;
    }

    public override void OnUpdate()
    {
        // Both counts are read from the battle-wide statistics each frame rather than kept by
        // callbacks.
        _enemyDeadCount = VSBattle.statistics.enemy1Dead;
        _playerDeadCount = VSBattle.statistics.player0Dead;
        timer -= Time.deltaTime;
        VS2BattleMain.instance.eventTurretShieldLock = true;
        // The check uses <=, so a timer that lands exactly on zero also wins.
        if (timer <= 0 && !VSBattle.isGameStop)
        {
            VS2BattleMain.instance.GameWin();
        }
        if (_playerDeadCount >= _mission.quest.loseQuestParam1)
        {
            VS2BattleMain.instance.GameLose();
        }

        VS2BattleMain.instance.uiPlay.textQuestInfo.text += CibaLocalization.FormatScene("EventHoldMinutes", (int)timer);
        VS2BattleMain.instance.uiPlay.textQuestInfo.text += CibaLocalization.FormatScene("EventPlayerDeadCount", _playerDeadCount, _mission.quest.loseQuestParam1);
    }

    public override bool QuestCompleteTest(MissionQuestType questType, int param)
    {
        // True for PlayerShipDead while player deaths stay below param; for example, 2 deaths with
        // param 3 returns true.
        return questType == MissionQuestType.PlayerShipDead && _playerDeadCount < param;
    }
}
