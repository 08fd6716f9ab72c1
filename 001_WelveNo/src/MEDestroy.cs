/// <summary>
/// Win condition for a kill-count mission: each OnUpdate copies the enemy and player death totals
/// from VSBattle.statistics, keeps eventTurretShieldLock on, calls GameWin once enemy deaths reach
/// questParam1 while the game is still running, and appends a count line to the quest text.
/// QuestCompleteTest passes the PlayerShipDead quest only when fewer player ships died than its
/// parameter.
/// </summary>
class MEDestroy : MissionEvent {
    VSMissionData.Mission _mission;

    int _enemyDeadCount;
    int _playerDeadCount;

    public override void OnStart(VSMissionData.Mission mission, string paramStr) {
        string[] p_paramStr = paramStr.Split(',');
        _mission = mission;
    }
    
    public override void OnUpdate() {
        _enemyDeadCount = VSBattle.statistics.enemy1Dead;
        _playerDeadCount = VSBattle.statistics.player0Dead;
        VS2BattleMain.instance.eventTurretShieldLock = true;

        if (_enemyDeadCount >= _mission.quest.questParam1 && !VSBattle.isGameStop) {
            VS2BattleMain.instance.GameWin();
        }
        VS2BattleMain.instance.uiPlay.textQuestInfo.text += CibaLocalization.FormatScene("EventEnemyDeadCount", _enemyDeadCount, _mission.quest.questParam1);
    }

    public override bool QuestCompleteTest(MissionQuestType questType, int param) {
        return questType == MissionQuestType.PlayerShipDead && _playerDeadCount < param;
    }

    void OnEnemyDead() {
        _enemyDeadCount++;
        CibaMsgScrollManager.ShowSceneMsgWithKey("EventEnemyDestroy");
    }

    void OnPlayerDead() {
        _playerDeadCount++;
        CibaMsgScrollManager.ShowSceneMsgWithKey("EventPlayerShipDead");
    }
}
