/*
 * Base for quest controllers. Each subclass exposes its data through dataQuest and implements the
 * event handlers, Refresh and Claim, each returning true when it changed or reported something.
 * The base supplies the shared completion test and a delayed base level-up check that the Claim
 * implementations call.
 */
using System.Collections.Generic;
using DG.Tweening;

public abstract class DtrlQuest
{
    protected abstract DataQuestBase dataQuest { get; }

    /// <summary>
    /// Same rule as DataQuestBase.isComplete, read through the subclass's data.
    /// </summary>
    public bool isComplete
    {
        get
        {
            return this.dataQuest.progress >= this.dataQuest.info.count;
        }
    }

    public abstract bool OnGameWin(VSGameMode gameMode, int diffcult, int missionId, int star, int winCount, List<IReward> loots);

    public abstract bool Refresh();

    public abstract bool Claim(out List<IReward> rewardsGet);

    public abstract bool OnShopPurchase(string name, int count);

    public abstract bool OnAccountUse(string name, int count);

    public abstract bool OnFuelUse(int count);

    public abstract bool OnPlayerItemUse(string name, int count);

    public abstract bool OnPlayerItemGet(string name, int count);

    public abstract bool OnDriverCreate(string name, int count);

    /// <summary>
    /// Runs only when one of the quest's rewards has clazz PlayerBaseExp. DOVirtual.DelayedCall
    /// then calls playerBase.CheckLevelUp 0.5 s later; the true argument and SetUpdate(true) make
    /// the delay ignore the time scale, so it runs even while the game is paused.
    /// </summary>
    protected void CheckBaseLevelUp()
    {
        if (this.dataQuest.info.rewards.Find(i => i.clazz == RewardClazz.PlayerBaseExp) != null)
        {
            DOVirtual.DelayedCall(0.5f, delegate
            {
                VSWorldData.playerBase.CheckLevelUp();
            }, true).SetUpdate(true);
        }
    }
}
