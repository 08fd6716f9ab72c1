/*
 * Drives the major quest tied to the player base level. Every gameplay event returns false;
 * Refresh sets progress to 1 once WorldData.playerBase.level reaches info.paramInt, and after a
 * claim it moves to the next level's quest. State is stored as "paramInt,progress,flag" under
 * "MajorQuestBaseLevel", with flag 1 when claimed. When no next quest exists, the quest stays
 * claimed.
 */
using WelveNo;
using System.Collections.Generic;

public class DtrlMajorQuestBaseLevel : DtrlQuest
{
    private DataMajorQuestBaseLevel data;

    public DtrlMajorQuestBaseLevel(DataMajorQuestBaseLevel data)
    {
        this.data = data;
    }

    protected override DataQuestBase dataQuest
    {
        get
        {
            return data;
        }
    }

    /// <summary>
    /// Wins never move this quest; only Refresh changes its progress.
    /// </summary>
    public override bool OnGameWin(VSGameMode gameMode, int diffcult, int missionId, int star, int winCount, List<IReward> loots)
    {
        return false;
    }

    public override bool Refresh()
    {
        int baseLevel;
        string valueStr;
        // Progress here is only ever 0 or 1. Example: with paramInt 5 and base level 6, progress
        // goes 0 to 1 and "5,1,0" is stored.
        if (WorldData.playerBase.level >= data.info.paramInt && data.progress == 0 && !data.claimed)
        {
            data.progress = 1;
            valueStr = string.Concat(new object[] { data.info.paramInt, ",", data.progress, ",", !data.claimed ? "0" : "1" });
            DataAPI.PlayerStates_SetStrOne("MajorQuestBaseLevel", valueStr);
            return true;
        }

        // A claimed quest moves to level paramInt+1 if that is within PlayerBaseMaxLevel and
        // GetBaseLevel has a quest for it; otherwise it stays claimed and the method returns
        // false.
        if (data.claimed)
        {
            baseLevel = data.info.paramInt + 1;
            if (baseLevel <= (int)ConfigCommon._.PlayerBaseMaxLevel)
            {
                InfoQuest info = InfoMajorQuestList.GetBaseLevel(baseLevel);
                if (info != null)
                {
                    data.claimed = false;
                    data.progress = 0;
                    data.info = info;
                    valueStr = string.Concat(new object[] { data.info.paramInt, ",", data.progress, ",", !data.claimed ? "0" : "1" });
                    DataAPI.PlayerStates_SetStrOne("MajorQuestBaseLevel", valueStr);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Builds the rewards, then advances as Refresh does. The stored string describes the state
    /// after advancing, and it goes with the rewards in one Quest_ClaimMajor call.
    /// </summary>
    public override bool Claim(out List<IReward> rewardsGet)
    {
        rewardsGet = null;
        if (!isComplete)
        {
            return false;
        }
        data.TP_Check();
        data.info.TP_Check(false);
        rewardsGet = new List<IReward>();
        int i;
        for (i = 0; i < data.info.rewards.Count; i++)
        {
            rewardsGet.Add(RewardFactory.CreateFromQuest(data.info.rewards[i]));
        }
        CheckBaseLevelUp();

        int baseLevel = data.info.paramInt + 1;
        if (baseLevel <= (int)ConfigCommon._.PlayerBaseMaxLevel)
        {
            InfoQuest info = InfoMajorQuestList.GetBaseLevel(baseLevel);
            if (info != null)
            {
                data.claimed = false;
                data.progress = 0;
                data.info = info;
            }
            else
            {
                data.claimed = true;
            }
        }
        else
        {
            data.claimed = true;
        }

        // Example: claiming level 5 when level 6 exists stores "6,0,0"; with no next quest it
        // keeps paramInt 5 and the old progress, with flag 1.
        string valueStr = string.Concat(new object[] { data.info.paramInt, ",", data.progress, ",", !data.claimed ? "0" : "1" });
        DataAPI.Quest_ClaimMajor(rewardsGet, "MajorQuestBaseLevel", valueStr);
        return true;
    }

    public override bool OnShopPurchase(string name, int count)
    {
        return false;
    }

    public override bool OnAccountUse(string name, int count)
    {
        return false;
    }

    public override bool OnFuelUse(int count)
    {
        return false;
    }

    public override bool OnPlayerItemUse(string name, int count)
    {
        return false;
    }

    public override bool OnPlayerItemGet(string name, int count)
    {
        return false;
    }

    public override bool OnDriverCreate(string name, int count)
    {
        return false;
    }
}
