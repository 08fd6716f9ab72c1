/*
 * Fills a DataRandomQuest slot with a newly generated random quest. NewRandom first refuses when
 * early progress already has enough valid quests, then prefers a three-star quest if none is
 * active, and otherwise draws a quest type from those not yet present. _NewRandom resets the slot,
 * stores difficulty, mission and template id, rolls rewards through _GenTemplateParamReward, then
 * applies the parameters to the info and marks the quest valid.
 */
using UnityEngine;

public class RandomQuestCreate
{


    public static bool NewRandom (DataRandomQuest dataQuest)
    {
        DataRandomQuestList questList = VSWorldData.randomQuests;
        int passDiffcult, passMissionId;
        int finalMaxDiffcult, finalMaxMissionId;
        bool pass = VSWorldData.missionPass.GetMaxPass(out passDiffcult, out passMissionId, out finalMaxDiffcult, out finalMaxMissionId, 5);
        // On difficulty 0 the number of valid quests is capped by progress. For example,
        // passMissionId 2 allows none, 7 allows one, 12 allows two, and above 15 there is no cap.
        if (pass && passDiffcult == 0)
        {
            if (passMissionId <= 3)
            {
                return false;
            }
            if (passMissionId <= 9 && questList.validCount >= 1)
            {
                return false;
            }
            if (passMissionId <= 15 && questList.validCount >= 2)
            {
                return false;
            }
        }

        // Mission ids are converted with GetFinalMission here, and _NewRandom converts them again.
        finalMaxMissionId = VSUtils.GetFinalMission(finalMaxMissionId);
        passMissionId = VSUtils.GetFinalMission(passMissionId);
        // Only one valid three-star quest is kept at a time. When there is none and a mission
        // lacking three stars exists, that quest is created at once and the weighted draw is
        // skipped.
        int index3Star = questList.list.FindIndex(q => q.isValid && q.info.quest == QuestType.Mission3Star);
        if (index3Star < 0)
        {
            int diffcult, missionId;
            bool find3Star = VSWorldData.missionPass.GetFirstNo3Star(out diffcult, out missionId);
            if (find3Star)
            {
                missionId = VSUtils.GetFinalMission(missionId);
                return _NewRandom(QuestType.Mission3Star, dataQuest, diffcult, missionId);
            }
        }

        CibaWeightEvent<QuestType> eventProb = new CibaWeightEvent<QuestType>();
        // Mission quest types are offered only when GetMaxPass returned true. MissionBattleWin
        // gets weight 3 and the loot types weight 2, so it is drawn most often among these.
        if (pass)
        {
            if (!questList.HasQuest(QuestType.AnyMissionBattleWin))
                eventProb.AddEvent(QuestType.AnyMissionBattleWin);
            if (!questList.HasQuest(QuestType.MissionBattleWin))
                eventProb.AddEvent(QuestType.MissionBattleWin, 3);
            if (!questList.HasQuest(QuestType.MissionBattleLoot))
                eventProb.AddEvent(QuestType.MissionBattleLoot, 2);
            if (!questList.HasQuest(QuestType.AnyBattleLoot))
                eventProb.AddEvent(QuestType.AnyBattleLoot, 2);
        }
        if (VSWorldData.missionPass.IsEndlessModeOpen() && !questList.HasQuest(QuestType.EndlessBattleWin))
            eventProb.AddEvent(QuestType.EndlessBattleWin);
        if (VSWorldData.missionPass.IsPirateModeOpen() && !questList.HasQuest(QuestType.PirateBattleWin))
            eventProb.AddEvent(QuestType.PirateBattleWin);
        // Falls back to AnyMissionBattleWin when every type is already active, so Get always has
        // an entry to return.
        if (eventProb.Count == 0)
            eventProb.AddEvent(QuestType.AnyMissionBattleWin);

        QuestType type = eventProb.Get();
        // Only the mission-bound types keep the difficulty and mission. Every other type is
        // created with 0 for both.
        if (type != QuestType.MissionBattleWin && type != QuestType.MissionBattleLoot)
        {
            finalMaxDiffcult = 0;
            finalMaxMissionId = 0;
        }
        return _NewRandom(type, dataQuest, finalMaxDiffcult, finalMaxMissionId);
    }

    /// <summary>
    /// Rolls each template reward into the r1, r2 and r3 slots by its index.
    /// </summary>
    static void _GenTemplateParamReward(DataRandomQuest dataQuest, InfoRandomQuestTemplate info)
    {
        for (int i = 0; i < info.rewards.Count; i++)
        {
            int count = 0;
            int quality = 0;
            string name = string.Empty;
            // An unhandled reward class, or an Account reward not named "Money", leaves count 0,
            // quality 0 and an empty name in its slot.
            switch (info.rewards[i].clazz)
            {
                case RewardClazz.PlayerBaseExp:
                    {
                        count = ConfigQuest.inst.RandomQuestPlayerBaseExpReward.Get(WorldData.playerBase.level);
                    }
                    break;
                case RewardClazz.Account:
                    {
                        if (info.rewards[i].name == "Money")
                        {
                            count = ConfigQuest.inst.RandomQuestMoneyReward.Get(WorldData.playerBase.level);
                        }
                    }
                    break;
                case RewardClazz.Blueprint:
                    {
                        quality = ConfigQuest.RandomGet_BlueprintDropQuality();
                        count = ConfigBlueprintRandom.RandomGet_RewardCount(quality, ConfigCLevel.GetRandom_RandomQuest());
                        name = InfoGenericUnitResearch.weAllRandom.Get();
                    }
                    break;
                case RewardClazz.Part:
                    {
                        quality = ConfigQuest.RandomGet_PartDropQuality();
                        name = PartRandom.Pick(quality);
                        count = 1;
                    }
                    break;
            }

            if (i == 0)
            {
                dataQuest.templateParam.r1a = count;
                dataQuest.templateParam.r1q = quality;
                dataQuest.templateParam.r1n = name;
            }
            else if (i == 1)
            {
                dataQuest.templateParam.r2a = count;
                dataQuest.templateParam.r2q = quality;
                dataQuest.templateParam.r2n = name;
            }
            else if (i == 2)
            {
                dataQuest.templateParam.r3a = count;
                dataQuest.templateParam.r3q = quality;
                dataQuest.templateParam.r3n = name;
            }
            else
            {
                CibaLog.Error("RandomQuestTemplate rewards count must be less then 4");
            }
        }
    }


    static bool _NewRandom (QuestType questType, DataRandomQuest dataQuest, int diffcult, int missionId)
    {
        // Clearing first keeps no parameters from the quest that held this slot before.
        dataQuest.Clear();
        missionId = VSUtils.GetFinalMission(missionId);
        InfoRandomQuestTemplate template = InfoRandomQuestTemplateList.GetTemplate(questType);
        dataQuest.info = template;
        dataQuest.templateParam.diffcult = diffcult;
        dataQuest.templateParam.missionId = missionId;
        dataQuest.templateParam.templateId = template.templatetId;
        // Rewards must be rolled before ApplyTemplateParamToInfo so the info reflects them;
        // isValid is set last and the method always returns true.
        _GenTemplateParamReward(dataQuest, template);
        dataQuest.ApplyTemplateParamToInfo();
        dataQuest.isValid = true;
        return true;
    }
}
