/*
 * Mission to defend towers for side 0. OnStart reads how many towers to build, with their names
 * and positions. For each slot it places a tower unit and a Human_TowerBase unit at the same spot
 * and registers both in the battle's per-lane unit lists. Only the bases report deaths, through
 * OnTowerBaseDead. OnUpdate runs a survival countdown taken from the quest's first parameter, wins
 * when it runs out, and loses once base deaths reach the lose threshold.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

class MEMyTower : MissionEvent 
{
    string[] towerName;
    string[] posX;
    string[] posY;

    int _towerDeadCount = 0;
    VSMissionData.Mission _mission;
    List<Unit> towerList = new List<Unit>();
    Skill eventSkill;
    float timer = 180;
    
    int count = 1;

    public override void OnStart(VSMissionData.Mission mission, string paramStr)
    {
        _mission = mission;
        timer = _mission.quest.questParam1;
        string[] paramList = paramStr.Split(new char[] { ',' });
        // Index 1 is the count, and indexes 2 to 4 are slash-separated lists of names, X values
        // and Y values. Each list needs at least count entries, or the loop throws.
        count = int.Parse(paramList[1]);
        towerName = paramList[2].Split(new char[] { '/' });
        posX = paramList[3].Split(new char[] { '/' });
        posY = paramList[4].Split(new char[] { '/' });
        for (int i = 0; i < count; i++)
        {
            _CreateTower(int.Parse(posX[i]), int.Parse(posY[i]), towerName[i]);
            // Only the bases are stored in towerList; the tower unit returned by _CreateTower is
            // discarded.
            towerList.Add(_CreateTowerBase(int.Parse(posX[i]), int.Parse(posY[i])));
        }
    }

    Unit _CreateTower(int posX, int posY, string towerName)
    {
        SimpleUnit unit = UnitManager.CreateSimpleUnit(VSBattle.player0, towerName, _mission.level, _mission.star);

        int pos = 0;
        // The lane comes from X: below -400 is lane 0, above 400 is lane 2, and anything else is
        // lane 1. For example, X -500 gives 0 and X 400 gives 1.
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
        unit.transform.up = Vector3.up;

        VSUnitAI_Tower towerAI = unit.gameObject.AddComponent<VSUnitAI_Tower>();
        // The tower is initialized for side 0 in its lane and then appended to that lane's unit
        // list; isEntered starts false.
        towerAI.Init(0, pos);
        towerAI.isEntered = false;
        unit.Valid();
        VSBattle.chlUnits[0][pos].AddLast(towerAI);

        return unit;
    }
   
    Unit _CreateTowerBase(int posX, int posY)
    {
        SimpleUnit unit = UnitManager.CreateSimpleUnit(VSBattle.player0,"Human_TowerBase", _mission.level, _mission.star);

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
        unit.transform.up = Vector3.up;

        VSUnitAI_TowerBase towerAI = unit.gameObject.AddComponent<VSUnitAI_TowerBase>();
        // Passing OnTowerBaseDead here drives the death counter that both the loss check and the
        // quest test read.
        towerAI.Init(0, pos, OnTowerBaseDead);
        towerAI.isEntered = false;
        unit.Valid();
        VSBattle.chlUnits[0][pos].AddLast(towerAI);

        return unit;
    }

    public override void OnUpdate()
    {
        VS2BattleMain.instance.eventTurretShieldLock = true;

        // The timer counts down in seconds by subtracting each frame's delta time.
        timer -= Time.deltaTime;  
        if (timer < 0 && !VSBattle.isGameStop)
        {
            VS2BattleMain.instance.GameWin();
        }    

        // Base deaths are compared with the quest's first lose parameter.
        if (_towerDeadCount >=_mission.quest.loseQuestParam1)
        {
            VS2BattleMain.instance.GameLose();
        }

        VS2BattleMain.instance.uiPlay.textQuestInfo.text += CibaLocalization.FormatScene("EventHoldMinutes", (int)timer);
        VS2BattleMain.instance.uiPlay.textQuestInfo.text += CibaLocalization.FormatScene("EventPlayerTowerDeadCount", _towerDeadCount, _mission.quest.loseQuestParam1);

    }

    public override bool QuestCompleteTest(MissionQuestType questType, int param)
    {
        if (questType == MissionQuestType.TowerLive)
        {
            // Survivors are the configured count minus base deaths, so 4 built with 1 lost meets a
            // param of 3.
            int leftCount = 0;          
            leftCount = count - _towerDeadCount;
            return leftCount >= param;
        }
        return false;
    }

    void OnTowerBaseDead()
    {
        _towerDeadCount++;
        CibaMsgScrollManager.ShowSceneMsgWithKey("EventPlayerTowerDead");
    }
}
