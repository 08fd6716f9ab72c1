/*
 * Keeps the player's daily quest list and the claim flags of the daily progress rewards.
 * FillDataFromRsp rebuilds the list from a server response, keeping only quests whose info is
 * found and ordering them by that info's sort value. OnDataLoaded reads the reward flags from a
 * player state string, then calls Check, which resets the flags when the stored daily quest time
 * is unset, in the future or a day or more old. The AS_ methods change local quest state and write
 * old and new values into a request object passed in, while the On* methods pass game events to
 * each quest's dtrl.
 */
using System;
using System.Collections.Generic;
using WelveNo;

/// <summary>
/// A daily quest whose constructor binds a DtrlDailyQuest to it; the list's Refresh and On* methods
/// reach the quest through that dtrl.
/// </summary>
public class DataDailyQuest : DataQuestBase
{
	public int id;

	public DataDailyQuest()
	{
		dtrl = new DtrlDailyQuest(this);
	}
}

public class DataDailyQuestList
{
	public const string dataTarget = "dailyQuests";

	List<DataDailyQuest> _list = new List<DataDailyQuest>();

	public DataDailyQuestList()
	{
	}

	/// <summary>
	/// Counts claimed quests, not merely finished ones; ProgressRewardClaim and HasQuestComplete
	/// compare reward thresholds against this count read through VSWorldData.dailyQuests.
	/// </summary>
	public int completeCount
	{
		get
		{
			int count = 0;
			for(int i=0; i<_list.Count; i++)
			{
				if(_list[i].claimed)
				{
					count ++;
				}
			}
			return count;
		}
	}
	public int totalCount { get { return _list.Count; } }

	public void FillDataFromRsp(WelveNo.CibaRequest require)
	{
		try
		{
			// Without a dailyQuests field the current list is left as it is; only a present field
			// replaces it.
			if(!require.dataRsp.HasField(dataTarget))
				return;
			
			_list.Clear();
			JSONObject dailyQuests = require.dataRsp[dataTarget];
			for(int i=0; i<dailyQuests.Count; i++)
			{
				DataDailyQuest q = new DataDailyQuest{
					id = (int)dailyQuests[i].GetField("id").n,
					progress = (int)dailyQuests[i].GetField("p").n,
					claimed = dailyQuests[i].GetField("c").b
				};
				q.info = InfoDailyQuestList.Get(q.id);
				// Quests whose id has no entry in InfoDailyQuestList are dropped without notice.
				if(q.info == null)
					continue;
				_list.Add(q);
				// Every quest added has a non-null info, checked above, so the comparer always
				// reads an info's sort value.
				_list.Sort((a, b) => ((InfoDailyQuest)a.info).sort.CompareTo(((InfoDailyQuest)b.info).sort));
			}
		}
		catch(Exception e)
		{	
			// Any parse exception empties the whole list instead of keeping the quests read so
			// far.
			_list.Clear();
			GameClient.SetRspDataParseError("DataDailyQuestList.FillDataFromRsp", require, e.Message, e.StackTrace);	
		}
	}

	// 每日任务信息进度奖励状态
	public const string stateDailyQuestProgressRewardClaim = "DailyQuestProgressRewardClaim";

	/// <summary>
	/// One flag per progress reward, "1" once claimed and "0" otherwise, indexed like
	/// InfoDailyQuestList.GetProgressRewards().
	/// </summary>
	List<string> _progressRewardClaimState;
	public bool OnDataLoaded()
	{
		try{
			DataPlayerState state = WorldData.states.Get(DataDailyQuestList.stateDailyQuestProgressRewardClaim);
			// Split on an empty string would give one empty entry, so an empty state becomes an
			// empty list.
			if(state.valueStr != string.Empty)
			{
				_progressRewardClaimState = new List<string>(state.valueStr.Split(','));
			}
			else
			{
				_progressRewardClaimState = new List<string>();
			}
		}catch(Exception e)
		{
			CibaLog.Error("DataDailyQuestList.OnDataLoaded: " + e.Message, e.StackTrace);
			return false;
		}
		// Pads with "0" until every configured reward has a flag; a stored "1" with three rewards
		// becomes 1,0,0. Extra stored entries stay.
		while(_progressRewardClaimState.Count < InfoDailyQuestList.GetProgressRewards().Count)
		{
			_progressRewardClaimState.Add("0");
		}
		// Check comes after the flag list exists, since Reset writes into it.
		Check();
		return true;
	}

	// 检查时间
	public void Check()
	{
		bool needReset = false;
		// Example: with dailyQuestTime at yesterday's midnight and network time at 08:00 today the
		// span is 32 hours, Days is 1 and a reset follows; at 23:59 yesterday Days would be 0.
		if(CibaDateTime.IsNoInitTime(VSWorldData.playerInfo.dailyQuestTime))
		{
			needReset = true;
		}
		if(VSWorldData.playerInfo.dailyQuestTime > CibaNetworkTime.time)
		{
			needReset = true;
		}
		if((CibaNetworkTime.time - VSWorldData.playerInfo.dailyQuestTime).Days > 0)
		{
			needReset = true;
		}
		if(needReset)
		{
			Reset();
		}
	}

	// 检查任务完成情况
	public void Refresh()
	{
		for(int i=0; i<_list.Count; i++)
		{
			_list[i].dtrl.Refresh();
		}
		Check();
	}

	public bool AS_Claim(DataDailyQuest quest, JSONObject reqData)
	{
		// Below the target count nothing is written to the request and the quest stays unclaimed.
		if(quest.progress < quest.info.count)
		{
			UnityEngine.Debug.LogError("DataDailyQuest.Claim: Exception to data control");
			return false;	
		}
		JSONObject jsonObj = JSONObject.obj;
		reqData.AddField("dailyQuestClaim", jsonObj);
		// Old progress and claimed go in before claimed is set, so the request carries the state
		// prior to the claim.
		jsonObj.AddField("oldp", quest.progress);
		jsonObj.AddField("oldc", quest.claimed);
		jsonObj.AddField("id", quest.id);
		quest.claimed = true;
		return true;
	}

	public void AS_Reset(JSONObject reqData)
	{
		// dailyQuestTime 需要从服务器反馈前更新
		reqData.AddField("oldDailyQuestTS", CibaDateTime.DateTimeToTimestamp(VSWorldData.playerInfo.dailyQuestTime));
		// Truncated to midnight of network time, so Check's day span counts from the start of the
		// day.
		VSWorldData.playerInfo.dailyQuestTime = CibaNetworkTime.time.Date;
		reqData.AddField("dailyQuestTS", CibaDateTime.DateTimeToTimestamp(VSWorldData.playerInfo.dailyQuestTime));
		// Quests go back to zero and unclaimed here; the reward flags are cleared by Reset
		// instead.
		for(int i=0; i<_list.Count; i++)
		{
			_list[i].progress = 0;
			_list[i].claimed = false;
		}
	}

	public void AS_Progress(DataDailyQuest quest, int progress, JSONObject reqData)
	{
		JSONObject jsonObj = JSONObject.obj;
		reqData.AddField("dailyQuestProgress", jsonObj);
		// The previous value is written before it is overwritten; the new progress is stored as
		// given.
		jsonObj.AddField("old", quest.progress);
		quest.progress = progress;
		jsonObj.AddField("id", quest.id);
		jsonObj.AddField("p", progress);
	}

	// 领取进度奖励
	public bool ProgressRewardClaim(int progressId, out List<IReward> rewards)
	{
		rewards = null;

		// An out-of-range progressId throws, since the flag list is indexed directly.
		if(_progressRewardClaimState[progressId] != "0")
		{
			return false;
		}
		InfoDailyProgressReward progressReward = InfoDailyQuestList.GetProgressRewards()[progressId];
		int completeCount = VSWorldData.dailyQuests.completeCount;
		List<InfoDailyProgressReward> dailyProgressRewards = InfoDailyQuestList.GetProgressRewards();
		// Example: a reward with count 3 and two claimed quests returns false with rewards still
		// null.
		if(completeCount < progressReward.count)
		{
			return false;
		}
		// The flag is set locally first, then the whole joined flag string is sent along with the
		// single reward built from the info.
		_progressRewardClaimState[progressId] = "1";
		string stateStr = string.Join(",", _progressRewardClaimState.ToArray());

		rewards = new List<IReward>();
		rewards.Add(RewardFactory.CreateFromQuest(progressReward.reward));

		DataAPI.DailyQuest_ProgressRewardClaim(rewards, stateDailyQuestProgressRewardClaim, stateStr);

		return true;
	}

	// 重置
	public void Reset()
	{
		for(int i=0; i<_progressRewardClaimState.Count; i++)
		{
			_progressRewardClaimState[i] = "0";
		}
		string stateStr = string.Join(",", _progressRewardClaimState.ToArray());

		// Sends the zeroed flags under the same state key that OnDataLoaded reads.
		DataAPI.DailyQuest_Reset(stateDailyQuestProgressRewardClaim, stateStr);
	}

	// 获取任务列表
	List<DataQuestBase> __allDailyQuests = new List<DataQuestBase>();
	public List<DataQuestBase> GetQuestList()
	{
		// The same list object is cleared and returned on each call, so an earlier result held by
		// a caller changes too.
		__allDailyQuests.Clear();
		foreach(DataDailyQuest v in _list)
		{
			if(v.claimed)
				continue;
			__allDailyQuests.Add(v);
		}
		// Completed quests get key -2 and others 0, so completed ones come first; List.Sort is not
		// stable, so ties may lose the sort order.
		__allDailyQuests.Sort((a, b) => {
			int slot1 = 0;
			if(a.isComplete)
				slot1 += -2;

			int slot2 = 0;
			if(b.isComplete)
				slot2 += -2;

			return slot1.CompareTo(slot2);
		});

		return __allDailyQuests;
	}

	public bool IsProgressRewardClaimed(int progressId)
	{
		return _progressRewardClaimState[progressId] == "1";
	}

	public bool HasQuestComplete()
	{
		// True for a finished but unclaimed quest, or for a progress reward whose count is reached
		// and whose flag is not "1".
		for(int i=0; i<_list.Count; i++)
		{
			if(_list[i].isComplete && !_list[i].claimed)
			{
				return true;
			}
		}
		int completeCount = VSWorldData.dailyQuests.completeCount;
		List<InfoDailyProgressReward> dailyProgressRewards = InfoDailyQuestList.GetProgressRewards();
		for(int i = 0; i < dailyProgressRewards.Count; i++)
		{
			InfoDailyProgressReward pr = dailyProgressRewards[i];
			if(completeCount >= pr.count && !VSWorldData.dailyQuests.IsProgressRewardClaimed(i))
			{
				return true;
			}
		}
		return false;
	}

	// -------- Quest Type API --------
	public void OnGameWin(VSGameMode gameMode, int diffcult, int missionId, int star, int winCount, List<IReward> loots)
	{
		// Each On* method forwards the event unchanged to every quest's controller; the list does
		// no filtering itself.
		foreach(DataDailyQuest q in _list)
		{
			q.dtrl.OnGameWin(gameMode, diffcult, missionId, star, winCount, loots);
		}
	}

	public void OnShopPurchase(string name, int count)
	{
		foreach(DataDailyQuest q in _list)
		{
			q.dtrl.OnShopPurchase(name, count);
		}
	}
		
	public void OnAccountUse(string name, int count)
	{
		foreach(DataDailyQuest q in _list)
		{
			q.dtrl.OnAccountUse(name, count);
		}
	}
	
	public void OnFuelUse(int count)
	{
		foreach(DataDailyQuest q in _list)
		{
			q.dtrl.OnFuelUse(count);
		}
	}
	
	public void OnItemUse(string name, int count)
	{
		foreach(DataDailyQuest q in _list)
		{
			q.dtrl.OnPlayerItemUse(name, count);
		}
	}
	
	public void OnItemGet(string name, int count)
	{
		foreach(DataDailyQuest q in _list)
		{
			q.dtrl.OnPlayerItemGet(name, count);
		}
	}

	public void OnDriverCreate(string name, int count)
	{
		foreach(DataDailyQuest q in _list)
		{
			q.dtrl.OnDriverCreate(name, count);
		}
	}
}
