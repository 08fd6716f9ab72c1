/*
 * Collects the random quest list and the two major quests (mission and base level) behind one
 * interface, so that callers have a single place to report events, refresh and read quests. Each
 * event method loops over the random quests' controllers, which filter invalid or finished slots
 * themselves; only game wins also reach the major mission quest. randomList has no initializer and
 * is set by OnDataLoaded, so that call has to come before any event, Refresh or query method.
 * GetQuestList builds a sorted view into a reused list, so every call rebuilds the same instance
 * the previous caller received.
 */
using System;
using System.Collections.Generic;

public class DataNormalQuestList
{
    public DataRandomQuestList randomList;
    public DataMajorQuestMission majorMission = new DataMajorQuestMission();
    public DataMajorQuestBaseLevel majorBaseLevel = new DataMajorQuestBaseLevel();
    /// <summary>
    /// Cleared and refilled by every GetQuestList call, so a list returned earlier changes under
    /// its holder when the method runs again.
    /// </summary>
    private List<DataQuestBase> __allQuests = new List<DataQuestBase>();

    public DataNormalQuestList()
    {
    }

    /// <summary>
    /// Uses bool &amp;= rather than &amp;&amp;, so the base-level load still runs when the mission
    /// load fails; the result is true only when both loads succeed.
    /// </summary>
    public bool OnDataLoaded()
    {
        randomList = VSWorldData.randomQuests;
        bool loaded = true;
        loaded &= majorMission.LoadFromState();
        loaded &= majorBaseLevel.LoadFromState();
        return loaded;
    }

    /// <summary>
    /// The base-level major quest is not told about wins; its controller would return false for
    /// them anyway. Invalid random slots are skipped inside DtrlRandomQuest.OnGameWin.
    /// </summary>
    public void OnGameWin(VSGameMode gameMode, int diffcult, int missionId, int star, int winCount, List<IReward> loots)
    {
        for (int i = 0; i < randomList.list.Count; i++)
        {
            DataRandomQuest q = randomList.list[i];
            q.dtrl.OnGameWin(gameMode, diffcult, missionId, star, winCount, loots);
        }

        majorMission.dtrl.OnGameWin(gameMode, diffcult, missionId, star, winCount, loots);
    }

    /// <summary>
    /// Purchases, account use, fuel, item use, item get and driver creation reach only the random
    /// quests, not either major quest.
    /// </summary>
    public void OnShopPurchase(string name, int count)
    {
        for (int i = 0; i < randomList.list.Count; i++)
        {
            DataRandomQuest q = randomList.list[i];
            q.dtrl.OnShopPurchase(name, count);
        }
    }

    public void OnAccountUse(string name, int count)
    {
        for (int i = 0; i < randomList.list.Count; i++)
        {
            DataRandomQuest q = randomList.list[i];
            q.dtrl.OnAccountUse(name, count);
        }
    }

    public void OnFuelUse(int count)
    {
        for (int i = 0; i < randomList.list.Count; i++)
        {
            DataRandomQuest q = randomList.list[i];
            q.dtrl.OnFuelUse(count);
        }
    }

    /// <summary>
    /// Forwards to OnPlayerItemUse on each controller, the name the controllers use for this event.
    /// </summary>
    public void OnItemUse(string name, int count)
    {
        for (int i = 0; i < randomList.list.Count; i++)
        {
            DataRandomQuest q = randomList.list[i];
            q.dtrl.OnPlayerItemUse(name, count);
        }
    }

    public void OnDriverCreate(string name, int count)
    {
        for (int i = 0; i < randomList.list.Count; i++)
        {
            DataRandomQuest q = randomList.list[i];
            q.dtrl.OnDriverCreate(name, count);
        }
    }

    public void OnItemGet(string name, int count)
    {
        for (int i = 0; i < randomList.list.Count; i++)
        {
            DataRandomQuest q = randomList.list[i];
            q.dtrl.OnPlayerItemGet(name, count);
        }
    }

    /// <summary>
    /// Refreshes only the base-level major quest, which moves to progress 1 once the player base
    /// level reaches the quest's level.
    /// </summary>
    public void CheckBaseLevel()
    {
        DataMajorQuestBaseLevel majorBaseLevel = this.majorBaseLevel;
        majorBaseLevel.dtrl.Refresh();
    }

    /// <summary>
    /// The random list goes first, and it may request new random quests through RefreshList; the
    /// base-level quest is refreshed before the mission quest.
    /// </summary>
    public void Refresh()
    {
        randomList.Refresh();
        DataMajorQuestBaseLevel majorBaseLevel = this.majorBaseLevel;
        majorBaseLevel.dtrl.Refresh();
        DataMajorQuestMission majorMission = this.majorMission;
        majorMission.dtrl.Refresh();
    }

    /// <summary>
    /// Unclaimed major quests and valid random quests go into the list. A claimed major quest is
    /// one with no follow-up quest, so it drops out.
    /// </summary>
    public List<DataQuestBase> GetQuestList()
    {
        __allQuests.Clear();

        if (!majorBaseLevel.claimed)
        {
            __allQuests.Add(majorBaseLevel);
        }

        if (!majorMission.claimed)
        {
            __allQuests.Add(majorMission);
        }

        randomList.list.ForEach(delegate (DataRandomQuest i) {
            if (i.isValid)
            {
                __allQuests.Add(i);
            }
            return;
        });

        // Lower ranks sort first: complete and major is -3, complete random is -2, incomplete
        // major is -1 and incomplete random is 0. List.Sort is not stable, so the order within one
        // rank is not fixed.
        __allQuests.Sort(delegate(DataQuestBase a, DataQuestBase b) {
            int rankA = 0;
            if (a.isComplete)
            {
                rankA -= 2;
            }
            if (a.isMajor)
            {
                rankA -= 1;
            }
            int rankB = 0;
            if (b.isComplete)
            {
                rankB -= 2;
            }
            if (b.isMajor)
            {
                rankB -= 1;
            }
            return rankA.CompareTo(rankB);
        });

        return __allQuests;
    }

    /// <summary>
    /// Random slots are tested for isValid but not claimed, because AS_Claim marks a claimed slot
    /// invalid. Major quests need the explicit claimed test because they stay in place after a
    /// claim.
    /// </summary>
    public bool HasQuestComplete()
    {
        for (int i = 0; i < randomList.list.Count; i++)
        {
            if (randomList.list[i].isValid && randomList.list[i].isComplete)
            {
                return true;
            }
        }

        if (majorMission.isComplete && !majorMission.claimed)
        {
            return true;
        }

        if (majorBaseLevel.isComplete && !majorBaseLevel.claimed)
        {
            return true;
        }

        return false;
    }
}
