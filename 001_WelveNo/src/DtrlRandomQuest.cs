/*
 * Drives one random quest slot with the same steps as the daily controller: skip, ask info for a
 * gain, cap at info.count, report. Every handler also skips invalid slots, and it reports through
 * DataAPI.RandomQuest_Progress. Claim requires a valid, complete slot, sends the claim, asks the
 * shared random list to refill and then may schedule the base level-up check.
 */
using WelveNo;
using System.Collections.Generic;

public class DtrlRandomQuest : DtrlQuest
{
    private DataRandomQuest data;

    public DtrlRandomQuest(DataRandomQuest data)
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

    public override bool OnGameWin(VSGameMode gameMode, int diffcult, int missionId, int star, int winCount, List<IReward> loots)
    {
        // isValid is tested first, and the || stops there, because an invalid slot read from JSON
        // has null info and reading info.count would fail.
        if (!data.isValid || data.progress >= data.info.count)
        {
            return false;
        }

        // Example: with count 10 and progress 8, a gain of 5 is reported as 10, not 13.
        int progressGain = data.info.GameWinCheck(gameMode, diffcult, missionId, star, winCount, loots);
        if (progressGain > 0)
        {
            int progress = progressGain + data.progress;
            if (progress > data.info.count)
            {
                progress = data.info.count;
            }

            DataAPI.RandomQuest_Progress(data, progress);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Gain comes from ShopPurchaseCheck; purchases only count for valid, unfinished slots.
    /// </summary>
    public override bool OnShopPurchase(string name, int count)
    {
        if (!data.isValid || data.progress >= data.info.count)
        {
            return false;
        }

        int progressGain = data.info.ShopPurchaseCheck(name, count);
        if (progressGain > 0)
        {
            int progress = progressGain + data.progress;
            if (progress > data.info.count)
            {
                progress = data.info.count;
            }

            DataAPI.RandomQuest_Progress(data, progress);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Gain comes from AccountUseCheck, with the same guard and cap.
    /// </summary>
    public override bool OnAccountUse(string name, int count)
    {
        if (!data.isValid || data.progress >= data.info.count)
        {
            return false;
        }

        int progressGain = data.info.AccountUseCheck(name, count);
        if (progressGain > 0)
        {
            int progress = progressGain + data.progress;
            if (progress > data.info.count)
            {
                progress = data.info.count;
            }

            DataAPI.RandomQuest_Progress(data, progress);
            return true;
        }
        return false;
    }

    /// <summary>
    /// FuelUseCheck receives only the amount used.
    /// </summary>
    public override bool OnFuelUse(int count)
    {
        if (!data.isValid || data.progress >= data.info.count)
        {
            return false;
        }

        int progressGain = data.info.FuelUseCheck(count);
        if (progressGain > 0)
        {
            int progress = progressGain + data.progress;
            if (progress > data.info.count)
            {
                progress = data.info.count;
            }

            DataAPI.RandomQuest_Progress(data, progress);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Gain comes from PlayerItemUseCheck; the capped total goes to RandomQuest_Progress.
    /// </summary>
    public override bool OnPlayerItemUse(string name, int count)
    {
        if (!data.isValid || data.progress >= data.info.count)
        {
            return false;
        }

        int progressGain = data.info.PlayerItemUseCheck(name, count);
        if (progressGain > 0)
        {
            int progress = progressGain + data.progress;
            if (progress > data.info.count)
            {
                progress = data.info.count;
            }

            DataAPI.RandomQuest_Progress(data, progress);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Gain comes from PlayerItemGetCheck, with the same validity guard.
    /// </summary>
    public override bool OnPlayerItemGet(string name, int count)
    {
        if (!data.isValid || data.progress >= data.info.count)
        {
            return false;
        }

        int progressGain = data.info.PlayerItemGetCheck(name, count);
        if (progressGain > 0)
        {
            int progress = progressGain + data.progress;
            if (progress > data.info.count)
            {
                progress = data.info.count;
            }

            DataAPI.RandomQuest_Progress(data, progress);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Gain comes from DriverCreateCheck for the driver name and count.
    /// </summary>
    public override bool OnDriverCreate(string name, int count)
    {
        if (!data.isValid || data.progress >= data.info.count)
        {
            return false;
        }

        int progressGain = data.info.DriverCreateCheck(name, count);
        if (progressGain > 0)
        {
            int progress = progressGain + data.progress;
            if (progress > data.info.count)
            {
                progress = data.info.count;
            }

            DataAPI.RandomQuest_Progress(data, progress);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Applies MissionPassCheck's gain, which needs no event; DataRandomQuestList.Refresh calls
    /// this for each slot.
    /// </summary>
    public override bool Refresh()
    {
        if (!data.isValid || data.progress >= data.info.count)
        {
            return false;
        }

        int progressGain = data.info.MissionPassCheck();
        if (progressGain > 0)
        {
            int progress = progressGain + data.progress;
            if (progress > data.info.count)
            {
                progress = data.info.count;
            }

            DataAPI.RandomQuest_Progress(data, progress);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Uses base.isComplete plus the validity check, so an invalid or unfinished slot returns false
    /// with rewardsGet left null.
    /// </summary>
    public override bool Claim(out List<IReward> rewardsGet)
    {
        rewardsGet = null;
        if (!base.isComplete || !data.isValid)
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
        DataAPI.RandomQuest_Claim(data, rewardsGet);
        // Runs after the claim is sent, through the shared VSWorldData list rather than one held
        // here, so a slot freed by the claim can be filled again.
        VSWorldData.normalQuests.randomList.RefreshList();
        CheckBaseLevelUp();
        return true;
    }
}
