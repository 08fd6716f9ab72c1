/*
 * Keeps the random quest slots taken from a server response and tops up the number of valid ones
 * to ConfigQuest._.RandomQuestCount. Quest progress and claims are written into request JSON by
 * the AS_ methods, and DP_Save writes slots as JSON. The AS_ methods change the quest in memory
 * and also add fields describing the old and new values, so both happen together. Refresh drives
 * each slot's controller before refilling the list.
 */
using WelveNo;
using System;
using System.Collections.Generic;
using UnityEngine;

public class DataRandomQuestList
{
    /// <summary>
    /// Response key read by FillDataFromRsp; DP_Save writes the same text as a literal.
    /// </summary>
    public const string dataTarget = "randomQuests";
    public List<DataRandomQuest> list = new List<DataRandomQuest>();
    /// <summary>
    /// Starts as the no-init sentinel, so the first Refresh always calls RefreshList.
    /// </summary>
    public DateTime refreshTime = CibaDateTime.NO_INIT_DATETIME;

    public DataRandomQuestList()
    {
    }

    public int validCount
    {
        get
        {
            int validQuestCount = 0;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].isValid)
                {
                    validQuestCount++;
                }
            }
            return validQuestCount;
        }
    }

    public bool HasQuest(QuestType type)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].isValid && list[i].info != null && list[i].info.quest == type)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// A response without the key leaves the list as it was. With the key, the list is replaced
    /// entirely. Any exception while parsing empties the list and reports a parse error. An empty
    /// array is reported as an error too, but the list stays empty.
    /// </summary>
    public void FillDataFromRsp(CibaRequest require)
    {
        try
        {
            if (!require.dataRsp.HasField(dataTarget))
            {
                return;
            }

            list.Clear();
            JSONObject jsonobject = require.dataRsp[dataTarget];
            for (int i = 0; i < jsonobject.Count; i++)
            {
                DataRandomQuest item = new DataRandomQuest(jsonobject[i]);
                list.Add(item);
            }

            if (list.Count == 0)
            {
                GameClient.SetRspDataParseError("DataRandomQuestList.FillDataFromRsp", require, "length==0");
            }
        }
        catch (Exception ex)
        {
            list.Clear();
            GameClient.SetRspDataParseError("DataRandomQuestList.FillDataFromRsp", require, ex.Message, ex.StackTrace);
        }
    }

    /// <summary>
    /// Each pass takes the first invalid slot and asks NewRandom to fill it; the loop ends when
    /// validCount reaches the target or NewRandom returns false. Example: with a target of 3 and
    /// one valid slot, two successful calls add two slots, and one RandomQuest_Refresh request
    /// carries both.
    /// </summary>
    public void RefreshList()
    {
        // This local shadows the field, which is why the slots are searched through this.list.
        List<DataRandomQuest> list = new List<DataRandomQuest>();
        while (validCount < (int)ConfigQuest._.RandomQuestCount)
        {
            DataRandomQuest item = this.list.Find(i => !i.isValid);
            if (RandomQuestCreate.NewRandom(item))
            {
                list.Add(item);
                continue;
            }

            break;
        }
        if (list.Count > 0)
        {
            DataAPI.RandomQuest_Refresh(list);
        }
    }

    public void Refresh()
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].dtrl.Refresh();
        }

        // Refills when refreshTime was never set, or when the network time is more than 3 seconds
        // past it.
        if (CibaDateTime.IsNoInitTime(refreshTime) || (CibaNetworkTime.time - refreshTime).TotalSeconds > 3.0)
        {
            RefreshList();
        }
    }

    /// <summary>
    /// "old" is recorded before progress is assigned, so it holds the previous value; swapping
    /// these lines would send the new value twice.
    /// </summary>
    public void AS_Progress(DataRandomQuest quest, int progress, JSONObject reqData)
    {
        JSONObject jsonobject = JSONObject.obj;
        reqData.AddField("randomQuestProgress", jsonobject);
        jsonobject.AddField("old", quest.progress);
        quest.progress = progress;
        jsonobject.AddField("id", quest.id);
        jsonobject.AddField("p", progress);
    }

    /// <summary>
    /// Refuses a quest that is unfinished or already invalid. Marking it invalid after claiming
    /// frees the slot for RefreshList and removes it from GetQuestList.
    /// </summary>
    public bool AS_Claim(DataRandomQuest quest, JSONObject reqData)
    {
        if (quest.progress < quest.info.count || !quest.isValid)
        {
            Debug.LogError("DataRandomQuest.Claim: Exception to data control");
            return false;
        }

        JSONObject jsonobject = JSONObject.obj;
        reqData.AddField("randomQuestClaim", jsonobject);
        jsonobject.AddField("oldp", quest.progress);
        jsonobject.AddField("oldc", quest.claimed);
        jsonobject.AddField("id", quest.id);
        quest.claimed = true;
        quest.isValid = false;
        return true;
    }

    /// <summary>
    /// Appends to an existing "randomQuests" array, or creates one, so repeated calls on the same
    /// data add up in a single array.
    /// </summary>
    public void DP_Save(List<DataRandomQuest> quests, JSONObject data)
    {
        JSONObject jsonobject = data.GetField("randomQuests");
        if (jsonobject == null)
        {
            jsonobject = JSONObject.arr;
            data.AddField("randomQuests", jsonobject);
        }

        for (int i = 0; i < quests.Count; i++)
        {
            jsonobject.Add(quests[i].ToJson());
        }
    }

    /// <summary>
    /// Writes the same "randomQuestProgress" field as AS_Progress, so both fill the same entry in
    /// reqData.
    /// </summary>
    public void AS_ProgressRewardClaim(DataRandomQuest quest, int progress, JSONObject reqData)
    {
        JSONObject jsonobject = JSONObject.obj;
        reqData.AddField("randomQuestProgress", jsonobject);
        jsonobject.AddField("old", quest.progress);
        quest.progress = progress;
        jsonobject.AddField("id", quest.id);
        jsonobject.AddField("p", progress);
    }
}
