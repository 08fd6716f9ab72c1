/*
 * Drives the major mission quest. Wins add GameWinCheck gains and Refresh adds MissionPassCheck
 * gains, capped at info.count and written straight into data. Changes are saved through
 * DataAPI.PlayerStates_SetStrOne as "diffcult,missionId,progress,flag" under "MajorQuestMission".
 * After a claim the quest moves to the next mission at the same difficulty; if there is none it
 * stays claimed, and each later Refresh tries the move again. All other events return false.
 */
using System.Collections.Generic;

public class DtrlMajorQuestMission : DtrlQuest
{
    private DataMajorQuestMission data;

    public DtrlMajorQuestMission(DataMajorQuestMission data)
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
    /// Claimed branch: retries moving to the next mission. Unclaimed branch: adds mission-pass
    /// progress until the quest is finished.
    /// </summary>
    public override bool Refresh()
    {
        int progressGain;
        string valueStr;
        if (data.claimed)
        {
            // missionId is passed by ref and its value after the call is used for the lookup; the
            // difficulty is kept from the current quest.
            int missionId = data.info.missionId;
            int diffcult = data.info.diffcult;
            if (VSWorldData.missionPass.GetNextMission(ref missionId))
            {
                InfoQuest info = InfoMajorQuestList.GetMission(diffcult, missionId);
                if (info != null)
                {
                    data.claimed = false;
                    data.progress = 0;
                    data.info = info;
                    // The new quest is credited at once, so a mission already passed can make it
                    // complete straight away.
                    progressGain = data.info.MissionPassCheck();
                    data.progress += progressGain;
                    if (data.progress > data.info.count)
                    {
                        data.progress = data.info.count;
                    }

                    valueStr = string.Concat(new object[] { data.info.diffcult, ",", data.info.missionId, ",", data.progress, ",", !data.claimed ? "0" : "1" });
                    DataAPI.PlayerStates_SetStrOne("MajorQuestMission", valueStr);
                    return true;
                }
            }
        }
        else
        {
            // A finished, unclaimed quest is left for Claim. Otherwise the gain is added, and the
            // state is saved only when the gain is positive.
            if (data.progress >= data.info.count)
            {
                return false;
            }

            progressGain = data.info.MissionPassCheck();
            data.progress += progressGain;
            if (data.progress > data.info.count)
            {
                data.progress = data.info.count;
            }
            if (progressGain > 0)
            {
                valueStr = string.Concat(new object[] { data.info.diffcult, ",", data.info.missionId, ",", data.progress, ",", !data.claimed ? "0" : "1" });
                DataAPI.PlayerStates_SetStrOne("MajorQuestMission", valueStr);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Unlike the random and daily controllers, this one writes data.progress itself. Example: with
    /// count 3 and progress 2, a gain of 1 gives 3, and "d,m,3,0" is saved.
    /// </summary>
    public override bool OnGameWin(VSGameMode gameMode, int diffcult, int missionId, int star, int winCount, List<IReward> loots)
    {
        if (data.progress >= data.info.count)
        {
            return false;
        }

        int progressGain = data.info.GameWinCheck(gameMode, diffcult, missionId, star, winCount, loots);
        data.progress += progressGain;
        if (data.progress > data.info.count)
        {
            data.progress = data.info.count;
        }

        if (progressGain > 0)
        {
            string valueStr = string.Concat(new object[] { data.info.diffcult, ",", data.info.missionId, ",", data.progress, ",", !data.claimed ? "0" : "1" });
            DataAPI.PlayerStates_SetStrOne("MajorQuestMission", valueStr);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Rewards are built and the level-up check scheduled before the quest moves on, so both use
    /// the claimed quest's info.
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
        float missionCLevel = ConfigCLevel.Get_MissionCLevel(data.info.missionId, data.info.diffcult);
        int i;
        for (i = 0; i < data.info.rewards.Count; i++)
        {
            rewardsGet.Add(RewardFactory.CreateFromQuest(data.info.rewards[i]));
        }

        CheckBaseLevelUp();

        int missionId = data.info.missionId;
        int diffcult = data.info.diffcult;
        // Same move as in Refresh; when no next mission or no quest is found, claimed stays true
        // and the old info remains.
        if (VSWorldData.missionPass.GetNextMission(ref missionId))
        {
            InfoQuest info = InfoMajorQuestList.GetMission(diffcult, missionId);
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

        // Only a quest that moved on is credited with mission-pass progress; the string then
        // describes the new quest and travels with the rewards in Quest_ClaimMajor.
        if (!data.claimed)
        {
            int progressGain = data.info.MissionPassCheck();
            data.progress += progressGain;
            if (data.progress > data.info.count)
            {
                data.progress = data.info.count;
            }
        }

        string valueStr = string.Concat(new object[] { data.info.diffcult, ",", data.info.missionId, ",", data.progress, ",", !data.claimed ? "0" : "1" });
        DataAPI.Quest_ClaimMajor(rewardsGet, "MajorQuestMission", valueStr);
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
