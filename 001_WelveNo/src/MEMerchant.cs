/*
 * Mission where the player must stop merchants. Merchants owned by side 1 spawn in waves of three
 * and cross the field. The player wins after destroying enough of them and loses once too many get
 * through. OnStart parses the comma-separated parameters and starts a spawning coroutine on the
 * battle's MonoBehaviour. Each merchant reports back through the arrive and dead callbacks, and
 * OnUpdate checks those counters every frame against the quest's win and lose thresholds.
 */
using UnityEngine;

class MEMerchant : MissionEvent
{
    float genPosY;
    VSMissionData.Mission _mission;
    protected float interval = 30;
    protected float delay = 10;
    int deadCount = 0;
    int passCount = 0;
    int maxWave = 0;
    int curWave = 0;
    string merchantName = string.Empty;
    public override void OnStart(VSMissionData.Mission mission, string paramStr)
    {
        string[] paramList = paramStr.Split(new char[] { ',' });
        _mission = mission;
        // Parameter layout: index 0 is not read here; indexes 1 to 5 hold spawn Y, wave interval,
        // first delay, wave limit and merchant unit name. A string with fewer than six fields
        // throws.
        genPosY = float.Parse(paramList[1], System.Globalization.CultureInfo.InvariantCulture);
        interval = float.Parse(paramList[2], System.Globalization.CultureInfo.InvariantCulture);
        delay = float.Parse(paramList[3], System.Globalization.CultureInfo.InvariantCulture);
        // A wave limit of 0 or less makes the coroutine keep spawning until the game stops.
        maxWave = int.Parse(paramList[4]);
        merchantName = paramList[5];
        VSBattle.monoInstance.StartCoroutine(GenMerchant());
    }

    public override void OnUpdate()
    {
        VS2BattleMain.instance.eventTurretShieldLock = true;

        if (deadCount >= _mission.quest.questParam1 && !VSBattle.isGameStop)
        {
            VS2BattleMain.instance.GameWin();
        }
        if (passCount >= _mission.quest.loseQuestParam1 && !VSBattle.isGameStop)
        {
            VS2BattleMain.instance.GameLose();
        }
        VS2BattleMain.instance.uiPlay.textQuestInfo.text += CibaLocalization.FormatScene("EventMerchantDeadCount", deadCount, _mission.quest.questParam1);
        VS2BattleMain.instance.uiPlay.textQuestInfo.text += CibaLocalization.FormatScene("EventMerchantPassCount", passCount, _mission.quest.loseQuestParam1);
    }

    public override bool QuestCompleteTest(MissionQuestType questType, int param)
    {
        // This test succeeds only for MerchantNoPass when fewer than param merchants got through;
        // for example, 2 passes with param 3 returns true.
        return questType == MissionQuestType.MerchantNoPass && passCount < param;
    }

    void OnMerchantArrive()
    {
        passCount++;
        CibaMsgScrollManager.ShowSceneMsgWithKey("EventMerchantArrive");
    }

    void OnMerchantDead()
    {
        deadCount++;
        CibaMsgScrollManager.ShowSceneMsgWithKey("EventMerchantDead");
    }

    System.Collections.IEnumerator GenMerchant()
    {
        // The initial delay is waited once, and later waves are spaced by interval.
        yield return new WaitForSeconds(delay);
        while (true)
        {
            if (VSBattle.isGameStop)
            {
                break;
            }
            // Each wave spawns three merchants: one on the base line and two shifted 200 units
            // along the 135 and -135 degree directions.
            _Build(Vector3.zero);
            _Build(CibaMath.AngleToDir(135) * 200);
            _Build(CibaMath.AngleToDir(-135) * 200);

            curWave++;
            // With maxWave 3, waves one to three spawn and the coroutine ends right after the
            // third, with no final wait.
            if (maxWave > 0 && curWave >= maxWave)
            {
                yield break;
            }
            yield return new WaitForSeconds(interval);
        }
    }

    void _Build(Vector3 offset)
    {
        var vsInstance = VS2BattleMain.instance;
        VSUnitAI_Merchant merchant = (VSUnitAI_Merchant)vsInstance.CreateUnitOther(1, merchantName, _mission.level, _mission.star, typeof(VSUnitAI_Merchant));
        // The start point is 300 units past the left edge plus the full offset. The end point is
        // 300 units past the right edge and keeps only the offset's Y, so all three merchants
        // finish at the same X but at different heights.
        Vector3 from = new Vector3(-VSConst.battleFieldHalfX - 300, genPosY, 0) + offset;
        Vector3 to = new Vector3(VSConst.battleFieldHalfX + 300, genPosY + offset.y, 0);
        merchant.SetMerchant(from, to, OnMerchantArrive, OnMerchantDead);

    }


}
