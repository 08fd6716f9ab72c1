/*
 * Keeps the player's cruise fleets in a list indexed by fleet id, filled from server responses by
 * FillData and FillData_Score. Index 0 starts out and is refilled as null, so fleet ids count from
 * 1. The AS_ methods each check a fleet, write a request entry into the caller's reqData with the
 * id, the old value and the change, and only then apply the same change locally. LazyPush and
 * DTRL_LazyPushOneUnits push fleets whose units are dirty. DTRL_Refresh and DTRL_Refresh20 are
 * called repeatedly and each moves its own round-robin cursor over fleet ids, refreshing one fleet
 * per call and requesting unlocks the player's VIP level allows.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DataCruiseFleetList
{
	/// <summary>
	/// Set only after a FillData that parses every fleet; the periodic refresh methods do nothing
	/// while it is false.
	/// </summary>
	public bool init = false;

	public const string dataTarget = "cruiseFleets";
	public const string dataTargetScore = "cruiseFleetsScore";
	
	/// <summary>
	/// Indexed directly by fleet id, so entries may be null for ids with no data; the initial
	/// single null keeps index 0 free.
	/// </summary>
	public List<DataCruiseFleet> fleets = new List<DataCruiseFleet>(1){null};
	
	/// <summary>
	/// Round-robin cursors for DTRL_Refresh and DTRL_Refresh20; each wraps within 0..FleetCount.
	/// </summary>
	int __lastRefreshId = 0;
	int __lastRefresh20Id = 0;

	public DataCruiseFleetList()
	{
	}

	public void FillData(JSONObject data)
	{
		try
		{
			// A response without the field leaves the current list untouched.
			if (!data.HasField(DataCruiseFleetList.dataTarget))
				return;

			// Reset to the single null at index 0 before rebuilding.
			this.fleets.Clear();
			this.fleets.Add (null);

            JSONObject fleetsJson = data[DataCruiseFleetList.dataTarget];

            for (int i = 0; i < fleetsJson.Count; i++)
            {
                try
                {
                    DataCruiseFleet fleet = new DataCruiseFleet(fleetsJson[i]);

                    // Grow with nulls until the fleet's id is a valid index; e.g. id 3 on a list
                    // of count 1 adds three nulls to reach count 4.
                    while (fleets.Count <= fleet.id)
                        fleets.Add(null);

                    fleets[fleet.id] = fleet;


                }
                catch (Exception ee)
                {
                    // One bad entry ends the whole fill: fleets already parsed stay in the list,
                    // but init is not set.
                    GameClient.SetRspDataParseError("DataCruiseFleetList.FillData(OneData)", data, ee.Message + "&&number=" + i + "&&" + fleetsJson[i].ToString(), ee.StackTrace);

                    return;
                }
            }

            // Pad so every configured id 1..FleetCount is indexable; with FleetCount 3 the list
            // reaches count 4 even if fewer fleets came back.
            while (fleets.Count < ConfigCruise._.FleetCount + 1)
                fleets.Add(null);

			init = true;
		}
		catch(Exception ee)
		{
			GameClient.SetRspDataParseError("DataCruiseFleetList.FillData", data, ee.Message, ee.StackTrace);
		}
	}
	
	public void FillData(WelveNo.CibaRequest require)
	{
		this.FillData(require.dataRsp);
	}
	
	public void FillData_Score(WelveNo.CibaRequest require)
	{
		try
		{
			// A response without scores changes nothing.
			if (!require.dataRsp.HasField(DataCruiseFleetList.dataTargetScore))
				return;

			JSONObject scoreData = require.dataRsp[DataCruiseFleetList.dataTargetScore];
			
			for (int oneDataIndex = 0; oneDataIndex < scoreData.Count; oneDataIndex++)
			{
				try
				{
					int fleetId = (int)scoreData[oneDataIndex]["id"].n;

					// Scores for ids with no local fleet are skipped; field r holds the score
					// value.
					DataCruiseFleet fleet = Get(fleetId);
					if (fleet != null)
						fleet.dpScore = (int)scoreData[oneDataIndex]["r"].n;

				}
				catch (Exception ee)
				{
					GameClient.SetRspDataParseError("DataCruiseFleetList.FillData_Score(OneData)", require, ee.Message + "&&number=" + oneDataIndex + "&&" + scoreData[oneDataIndex].ToString(), ee.StackTrace);

					return;
				}
			}
		}
		catch (Exception ee)
		{
			GameClient.SetRspDataParseError("DataCruiseFleetList.FillDataFromRsp_Score", require, ee.Message, ee.StackTrace);

		}
	}

	public DataCruiseFleet Get(int id)
	{
		// Only the upper bound is checked; ids past the end give null instead of throwing.
		return (id < fleets.Count) ? fleets[id] : null;
	}

	/// <summary>
	/// Returns the first unlocked fleet (level above 0) in id order, or null when none is unlocked.
	/// </summary>
	public DataCruiseFleet Get()
	{
		for (int i = 0; i < fleets.Count; i++)
		{
			if ((fleets[i] != null) && (fleets[i].level > 0))
				return fleets[i];
		}

		return null;
	}
	
	public bool Has(int id)
	{
		// Index 0, missing entries and locked (level 0) fleets all count as absent.
		return ((id > 0) && (id < fleets.Count) && (fleets[id] != null) && (fleets[id].level > 0));
	}

	public bool IsUnitInUse(string name)
	{
		// Locked fleets are checked too, since only null entries are skipped; the same holds for
		// the two checks below.
		for (int i = 0; i < fleets.Count; i++)
		{
			if ((fleets[i] != null) && fleets[i].IsUnitInUse(name))
				return true;
		}
		
		return false;
	}

	public bool IsCustomUnitInUse(int id)
	{
		for (int i = 0; i < fleets.Count; i++)
		{
            if ((fleets[i] != null) && fleets[i].IsCustomUnitInUse(id))
				return true;
		}
		
		return false;
	}
	
	public bool IsPrefabUnitInUse(string name)
	{
		for (int i = 0; i < fleets.Count; i++)
		{
			if ((fleets[i] != null) && fleets[i].IsPrefabUnitInUse(name))
				return true;
		}
		
		return false;
	}

	////////////////////////////////////////////////////////////////////

	public bool AS_BattleUse(DataCruiseFleet fleet, int battleUseCount, JSONObject reqData)
	{
		// Refuses a missing or locked fleet, or one with fewer battles left than requested, so
		// this call cannot drop battleCount below zero for a non-negative use; nothing is written
		// to reqData on refusal.
		if ((fleet == null) || (fleet.level == 0) || (fleet.battleCount < battleUseCount))
		{
			if (fleet == null)
				Debug.LogError("DataCruiseFleetList.AS_BattleUse: Exception to data control: fleet is null");
			else
				Debug.LogError("DataCruiseFleetList.AS_BattleUse: Exception to data control:" + fleet.id + ":" + fleet.battleCount);

			return false;
		}

		{
			// The entry carries the count before the change; e.g. battleCount 5 and use 2 send old
			// 5 and battleUseCount 2 and leave 3.
			JSONObject dataJson = JSONObject.obj;
            reqData.AddField("cruiseBattleUse", dataJson);

			dataJson.AddField("id", fleet.id);
			dataJson.AddField("old", fleet.battleCount);
			dataJson.AddField("battleUseCount", battleUseCount);
		}

		fleet.battleCount -= battleUseCount;

		return true;
	}

	public bool AS_BattlePlaySet(DataCruiseFleet fleet, int state, JSONObject reqData)
	{
		if ((fleet == null) || (fleet.level == 0))
		{
			Debug.LogError("DataCruiseFleetList.AS_BattlePlaySet: Exception to data control");
			
			return false;
		}
		
		{
			JSONObject dataJson = JSONObject.obj;
			reqData.AddField("cruiseBattlePlaySet", dataJson);
			
			dataJson.AddField("id", fleet.id);
			dataJson.AddField("old", fleet.battlePlayState);
			dataJson.AddField("value", state);
		}

		// Any state value is accepted; only the fleet itself is checked.
		fleet.battlePlayState = state;

		return true;
	}

	/// <summary>
	/// Same check, record, then apply order as AS_BattleUse; amount is added to winCount without a
	/// range check.
	/// </summary>
	public bool AS_WinCountAdd(DataCruiseFleet fleet, int amount, JSONObject reqData)
	{
		if ((fleet == null) || (fleet.level == 0))
		{
			Debug.LogError("DataCruiseFleetList.AS_WinCountAdd: Exception to data control");
			
			return false;
		}
		
		{
			JSONObject dataJson = JSONObject.obj;
			reqData.AddField("cruiseWinCountAdd", dataJson);
			
			dataJson.AddField("id", fleet.id);
			dataJson.AddField("old", fleet.winCount);
			dataJson.AddField("amount", amount);
		}

		fleet.winCount += amount;
		
		return true;
	}

	public bool AS_WinPointAdd(DataCruiseFleet fleet, int amount, JSONObject reqData)
	{
		if ((fleet == null) || (fleet.level == 0))
		{
			Debug.LogError("DataCruiseFleetList.AS_WinPointAdd: Exception to data control");
			
			return false;
		}
		
		{
			JSONObject dataJson = JSONObject.obj;
            reqData.AddField("cruiseWinPointAdd", dataJson);
			
			dataJson.AddField("id", fleet.id);
			dataJson.AddField("old", fleet.winPoint);
			dataJson.AddField("amount", amount);
		}

		fleet.winPoint += amount;
		
		return true;
	}

    public bool AS_WinPointReduce(DataCruiseFleet fleet, int amount, JSONObject reqData)
    {
        if ((fleet == null) || (fleet.level == 0))
        {
            Debug.LogError("DataCruiseFleetList.AS_WinPointReduce: Exception to data control");

            return false;
        }

        {
            JSONObject dataJson = JSONObject.obj;
            reqData.AddField("cruiseWinPointReduce", dataJson);

            dataJson.AddField("id", fleet.id);
            dataJson.AddField("old", fleet.winPoint);
            dataJson.AddField("amount", amount);
        }

        // No lower bound is applied, so winPoint goes negative when amount exceeds it.
        fleet.winPoint -= amount;

        return true;
    }

	public bool AS_Sail(DataCruiseFleet fleet, JSONObject reqData)
	{
		if ((fleet == null) || (fleet.level == 0))
		{
			Debug.LogError("DataCruiseFleetList.AS_Sail: Exception to data control");
			
			return false;
		}
		
		JSONObject dataJson = JSONObject.obj;
		reqData.AddField("cruiseSail", dataJson);
		
		dataJson.AddField("id", fleet.id);

		// The score is recomputed from the player's current data and kept on the fleet as well as
		// sent.
		fleet.dpScore = fleet.GetScore(WorldData.player);
		dataJson.AddField("score", fleet.dpScore);

		// The start time comes from network time; the per-voyage counters then restart from zero.
		DateTime startTime = CibaNetworkTime.time;
        fleet.startTime = startTime;

		fleet.battleCount = 0;
		fleet.winPoint = 0;
		fleet.winCount = 0;
		fleet.battlePlayState = 0;

		dataJson.AddField("startTimeTS", CibaDateTime.DateTimeToTimestamp(startTime));
		
		return true;
	}

	public bool AS_Return(DataCruiseFleet fleet, JSONObject reqData)
	{
		if ((fleet == null) || (fleet.level == 0))
		{
			Debug.LogError("DataCruiseFleetList.AS_Return: Exception to data control");
			
			return false;
		}
		
		// Every value about to be reset is sent first, then counters go to zero and startTime to
		// the not-set marker.
		JSONObject dataJson = JSONObject.obj;
        reqData.AddField("cruiseReturn", dataJson);
		
		dataJson.AddField("id", fleet.id);
		dataJson.AddField("oldBattle", fleet.battleCount);
		dataJson.AddField("oldWin", fleet.winCount);
		dataJson.AddField("oldPoint", fleet.winPoint);
		dataJson.AddField("oldBattlePlay", fleet.battlePlayState);
		dataJson.AddField("oldStartTimeTS", CibaDateTime.DateTimeToTimestamp(fleet.startTime));
		
		fleet.battleCount = 0;
		fleet.winPoint = 0;
		fleet.winCount = 0;
		fleet.battlePlayState = 0;
		fleet.startTime = CibaDateTime.NO_INIT_DATETIME;
		
		return true;
	}

	////////////////////////

	public bool AS_Unlock(int id, JSONObject reqData)
	{
		// Unlock can target an id beyond the current list or with no fleet object yet; both are
		// created here before the level check.
		while (fleets.Count <= id)
			fleets.Add(null);

		if (fleets[id] == null)
			fleets[id] = new DataCruiseFleet(id);
		
		// An already unlocked fleet is refused, though a newly created entry for it stays in the
		// list.
		if (fleets[id].level != 0)
		{
			Debug.LogError("DataCruiseFleetList.AS_Unlock: Exception to data control");
			
			return false;
		}
		
		JSONObject dataJson = JSONObject.obj;
        reqData.AddField("cruiseFleetUnlock", dataJson);
		
		dataJson.AddField("id", id);
		
		fleets[id].level = 1;
		
		return true;
	}

    public bool AS_Refresh(DataCruiseFleet fleet, int battleAdd, DateTime newStartTime, JSONObject reqData)
    {
        if ((fleet == null) || (fleet.level == 0))
        {
            Debug.LogError("DataCruiseFleetList.AS_Return: Exception to data control");

            return false;
        }

        JSONObject dataJson = JSONObject.obj;
        reqData.AddField("cruiseRefresh", dataJson);

        dataJson.AddField("id", fleet.id);
        dataJson.AddField("oldBattle", fleet.battleCount);
        dataJson.AddField("oldStartTimeTS", CibaDateTime.DateTimeToTimestamp(fleet.startTime));

        // battleAdd is added to the current count and the start time replaced; both old and new
        // timestamps are sent.
        fleet.battleCount += battleAdd;
        fleet.startTime = newStartTime;

        dataJson.AddField("battleAdd", battleAdd);
        dataJson.AddField("startTimeTS", CibaDateTime.DateTimeToTimestamp(fleet.startTime));

        return true;
    }

	public void DTRL_LazyPushOneUnits(DataCruiseFleet fleet)
	{
		if (fleet.dirty)
			DataAPI.CruiseFleets_PushOneUnits(fleet);
	}
	
	public void LazyPush()
	{
		for (int i = 0; i < fleets.Count; i++)
		{
			// Locked fleets are skipped; every unlocked fleet has its score refreshed whether or
			// not it was dirty.
			if ((fleets[i] != null) && (fleets[i].level > 0))
			{
				if (fleets[i].dirty)
                    DataAPI.CruiseFleets_PushOneUnits(fleets[i]);
				
                fleets[i].DTCL_RefreshScore();
			}
		}
	}

	///////////////////////////////////////////
	
	public void DTRL_Refresh()
	{
		// Needs valid network time and loaded fleet data.
		if (!CibaNetworkTime.isStateOK)
			return;

		if (!init)
			return;
		
		// Pads to FleetCount + 2 entries, more than the cursor can reach, so indexing by the
		// cursor below stays in range.
		while (fleets.Count <= ConfigCruise._.FleetCount + 1)
			fleets.Add(null);

		int count = 0;
		while (true)
		{
			// The cursor cycles 0..FleetCount; with FleetCount 3 it visits 1, 2, 3, 0, 1 and so
			// on, and index 0 never unlocks.
			__lastRefreshId = (__lastRefreshId + 1) % (ConfigCruise._.FleetCount + 1);
			
			// When this id needs unlocking, the unlock request is the only work done in this call.
			if (_CheckFleetUnlock(__lastRefreshId))
				return;
			
			if (fleets[__lastRefreshId] != null)
				break;
			
			// Stops the search after about one pass when every slot is null.
			if (count >= fleets.Count)
				break;
			
			count++;
		}
		
		// The fleet found is refreshed as a coroutine whether it is locked or not.
		if (fleets[__lastRefreshId] != null)
			CibaNetworkTime.StartCoroutineTask(fleets[__lastRefreshId].DTCL_Refresh());
	}
	
	public void DTRL_Refresh20(int counter)
	{
		if (!CibaNetworkTime.isStateOK)
			return;
		
		// Runs only on every fourth counter value, e.g. 0, 4, 8; the cursor moves one id per run
		// without skipping, so a run that lands on a null or locked fleet does nothing.
		if ((counter % 4) != 0)
			return;
		
		if (!init)
			return;
		
		while (fleets.Count <= ConfigCruise._.FleetCount + 1)
			fleets.Add(null);
		
		__lastRefresh20Id = (__lastRefresh20Id + 1) % (ConfigCruise._.FleetCount + 1);
		if (fleets[__lastRefresh20Id] != null && !fleets[__lastRefresh20Id].isLocked)
		{
			fleets[__lastRefresh20Id].DTCL_RefreshScore();
			fleets[__lastRefresh20Id].DTCL_RefreshEnemy();
		}
	}

	////////////////////////

	bool _CheckFleetUnlock(int id)
	{
		// Index 0 holds no fleet; ids with no entry in the VIP table are never unlocked here.
		if (id == 0)
			return false;
		
		if (id >= ConfigMisc._.CruiseFleetUnlockVipLevelRequire.Length)
			return false;
		
		int vipLevelRequire = (int)ConfigMisc._.CruiseFleetUnlockVipLevelRequire[id];
		
		if (WorldData.topUp.vipLevel < vipLevelRequire)
            return false;
		
		while (fleets.Count <= id)
			fleets.Add(null);
		
		// Returns true, after requesting an unlock, whenever the slot is missing or still at level
		// 0 at the time of the check.
		if ((fleets[id] == null) || (fleets[id].level == 0))
		{
			DataAPI.CruiseFleets_Unlock(id);
			
			return true;
		}
		
		return false;
	}

	////////////////////////

	public void AddInList(DataCruiseFleet data)
	{
		//依次循环查找空--->然后添加
		int useId = -1;
		// useId is overwritten on every match, so the highest null index from 1 up wins; e.g.
		// [null, A, null, B, null] gives 4. Index 0 is never picked.
		for (int i = 1; i < fleets.Count; i++)
		{
			if (fleets[i] == null)
				useId = i;
		}

		// No free slot was found, so the fleet goes at the end.
		if (useId <= 0)
		{
			useId = fleets.Count;
            fleets.Add(null);
		}

		// The fleet's own id is overwritten to match the slot it takes.
		data.id = useId;
		fleets[data.id] = data;		
	}	
}
