/*
 * Drives a daily quest. Each event handler skips a finished quest, asks the quest's info how much
 * the event counts, caps the new total at info.count and passes it to DataAPI.DailyQuest_Progress
 * instead of setting progress itself. A handler returns true only when it reported progress. Claim
 * builds one reward per info reward, passes them to DataAPI.DailyQuest_Claim and then may schedule
 * a base level-up check.
 */
using WelveNo;
using System.Collections.Generic;

public class DtrlDailyQuest : DtrlQuest
{
    private DataDailyQuest data;

    public DtrlDailyQuest(DataDailyQuest data)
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
    /// Example: with count 5 and progress 3, a GameWinCheck gain of 4 gives 7, capped to 5. A gain
    /// of zero or less reports nothing and returns false.
    /// </summary>
    public override bool OnGameWin(VSGameMode gameMode, int diffcult, int missionId, int star, int winCount, List<IReward> loots)
    {
        if (data.progress >= data.info.count)
        {
            return false;
        }

        int progressAdd = data.info.GameWinCheck(gameMode, diffcult, missionId, star, winCount, loots);
        if (progressAdd > 0)
        {
            int val = progressAdd + data.progress;
            if (val > data.info.count)
            {
                val = data.info.count;
            }

            DataAPI.DailyQuest_Progress(data, val);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same cap-and-report steps, with the gain taken from ShopPurchaseCheck for the item name and
    /// count bought.
    /// </summary>
    public override bool OnShopPurchase(string name, int count)
    {
        if (data.progress >= data.info.count)
        {
            return false;
        }

        int progressAdd = data.info.ShopPurchaseCheck(name, count);
        if (progressAdd > 0)
        {
            int val = progressAdd + data.progress;
            if (val > data.info.count)
            {
                val = data.info.count;
            }

            DataAPI.DailyQuest_Progress(data, val);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Gain comes from AccountUseCheck; a finished quest returns false before the check runs.
    /// </summary>
    public override bool OnAccountUse(string name, int count)
    {
        if (data.progress >= data.info.count)
        {
            return false;
        }

        int progressAdd = data.info.AccountUseCheck(name, count);
        if (progressAdd > 0)
        {
            int val = progressAdd + data.progress;
            if (val > data.info.count)
            {
                val = data.info.count;
            }

            DataAPI.DailyQuest_Progress(data, val);
            return true;
        }
        return false;
    }

    /// <summary>
    /// FuelUseCheck receives only the amount; there is no name to match.
    /// </summary>
    public override bool OnFuelUse(int count)
    {
        if (data.progress >= data.info.count)
        {
            return false;
        }

        int progressAdd = data.info.FuelUseCheck(count);
        if (progressAdd > 0)
        {
            int val = progressAdd + data.progress;
            if (val > data.info.count)
            {
                val = data.info.count;
            }

            DataAPI.DailyQuest_Progress(data, val);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Gain comes from PlayerItemUseCheck; the new total is reported through DailyQuest_Progress
    /// rather than written here.
    /// </summary>
    public override bool OnPlayerItemUse(string name, int count)
    {
        if (data.progress >= data.info.count)
        {
            return false;
        }

        int progressAdd = data.info.PlayerItemUseCheck(name, count);
        if (progressAdd > 0)
        {
            int val = progressAdd + data.progress;
            if (val > data.info.count)
            {
                val = data.info.count;
            }

            DataAPI.DailyQuest_Progress(data, val);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Gain comes from PlayerItemGetCheck, with the same cap at info.count.
    /// </summary>
    public override bool OnPlayerItemGet(string name, int count)
    {
        if (data.progress >= data.info.count)
        {
            return false;
        }

        int progressAdd = data.info.PlayerItemGetCheck(name, count);
        if (progressAdd > 0)
        {
            int val = progressAdd + data.progress;
            if (val > data.info.count)
            {
                val = data.info.count;
            }

            DataAPI.DailyQuest_Progress(data, val);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Gain comes from DriverCreateCheck for the driver name and count.
    /// </summary>
    public override bool OnDriverCreate(string name, int count)
    {
        if (data.progress >= data.info.count)
        {
            return false;
        }

        int progressAdd = data.info.DriverCreateCheck(name, count);
        if (progressAdd > 0)
        {
            int val = progressAdd + data.progress;
            if (val > data.info.count)
            {
                val = data.info.count;
            }

            DataAPI.DailyQuest_Progress(data, val);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Gated only on completion, with no test of the claimed flag here. TP_Check runs on the quest
    /// and its info before the rewards are built from info.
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
        for (int i = 0; i < data.info.rewards.Count; i++)
        {
            rewardsGet.Add(RewardFactory.CreateFromQuest(data.info.rewards[i]));
        }
        DataAPI.DailyQuest_Claim(data, rewardsGet);
        CheckBaseLevelUp();
        return true;
    }

    /// <summary>
    /// Refresh has no event of its own; it applies MissionPassCheck's gain with the same cap and
    /// reports through DailyQuest_Progress.
    /// </summary>
    public override bool Refresh()
    {
        if (data.progress >= data.info.count)
        {
            return false;
        }

        int progressAdd = data.info.MissionPassCheck();
        if (progressAdd > 0)
        {
            int val = progressAdd + data.progress;
            if (val > data.info.count)
            {
                val = data.info.count;
            }

            DataAPI.DailyQuest_Progress(data, val);
            return true;
        }

        return false;
    }
}
