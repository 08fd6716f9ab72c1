/*
 * Mission to destroy side 1 towers. OnStart parses the tower count, names and positions, and sets
 * the battle clock from the quest's first lose parameter. For each slot it places a tower and an
 * Alien_TowerBase facing down, both registered in side 1's lane lists. Each destroyed base raises
 * the counter through OnTowerBaseDead, and OnUpdate wins once that counter reaches the quest's
 * first parameter.
 */
using UnityEngine;

class METower : MissionEvent
{
    string[] towerName;
    string[] posX;
    string[] posY;
    int _towerDeadCount = 0;
    int _gameTime = 0;
    int count = 1;
    VSMissionData.Mission _mission;
    System.Collections.Generic.List<Unit> towerList = new System.Collections.Generic.List<Unit>();

    public override void OnStart(VSMissionData.Mission mission, string paramStr)
    {
        _mission = mission;
        string[] paramList = paramStr.Split(new char[] { ',' });
        // Index 1 is the count, and indexes 2 to 4 are slash-separated lists of names, X values
        // and Y values; each list must hold at least count entries.
        count = int.Parse(paramList[1]);
        towerName = paramList[2].Split(new char[] { '/' });
        posX = paramList[3].Split(new char[] { '/' });
        posY = paramList[4].Split(new char[] { '/' });

        _gameTime = _mission.quest.loseQuestParam1;
        VSBattle.gameTime = _gameTime;

        for (int i = 0; i < count; i++)
        {
            _CreateTower(int.Parse(posX[i]), int.Parse(posY[i]), towerName[i]);
            towerList.Add(_CreateTowerBase(int.Parse(posX[i]), int.Parse(posY[i])));
        }
    }

    Unit _CreateTower(int posX, int posY, string towerName)
    {        
        SimpleUnit unit = UnitManager.CreateSimpleUnit(VSBattle.player1, towerName, _mission.level, _mission.star);

        int pos = 0;
        // The lane is chosen from X: below -400 gives lane 0, above 400 gives lane 2, and anything
        // else gives lane 1. For example, X 600 maps to lane 2.
        if (posX < -400)
        {
            pos = 0;
        }else if (posX > 400)
        {
            pos = 2;
        }
        else
        {
            pos = 1;
        }
       
        unit.transform.position = new Vector3(posX, posY, 0);
        // Setting up to -Vector3.up makes the unit face down, the opposite of the side 0 towers in
        // the other tower event.
        unit.transform.up = -Vector3.up;

        VSUnitAI_Tower towerAI = unit.gameObject.AddComponent<VSUnitAI_Tower>();
        towerAI.Init(1, pos);
        towerAI.isEntered = false;
        unit.Valid();
        VSBattle.chlUnits[1][pos].AddLast(towerAI);
        
        return unit;
    }

    Unit _CreateTowerBase(int posX, int posY)
    {
        SimpleUnit unit = UnitManager.CreateSimpleUnit(VSBattle.player1, "Alien_TowerBase", _mission.level, _mission.star);

        int pos = 0;
        if (posX < -400)
        {
            pos = 0;
        }
        else if (posX > 400)
        {
            pos = 2;
        }
        else
        {
            pos = 1;
        }
      
        unit.transform.position = new Vector3(posX, posY, 0);
        unit.transform.up = -Vector3.up;

        VSUnitAI_TowerBase towerAI = unit.gameObject.AddComponent<VSUnitAI_TowerBase>();
        // Only the base gets the OnTowerBaseDead callback, so the kill count advances on base
        // deaths.
        towerAI.Init(1, pos, OnTowerBaseDead);
        towerAI.isEntered = false;
        unit.Valid();        
        VSBattle.chlUnits[1][pos].AddLast(towerAI);

        return unit;
    }

    public override void OnUpdate()
    {
        // If questParam1 is 0, the win triggers on the first frame the game is running.
        if (_towerDeadCount >= _mission.quest.questParam1 && !VSBattle.isGameStop)
        {
            VS2BattleMain.instance.GameWin();
        }

        // The quest text shows destroyed bases against the required count.
        VS2BattleMain.instance.uiPlay.textQuestInfo.text += CibaLocalization.FormatScene("EventEnemyTowerDeadCount", _towerDeadCount, _mission.quest.questParam1);

    }

    void OnTowerBaseDead()
    {
        _towerDeadCount++;
        CibaMsgScrollManager.ShowSceneMsgWithKey("EventEnemyTowerDead");
    }
}
