/*
 * Turns player actions into queued server requests and gives the client-side data collections a
 * part in building each one. Nearly every method starts from a fresh object from
 * GameClient.GenReqJson and hands that JSON to one or more AS_, DP_ or RW_ calls on WorldData,
 * VSWorldData or the passed objects so each can add its part. The finished request is then queued
 * with GameClient.ANRequestManager.Add under a dotted action name such as "mission.complete". Four
 * methods start a request through GameClient.RTRequestManager instead, and InitTask_Pull only
 * builds tasks. When a checked call returns false, later calls in the same || chain are skipped
 * and nothing is queued; the caller then gets null (with or without
 * GameClient.SetClientReqDataCheckError) or a CibaRequestError, so callers must handle both.
 */
using System;
using System.Collections.Generic;

using WelveNo;

/// <summary>
/// Has no fields. Everything it reads or changes lives in WorldData, VSWorldData and GameClient, so
/// several calls that touch the same collection see each other's effects in the order they are
/// made.
/// </summary>
internal class DataAPI
{
	/// <summary>
	/// Builds the five initial pull tasks, "userData.allPull1" to "userData.allPull5", in that
	/// array order. GenReqJson is passed as a delegate rather than called, so each task receives
	/// the factory instead of a JSON object built here.
	/// </summary>
	public static CibaRequestTask[] InitTask_Pull()
	{
		CibaRequestTask[] res = new CibaRequestTask[5];
		res[0] = new CibaRequestTask("userData.allPull1", GameClient.GenReqJson);
		res[1] = new CibaRequestTask("userData.allPull2", GameClient.GenReqJson);
		res[2] = new CibaRequestTask("userData.allPull3", GameClient.GenReqJson);
		res[3] = new CibaRequestTask("userData.allPull4", GameClient.GenReqJson);
		res[4] = new CibaRequestTask("userData.allPull5", GameClient.GenReqJson);
		return res;
	}

	/// <summary>
	/// Asks the server to check the fleet picked for a cruise battle, looked up in the player's
	/// cruise fleets by VSSettingBattleCruise.player0FleetId. Its part ids, custom unit ids and
	/// generic unit names are copied in list order into three separate arrays and sent as partIds,
	/// customUnitIds and unitNames to "userData.pullBattleCheck". BattleCheck_Pull uses the same
	/// action and field names.
	/// </summary>
	public static CibaRequest BattleCruiseCheck_Pull()
	{
		DataCruiseFleet fleet = WorldData.player.cruiseFleets.Get(VSSettingBattleCruise.player0FleetId);
		JSONObject jsonReq = GameClient.GenReqJson();
		List<int> partIds = fleet.GetCustomUnitPartIds();
		// Each list gets its own array object, so an empty list still sends its field, as an empty
		// array.
		JSONObject jsonPartIds = JSONObject.arr;
		partIds.ForEach(delegate(int id)
		{
			jsonPartIds.Add(id);
		});
		List<int> customUnitIds = fleet.GetCustomUnitIds();
		JSONObject jsonCustomUnitIds = JSONObject.arr;
		customUnitIds.ForEach(delegate(int id)
		{
			jsonCustomUnitIds.Add(id);
		});
		List<string> genericUnitNames = fleet.GetUnitNames();
		JSONObject jsonUnitNames = JSONObject.arr;
		genericUnitNames.ForEach(delegate(string id)
		{
			jsonUnitNames.Add(id);
		});
		// Fields are attached after all three arrays are filled, so their order in the JSON is
		// customUnitIds, partIds, unitNames, regardless of the order in which they were built.
		jsonReq.AddField("customUnitIds", jsonCustomUnitIds);
		jsonReq.AddField("partIds", jsonPartIds);
		jsonReq.AddField("unitNames", jsonUnitNames);
		CibaRequest ret = GameClient.ANRequestManager.Add("userData.pullBattleCheck", jsonReq);
		return ret;
	}

	/// <summary>
	/// Sends the same payload as BattleCruiseCheck_Pull, but reads the three lists from
	/// WorldData.fleetInUse instead of a cruise fleet.
	/// </summary>
	public static CibaRequest BattleCheck_Pull()
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		List<int> partIds = WorldData.fleetInUse.GetCustomUnitPartIds();
		JSONObject jsonPartIds = JSONObject.arr;
		partIds.ForEach(delegate(int id)
		{
			jsonPartIds.Add(id);
		});
		List<int> customUnitIds = WorldData.fleetInUse.GetCustomUnitIds();
		JSONObject jsonCustomUnitIds = JSONObject.arr;
		customUnitIds.ForEach(delegate(int id)
		{
			jsonCustomUnitIds.Add(id);
		});
		List<string> genericUnitNames = WorldData.fleetInUse.GetUnitNames();
		JSONObject jsonUnitNames = JSONObject.arr;
		genericUnitNames.ForEach(delegate(string id)
		{
			jsonUnitNames.Add(id);
		});
		jsonReq.AddField("customUnitIds", jsonCustomUnitIds);
		jsonReq.AddField("partIds", jsonPartIds);
		jsonReq.AddField("unitNames", jsonUnitNames);
		CibaRequest ret = GameClient.ANRequestManager.Add("userData.pullBattleCheck", jsonReq);
		return ret;
	}

	/// <summary>
	/// Requests the cruise fleet numbered cruiseFleetId that belongs to the user targetId. Only
	/// these two fields are added to the base JSON.
	/// </summary>
	public static CibaRequest CruiseFleet_Pull(string targetId, int cruiseFleetId)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		jsonReq.AddField("targetId", targetId);
		jsonReq.AddField("cruiseFleetId", cruiseFleetId);
		CibaRequest ret = GameClient.ANRequestManager.Add("userData.pullCruiseFleet", jsonReq);
		return ret;
	}

	/// <summary>
	/// Reports a won mission as "mission.complete". The nested mission object is attached to
	/// jsonReq first and then filled; mode is sent as the enum's name. Endless progress, then each
	/// reward, then Mission-mode stars are written into the same request in that order. A null
	/// rewards list sends no rewards.
	/// </summary>
	public static CibaRequest Mission_Complete(VSGameMode mode, int id, int diffcult, int star, string label, List<IReward> rewards)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		JSONObject jsonMission = JSONObject.obj;
		jsonReq.AddField("mission", jsonMission);
		jsonMission.AddField("mode", mode.ToString());
		jsonMission.AddField("label", label);
		jsonMission.AddField("id", id);
		jsonMission.AddField("diffcult", diffcult);
		jsonMission.AddField("star", star);
		// Only Endless and Mission modes add mode-specific data. Any other mode sends just the
		// mission block and the rewards.
		if (mode == VSGameMode.Endless)
		{
			VSWorldData.endless.AS_MissionComplete(id, jsonReq);
		}
		if (rewards != null)
		{
			for (int i = 0; i < rewards.Count; i++)
			{
				rewards[i].AS_ApplyAdd(jsonReq);
			}
		}

		if (mode == VSGameMode.Mission)
		{
			VSWorldData.missionPass.AS_SetStar(id, diffcult, star, jsonReq);
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("mission.complete", jsonReq);
		return ret;
	}

	/// <summary>
	/// Cruise form of the win report. Besides the mission block, it adds winPointAdd to the fleet's
	/// win points, counts exactly one win and sets the fleet's battle play state to 2. In PVP mode
	/// it also records the result for pvpRecordId and sends two rank entries: the current user's
	/// fleet as winner with isOffence true, and oppUserId's oppFleetId as loser with isOffence
	/// false.
	/// </summary>
	public static CibaRequest Mission_Complete(
		VSGameMode mode,
		int id,
		int diffcult,
		int star,
		string label,
		List<IReward> rewards,
		DataCruiseFleet fleet,
		int winPointAdd,
		VSCruiseMode cruiseMode,
		string oppUserId,
		int oppFleetId,
		string pvpRecordId)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		JSONObject jsonMission = JSONObject.obj;
		jsonReq.AddField("mission", jsonMission);
		jsonMission.AddField("mode", mode.ToString());
		jsonMission.AddField("label", label);
		jsonMission.AddField("id", id);
		jsonMission.AddField("diffcult", diffcult);
		jsonMission.AddField("star", star);

		WorldData.cruiseFleets.AS_WinPointAdd(fleet, winPointAdd, jsonReq);
		WorldData.cruiseFleets.AS_WinCountAdd(fleet, 1, jsonReq);
		WorldData.cruiseFleets.AS_BattlePlaySet(fleet, 2 /* succ */, jsonReq);

		if (cruiseMode == VSCruiseMode.PVP)
		{
			JSONObject jsonPVPResultSet = JSONObject.obj;
			jsonReq.AddField("pvpRecordResultSet", jsonPVPResultSet);
			jsonPVPResultSet.AddField("pvpRecordId", pvpRecordId);
			// The result value 2 is the same value passed to AS_BattlePlaySet above for a success.
			jsonPVPResultSet.AddField("result", 2);

			JSONObject jsonRankWin = JSONObject.obj;
			jsonReq.AddField("cruiseRankWin", jsonRankWin);
			jsonRankWin.AddField("userId", GameClient.dataUser.id);
			jsonRankWin.AddField("fleetId", fleet.id);
			jsonRankWin.AddField("isOffence", true);

			JSONObject jsonRankLose = JSONObject.obj;
			jsonReq.AddField("cruiseRankLose", jsonRankLose);
			jsonRankLose.AddField("userId", oppUserId);
			jsonRankLose.AddField("fleetId", oppFleetId);
			jsonRankLose.AddField("isOffence", false);
		}

		if (rewards != null)
		{
			for (int i = 0; i < rewards.Count; i++)
			{
				rewards[i].AS_ApplyAdd(jsonReq);
			}
		}

		CibaRequest ret = GameClient.ANRequestManager.Add("mission.complete", jsonReq);
		return ret;
	}

	/// <summary>
	/// Reports a lost mission as "mission.fail" with the same mission block as Mission_Complete. No
	/// endless or star data is written, but any rewards passed are still applied.
	/// </summary>
	public static CibaRequest Mission_Fail(VSGameMode mode, int id, int diffcult, int star, string label, List<IReward> rewards)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		JSONObject jsonMission = JSONObject.obj;
		jsonReq.AddField("mission", jsonMission);
		jsonMission.AddField("mode", mode.ToString());
		jsonMission.AddField("label", label);
		jsonMission.AddField("id", id);
		jsonMission.AddField("diffcult", diffcult);
		jsonMission.AddField("star", star);

		if (rewards != null)
		{
			for (int i = 0; i < rewards.Count; i++)
			{
				rewards[i].AS_ApplyAdd(jsonReq);
			}
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("mission.fail", jsonReq);
		return ret;
	}

	/// <summary>
	/// Cruise form of the loss report. It sets battle play state 3 and leaves win points and win
	/// count untouched. For PVP it records result 3 and swaps the rank roles of the win overload:
	/// the current user's fleet becomes cruiseRankLose, still with isOffence true, and the opponent
	/// becomes cruiseRankWin with isOffence false.
	/// </summary>
	public static CibaRequest Mission_Fail(
		VSGameMode mode,
		int id,
		int diffcult,
		int star,
		string label,
		List<IReward> rewards,
		DataCruiseFleet fleet,
		VSCruiseMode cruiseMode,
		string oppUserId,
		int oppFleetId,
		string pvpRecordId)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		JSONObject jsonMission = JSONObject.obj;
		jsonReq.AddField("mission", jsonMission);
		jsonMission.AddField("mode", mode.ToString());
		jsonMission.AddField("label", label);
		jsonMission.AddField("id", id);
		jsonMission.AddField("diffcult", diffcult);
		jsonMission.AddField("star", star);

		WorldData.cruiseFleets.AS_BattlePlaySet(fleet, 3 /* failed */, jsonReq);

		if (cruiseMode == VSCruiseMode.PVP)
		{
			JSONObject jsonPVPResultSet = JSONObject.obj;
			jsonReq.AddField("pvpRecordResultSet", jsonPVPResultSet);
			jsonPVPResultSet.AddField("pvpRecordId", pvpRecordId);
			jsonPVPResultSet.AddField("result", 3);

			JSONObject jsonRankLose = JSONObject.obj;
			jsonReq.AddField("cruiseRankLose", jsonRankLose);
			jsonRankLose.AddField("userId", GameClient.dataUser.id);
			jsonRankLose.AddField("fleetId", fleet.id);
			jsonRankLose.AddField("isOffence", true);

			JSONObject jsonRankWin = JSONObject.obj;
			jsonReq.AddField("cruiseRankWin", jsonRankWin);
			jsonRankWin.AddField("userId", oppUserId);
			jsonRankWin.AddField("fleetId", oppFleetId);
			jsonRankWin.AddField("isOffence", false);
		}

		if (rewards != null)
		{
			for (int i = 0; i < rewards.Count; i++)
			{
				rewards[i].AS_ApplyAdd(jsonReq);
			}
		}

		CibaRequest ret = GameClient.ANRequestManager.Add("mission.fail", jsonReq);
		return ret;
	}

	/// <summary>
	/// Claims extra mission rewards under "mission.doubleReward". The mission block has no star
	/// field. Whatever the caller put in rewards is sent as given; nothing is multiplied here.
	/// </summary>
	public static CibaRequest Mission_DoubleReward(VSGameMode mode, int id, int diffcult, string label, List<IReward> rewards)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		JSONObject jsonMission = JSONObject.obj;
		jsonReq.AddField("mission", jsonMission);
		jsonMission.AddField("mode", mode.ToString());
		jsonMission.AddField("label", label);
		jsonMission.AddField("id", id);
		jsonMission.AddField("diffcult", diffcult);
		if (rewards != null)
		{
			for (int i = 0; i < rewards.Count; i++)
			{
				rewards[i].AS_ApplyAdd(jsonReq);
			}
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("mission.doubleReward", jsonReq);
		return ret;
	}

	/// <summary>
	/// Sweeps a mission fightCount times. The item cost is checked before the fuel cost; if either
	/// fails, the error is recorded and a CibaRequestError is returned with nothing queued. Rewards
	/// are written only after both costs pass.
	/// </summary>
	public static CibaRequest Mission_FastFight(VSGameMode mode, int id, int diffcult, string label, int fightCount, List<IReward> rewards, PlayerItemChange playerItemCost, int fuelCost)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		JSONObject jsonMission = JSONObject.obj;
		jsonReq.AddField("mission", jsonMission);
		jsonMission.AddField("mode", mode.ToString());
		jsonMission.AddField("label", label);
		jsonMission.AddField("id", id);
		jsonMission.AddField("diffcult", diffcult);
		jsonMission.AddField("fightCount", fightCount);
		if (!WorldData.items.AS_Cost(playerItemCost, jsonReq) || !WorldData.playerInfo.AS_FuelCost(fuelCost, jsonReq))
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return new CibaRequestError("DataAPI: invalid data");
		}
		if (rewards != null)
		{
			for (int i = 0; i < rewards.Count; i++)
			{
				rewards[i].AS_ApplyAdd(jsonReq);
			}
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("mission.fastFight", jsonReq);
		return ret;
	}

	/// <summary>
	/// Cruise sweep. Uses the same cost checks, then writes the fleet's win points, fightCount wins
	/// and fightCount battle uses. One call therefore counts as fightCount battles where the cruise
	/// Mission_Complete counts one: with fightCount 3, the win count goes up by 3 and 3 battles are
	/// used.
	/// </summary>
	public static CibaRequest Mission_FastFight(VSGameMode mode, int id, int diffcult, string label, int fightCount, List<IReward> rewards, PlayerItemChange playerItemCost, int fuelCost, DataCruiseFleet fleet, int winPointAdd)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		JSONObject jsonMission = JSONObject.obj;
		jsonReq.AddField("mission", jsonMission);
		jsonMission.AddField("mode", mode.ToString());
		jsonMission.AddField("label", label);
		jsonMission.AddField("id", id);
		jsonMission.AddField("diffcult", diffcult);
		jsonMission.AddField("fightCount", fightCount);
		if (!WorldData.items.AS_Cost(playerItemCost, jsonReq) || !WorldData.playerInfo.AS_FuelCost(fuelCost, jsonReq))
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return new CibaRequestError("DataAPI: invalid data");
		}
		if (rewards != null)
		{
			for (int i = 0; i < rewards.Count; i++)
			{
				rewards[i].AS_ApplyAdd(jsonReq);
			}
		}

		WorldData.cruiseFleets.AS_WinPointAdd(fleet, winPointAdd, jsonReq);
		WorldData.cruiseFleets.AS_WinCountAdd(fleet, fightCount, jsonReq);
		WorldData.cruiseFleets.AS_BattleUse(fleet, fightCount, jsonReq);

		CibaRequest ret = GameClient.ANRequestManager.Add("mission.fastFight", jsonReq);
		return ret;
	}

	/// <summary>
	/// Buys a chest from shopName. cost may be null for a free purchase; a failed cost check
	/// records the error and returns null. After that come the optional shop record, the item grant
	/// unless playerItemAdd.isNone, and then every reward.
	/// </summary>
	public static CibaRequest Shop_Chest(string shopName, DataShopRecord record, List<IReward> rewards, PlayerItemChange playerItemAdd, IAmountChange cost)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (cost != null && !cost.AS_Cost(jsonReq))
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return null;
		}
		jsonReq.AddField("shopName", shopName);
		if (record != null)
		{
			WorldData.shopRecords.DP_Save(record, jsonReq);
		}
		if (!playerItemAdd.isNone)
		{
			WorldData.items.AS_Add(playerItemAdd, jsonReq);
		}
		if (rewards != null)
		{
			for (int i = 0; i < rewards.Count; i++)
			{
				rewards[i].AS_ApplyAdd(jsonReq);
			}
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("shop.chest", jsonReq);
		return ret;
	}

	/// <summary>
	/// Buys account currency. Cost and record follow the same rules as Shop_Chest, and accountAdd
	/// is always written.
	/// </summary>
	public static CibaRequest Shop_Account(string shopName, DataShopRecord record, AccountChange accountAdd, IAmountChange cost)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (cost != null && !cost.AS_Cost(jsonReq))
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return null;
		}
		jsonReq.AddField("shopName", shopName);
		if (record != null)
		{
			WorldData.shopRecords.DP_Save(record, jsonReq);
		}
		WorldData.account.AS_Add(accountAdd, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("shop.account", jsonReq);
		return ret;
	}

	/// <summary>
	/// Buys items. Cost and record follow the same rules as Shop_Chest, and itemAdd is always
	/// written.
	/// </summary>
	public static CibaRequest Shop_Item(string shopName, DataShopRecord record, PlayerItemChange itemAdd, IAmountChange cost)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (cost != null && !cost.AS_Cost(jsonReq))
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return null;
		}
		jsonReq.AddField("shopName", shopName);
		if (record != null)
		{
			WorldData.shopRecords.DP_Save(record, jsonReq);
		}
		WorldData.items.AS_Add(itemAdd, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("shop.item", jsonReq);
		return ret;
	}

	/// <summary>
	/// Buys a part. Unlike the chest, account and item purchases, a failed cost returns a
	/// CibaRequestError without recording a client error. reward is applied unconditionally, so it
	/// must not be null.
	/// </summary>
	public static CibaRequest Shop_Part(string shopName, DataShopRecord record, IReward reward, IAmountChange cost)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (cost != null && !cost.AS_Cost(jsonReq))
		{
			return new CibaRequestError("DataAPI: invalid data");
		}
		jsonReq.AddField("shopName", shopName);
		if (record != null)
		{
			WorldData.shopRecords.DP_Save(record, jsonReq);
		}
		reward.AS_ApplyAdd(jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("shop.part", jsonReq);
		return ret;
	}

	/// <summary>
	/// Blueprint purchase with the same cost, record and reward rules as Shop_Part, queued as
	/// "shop.blueprint".
	/// </summary>
	public static CibaRequest Shop_Blueprint(string shopName, DataShopRecord record, IReward reward, IAmountChange cost)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (cost != null && !cost.AS_Cost(jsonReq))
		{
			return new CibaRequestError("DataAPI: invalid data");
		}
		jsonReq.AddField("shopName", shopName);
		if (record != null)
		{
			WorldData.shopRecords.DP_Save(record, jsonReq);
		}
		reward.AS_ApplyAdd(jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("shop.blueprint", jsonReq);
		return ret;
	}

	/// <summary>
	/// Bundle purchase under "shop.gameBuy". After the cost check and the optional record, grants
	/// are written in a fixed order: account changes, item changes, blueprint rewards, one custom
	/// unit, then parts. Any of these may be null, and a failed cost returns null after recording
	/// the error.
	/// </summary>
	public static CibaRequest Shop_GameBuy(string shopName, DataShopRecord record,
		List<RewardBlueprint> bpRewards,
		List<AccountChange> accountAdds,
		List<PlayerItemChange> itemAdds,
		DataCustomUnit customUnit,
		List<DataPart> parts,
		IAmountChange cost)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (cost != null && !cost.AS_Cost(jsonReq))
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return null;
		}
		jsonReq.AddField("shopName", shopName);
		if (record != null)
		{
			WorldData.shopRecords.DP_Save(record, jsonReq);
		}
		if (accountAdds != null)
		{
			for (int i = 0; i < accountAdds.Count; i++)
			{
				WorldData.account.AS_Add(accountAdds[i], jsonReq);
			}
		}
		if (itemAdds != null)
		{
			for (int i = 0; i < itemAdds.Count; i++)
			{
				WorldData.items.AS_Add(itemAdds[i], jsonReq);
			}
		}
		if (bpRewards != null)
		{
			for (int i = 0; i < bpRewards.Count; i++)
			{
				bpRewards[i].AS_ApplyAdd(jsonReq);
			}
		}
		if (customUnit != null)
		{
			WorldData.customUnits.AS_Add(customUnit, jsonReq);
		}
		// An empty parts list is skipped just like a null one.
		if (parts != null && parts.Count > 0)
		{
			WorldData.parts.AS_Add(parts, jsonReq);
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("shop.gameBuy", jsonReq);
		return ret;
	}

	/// <summary>
	/// Single-reward form of "shop.gameBuy". A failed cost returns a CibaRequestError, and reward
	/// must not be null.
	/// </summary>
	public static CibaRequest Shop_GameBuy(string shopName, DataShopRecord record, IReward reward, IAmountChange cost)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (cost != null && !cost.AS_Cost(jsonReq))
		{
			return new CibaRequestError("DataAPI: invalid data");
		}
		jsonReq.AddField("shopName", shopName);
		if (record != null)
		{
			WorldData.shopRecords.DP_Save(record, jsonReq);
		}
		reward.AS_ApplyAdd(jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("shop.gameBuy", jsonReq);
		return ret;
	}

	/// <summary>
	/// List form of "shop.gameBuy". rewards is iterated without a null check, so it must be
	/// non-null. An empty list sends only the cost, shop name and record.
	/// </summary>
	public static CibaRequest Shop_GameBuy(string shopName, DataShopRecord record, List<IReward> rewards, IAmountChange cost)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (cost != null && !cost.AS_Cost(jsonReq))
		{
			return new CibaRequestError("DataAPI: invalid data");
		}
		jsonReq.AddField("shopName", shopName);
		if (record != null)
		{
			WorldData.shopRecords.DP_Save(record, jsonReq);
		}
		for (int i = 0; i < rewards.Count; i++)
		{
			rewards[i].AS_ApplyAdd(jsonReq);
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("shop.gameBuy", jsonReq);
		return ret;
	}

	/// <summary>
	/// Saves one shop record under "shopRecords.pushOne". ShopRecords_New writes the same payload
	/// but uses the action "shopRecords.new".
	/// </summary>
	public static CibaRequest ShopRecords_PushOne(DataShopRecord record)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		WorldData.shopRecords.DP_Save(record, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("shopRecords.pushOne", jsonReq);
		return ret;
	}

	/// <summary>
	/// Saves a whole list of shop records in one request through the list overload of DP_Save.
	/// </summary>
	public static CibaRequest ShopRecords_Push(List<DataShopRecord> records)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		WorldData.shopRecords.DP_Save(records, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("shopRecords.push", jsonReq);
		return ret;
	}

	public static CibaRequest ShopRecords_New(DataShopRecord record)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		WorldData.shopRecords.DP_Save(record, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("shopRecords.new", jsonReq);
		return ret;
	}

	/// <summary>
	/// Levels up the generic unit named name by levelAdd. The account cost, the blueprint cost for
	/// that unit and the level change are written in that order. The first false skips the rest,
	/// records the error and returns null.
	/// </summary>
	public static CibaRequest GenericUnits_LevelUp(string name, int levelAdd, int blueprintCost, AccountChange accountCost)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (
			!WorldData.account.AS_Cost(accountCost, jsonReq)
			||
			!WorldData.units.AS_BlueprintCostOne(name, blueprintCost, jsonReq)
			||
			!WorldData.units.AS_LevelUp(name, levelAdd, jsonReq)
		)
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return null;
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("genericUnits.levelUp", jsonReq);
		return ret;
	}

	/// <summary>
	/// Unlocks the generic unit named name. It uses the same three-step cost-then-action chain and
	/// failure handling as GenericUnits_LevelUp.
	/// </summary>
	public static CibaRequest GenericUnits_Unlock(string name, int blueprintCost, AccountChange accountCost)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (
			!WorldData.account.AS_Cost(accountCost, jsonReq)
			||
			!WorldData.units.AS_BlueprintCostOne(name, blueprintCost, jsonReq)
			||
			!WorldData.units.AS_Unlock(name, jsonReq)
		)
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return null;
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("genericUnits.unlock", jsonReq);
		return ret;
	}

	/// <summary>
	/// Levels up one of the unit's drivers, paying account currency and blueprints of that unit
	/// before the level change is written.
	/// </summary>
	public static CibaRequest GenericUnits_DriverLevelUp(string name, DataDriver driver, int levelAdd, int blueprintCost, AccountChange accountCost)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (
			!WorldData.account.AS_Cost(accountCost, jsonReq)
			||
			!WorldData.units.AS_BlueprintCostOne(name, blueprintCost, jsonReq)
			||
			!WorldData.units.AS_DriverLevelUp(name, driver, levelAdd, jsonReq)
		)
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return null;
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("genericUnits.driverLevelUp", jsonReq);
		return ret;
	}

	/// <summary>
	/// Same driver level-up, but paid with any single IAmountChange instead of blueprints plus
	/// account currency. amountChange is called without a null check.
	/// </summary>
	public static CibaRequest GenericUnits_DriverLevelUp(string name, DataDriver driver, int levelAdd, IAmountChange amountChange)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (
			!amountChange.AS_Cost(jsonReq)
			||
			!WorldData.units.AS_DriverLevelUp(name, driver, levelAdd, jsonReq)
		)
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return null;
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("genericUnits.driverLevelUp", jsonReq);
		return ret;
	}

	/// <summary>
	/// Unlocks driver slot slotId on the named unit after account and blueprint costs pass.
	/// </summary>
	public static CibaRequest GenericUnits_DriverSlotUnlock(string name, int slotId, int blueprintCost, AccountChange accountCost)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (
			!WorldData.account.AS_Cost(accountCost, jsonReq)
			||
			!WorldData.units.AS_BlueprintCostOne(name, blueprintCost, jsonReq)
			||
			!WorldData.units.AS_DriverSlotUnlock(name, slotId, jsonReq)
		)
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return null;
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("genericUnits.driverSlotUnlock", jsonReq);
		return ret;
	}

	/// <summary>
	/// Slot unlock paid with one IAmountChange. It skips the blueprint cost, and amount must not be
	/// null.
	/// </summary>
	public static CibaRequest GenericUnits_DriverSlotUnlock(string name, int slotId, IAmountChange amount)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (
			!amount.AS_Cost(jsonReq)
			||
			!WorldData.units.AS_DriverSlotUnlock(name, slotId, jsonReq)
		)
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return null;
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("genericUnits.driverSlotUnlock", jsonReq);
		return ret;
	}

	/// <summary>
	/// Adds driver and installs it in slotId on the named unit, after account and blueprint costs
	/// pass.
	/// </summary>
	public static CibaRequest GenericUnits_DriverAddAndInstall(string name, int slotId, DataDriver driver, int blueprintCost, AccountChange accountCost)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (
			!WorldData.account.AS_Cost(accountCost, jsonReq)
			||
			!WorldData.units.AS_BlueprintCostOne(name, blueprintCost, jsonReq)
			||
			!WorldData.units.AS_DriverAddAndInstall(name, slotId, driver, jsonReq)
		)
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return null;
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("genericUnits.driverAddAndInstall", jsonReq);
		return ret;
	}

	/// <summary>
	/// Add-and-install paid with one IAmountChange instead of account plus blueprint costs.
	/// </summary>
	public static CibaRequest GenericUnits_DriverAddAndInstall(string name, int slotId, DataDriver driver, IAmountChange amount)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (
			!amount.AS_Cost(jsonReq)
			||
			!WorldData.units.AS_DriverAddAndInstall(name, slotId, driver, jsonReq)
		)
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return null;
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("genericUnits.driverAddAndInstall", jsonReq);
		return ret;
	}

	/// <summary>
	/// Recreates the given driver on the named unit, after account and blueprint costs pass.
	/// </summary>
	public static CibaRequest GenericUnits_DriverRecreate(string name, DataDriver driver, int blueprintCost, AccountChange accountCost)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (
			!WorldData.account.AS_Cost(accountCost, jsonReq)
			||
			!WorldData.units.AS_BlueprintCostOne(name, blueprintCost, jsonReq)
			||
			!WorldData.units.AS_DriverRecreate(name, driver, jsonReq)
		)
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return null;
		}

		CibaRequest ret = GameClient.ANRequestManager.Add("genericUnits.driverRecreate", jsonReq);
		return ret;
	}

	/// <summary>
	/// Recreate paid with one IAmountChange.
	/// </summary>
	public static CibaRequest GenericUnits_DriverRecreate(string name, DataDriver driver, IAmountChange amount)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (
			!amount.AS_Cost(jsonReq)
			||
			!WorldData.units.AS_DriverRecreate(name, driver, jsonReq)
		)
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return null;
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("genericUnits.driverRecreate", jsonReq);
		return ret;
	}

	/// <summary>
	/// Removes the driver from slotId. It charges only the account cost, with no blueprint cost.
	/// </summary>
	public static CibaRequest GenericUnits_DriverUninstallAndRemove(string name, int slotId, DataDriver driver, AccountChange accountCost)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (
			!WorldData.account.AS_Cost(accountCost, jsonReq)
			||
			!WorldData.units.AS_DriverUnstallAndRemove(name, slotId, driver, jsonReq)
		)
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return null;
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("genericUnits.driverUninstallAndRemove", jsonReq);
		return ret;
	}

	/// <summary>
	/// Driver removal paid with one IAmountChange.
	/// </summary>
	public static CibaRequest GenericUnits_DriverUninstallAndRemove(string name, int slotId, DataDriver driver, IAmountChange amount)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (
			!amount.AS_Cost(jsonReq)
			||
			!WorldData.units.AS_DriverUnstallAndRemove(name, slotId, driver, jsonReq)
		)
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return null;
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("genericUnits.driverUninstallAndRemove", jsonReq);
		return ret;
	}

	/// <summary>
	/// Levels up a part: the account cost is checked before the level change, and a failure records
	/// the error and returns null.
	/// </summary>
	public static CibaRequest Parts_LevelUp(DataPart part, int levelAdd, AccountChange accountCost)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (
			!WorldData.account.AS_Cost(accountCost, jsonReq)
			||
			!WorldData.parts.AS_LevelUp(part, levelAdd, jsonReq)
		)
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return null;
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("parts.levelUp", jsonReq);
		return ret;
	}

	/// <summary>
	/// Sells several parts. Removal must succeed before the sale money is written, so a failed
	/// removal grants nothing and returns null.
	/// </summary>
	public static CibaRequest Parts_Sell(List<DataPart> parts, AccountChange accountAdd)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (!WorldData.parts.AS_Remove(parts, jsonReq))
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return null;
		}
		WorldData.account.AS_Add(accountAdd, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("parts.sell", jsonReq);
		return ret;
	}

	/// <summary>
	/// Single-part form of Parts_Sell, with the same remove-then-pay order.
	/// </summary>
	public static CibaRequest Parts_Sell(DataPart part, AccountChange accountAdd)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (!WorldData.parts.AS_Remove(part, jsonReq))
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return null;
		}
		WorldData.account.AS_Add(accountAdd, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("parts.sell", jsonReq);
		return ret;
	}

	/// <summary>
	/// Sends the whole in-use fleet as saved by its DP_Save.
	/// </summary>
	public static CibaRequest FleetInUse_Push()
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		WorldData.fleetInUse.DP_Save(jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("fleetInUse.push", jsonReq);
		return ret;
	}

	/// <summary>
	/// Sends only the units of one cruise fleet. CruiseFleets_PushOneScore below sends only its
	/// score.
	/// </summary>
	public static CibaRequest CruiseFleets_PushOneUnits(DataCruiseFleet fleet)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		fleet.DP_SaveUnits(jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("cruiseFleets.pushOneUnits", jsonReq);
		return ret;
	}

	public static CibaRequest CruiseFleets_PushOneScore(DataCruiseFleet fleet)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		fleet.DP_SaveScore(jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("cruiseFleets.pushOneScore", jsonReq);
		return ret;
	}

	/// <summary>
	/// Refreshes a cruise fleet, passing battleAdd and newStartTime through to AS_Refresh.
	/// </summary>
	public static CibaRequest CruiseFleets_Refresh(DataCruiseFleet fleet, int battleAdd, DateTime newStartTime)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		WorldData.cruiseFleets.AS_Refresh(fleet, battleAdd, newStartTime, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("cruiseFleets.refresh", jsonReq);
		return ret;
	}

	/// <summary>
	/// Starts a cruise battle. The fuel cost and one battle use are checked first, and the refresh
	/// lock is raised only after both pass, so an early null return leaves it unchanged. The battle
	/// play state is set to 1. A PVP enemy adds a PVP record and isPVP 1; any other enemy is
	/// cleared and isPVP 0 is sent.
	/// </summary>
	public static CibaRequest CruiseFleets_BattlePlayStart(DataCruiseFleet fleet, DataCruiseEnemy cruiseEnemy, int fuelCost)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (!WorldData.playerInfo.AS_FuelCost(fuelCost, jsonReq) || !WorldData.cruiseFleets.AS_BattleUse(fleet, 1, jsonReq))
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return null;
		}
		// lockRefreshEnemy is a counter, not a flag. It is raised here and lowered in the success
		// callback, so two overlapping requests on one fleet raise it to 2, and it returns to 0
		// only after both have succeeded.
		fleet.lockRefreshEnemy++;
		WorldData.cruiseFleets.AS_BattlePlaySet(fleet, 1 /* start */, jsonReq);
		if (cruiseEnemy.mode == VSCruiseMode.PVP)
		{
			jsonReq.AddField("isPVP", 1);
			cruiseEnemy.AS_PVPRecordAdd(fleet, jsonReq);
		}
		else
		{
			jsonReq.AddField("isPVP", 0);
			cruiseEnemy.AS_Clear(fleet, jsonReq);
		}

		var req = GameClient.ANRequestManager.Add("cruiseFleets.battlePlayStart", jsonReq);
		req.AddRspSucc((r) =>
		{
			fleet.lockRefreshEnemy--;
		});

		return req;
	}

	/// <summary>
	/// Resets the fleet's battle play state with value 0, using the same setter that takes 1, 2 and
	/// 3 elsewhere in this class.
	/// </summary>
	public static CibaRequest CruiseFleets_BattlePlayReset(DataCruiseFleet fleet)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		WorldData.cruiseFleets.AS_BattlePlaySet(fleet, 0, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("cruiseFleets.battlePlayReset", jsonReq);
		return ret;
	}

	/// <summary>
	/// Unlocks the cruise fleet numbered fleetId.
	/// </summary>
	public static CibaRequest CruiseFleets_Unlock(int fleetId)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		WorldData.cruiseFleets.AS_Unlock(fleetId, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("cruiseFleets.unlock", jsonReq);
		return ret;
	}

	/// <summary>
	/// Sends a fleet out. There are no checks: the sail change is written, the refresh lock is
	/// raised, and the fleet's enemy is cleared in the same request. The lock is lowered in the
	/// success callback.
	/// </summary>
	public static CibaRequest CruiseFleets_Sail(DataCruiseFleet fleet, DataCruiseEnemy cruiseEnemy)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		WorldData.cruiseFleets.AS_Sail(fleet, jsonReq);
		fleet.lockRefreshEnemy++;
		cruiseEnemy.AS_Clear(fleet, jsonReq);

		var req = GameClient.ANRequestManager.Add("cruiseFleets.sail", jsonReq);
		req.AddRspSucc((r) =>
		{
			fleet.lockRefreshEnemy--;
		});
		return req;
	}

	/// <summary>
	/// Brings a fleet back, clearing its enemy under the refresh lock and applying any rewards. A
	/// null rewards list is allowed.
	/// </summary>
	public static CibaRequest CruiseFleets_Return(DataCruiseFleet fleet, DataCruiseEnemy cruiseEnemy, List<IReward> rewards)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		WorldData.cruiseFleets.AS_Return(fleet, jsonReq);
		fleet.lockRefreshEnemy++;
		cruiseEnemy.AS_Clear(fleet, jsonReq);

		if (rewards != null)
		{
			for (int i = 0; i < rewards.Count; i++)
			{
				rewards[i].AS_ApplyAdd(jsonReq);
			}
		}

		var req = GameClient.ANRequestManager.Add("cruiseFleets.return", jsonReq);
		req.AddRspSucc((r) =>
		{
			fleet.lockRefreshEnemy--;
		});

		return req;
	}

	/// <summary>
	/// Abandons a cruise battle. battleUseCount battles are used and winPointReduce win points are
	/// removed; both must pass before the lock is raised. A failure returns a CibaRequestError
	/// without recording a client error. The request is queued as "cruiseFleets.giveUp".
	/// </summary>
	public static CibaRequest CruiseFleets_GivpUp(DataCruiseFleet fleet, DataCruiseEnemy cruiseEnemy, int winPointReduce, int battleUseCount)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (!WorldData.cruiseFleets.AS_BattleUse(fleet, battleUseCount, jsonReq) || !WorldData.cruiseFleets.AS_WinPointReduce(fleet, winPointReduce, jsonReq))
		{
			return new CibaRequestError("DataAPI: invalid data");
		}
		fleet.lockRefreshEnemy++;
		cruiseEnemy.AS_Clear(fleet, jsonReq);

		var req = GameClient.ANRequestManager.Add("cruiseFleets.giveUp", jsonReq);
		req.AddRspSucc((r) =>
		{
			fleet.lockRefreshEnemy--;
		});

		return req;
	}

	/// <summary>
	/// Prepares a PVP enemy. The request is started through RTRequestManager.Get(true) rather than
	/// queued, and the started request is returned.
	/// </summary>
	public static CibaRequest CruiseEnemies_PreparePVP(DataCruiseFleet fleet, DataCruiseEnemy cruiseEnemy)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		cruiseEnemy.RW_PreparePVP(fleet, jsonReq);
		var rtReq = GameClient.RTRequestManager.Get(true);
		return (rtReq.Start("cruiseEnemies.preparePVP", jsonReq));
	}

	/// <summary>
	/// Prepares a PVE enemy. mode and pve are passed to AS_PreparePVE, and the request goes through
	/// the normal queue.
	/// </summary>
	public static CibaRequest CruiseEnemies_PreparePVE(DataCruiseFleet fleet, DataCruiseEnemy cruiseEnemy, VSCruiseMode mode, VSCruiseFleetPVEInfo pve)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		cruiseEnemy.AS_PreparePVE(fleet, mode, pve, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("cruiseEnemies.preparePVE", jsonReq);
		return ret;
	}

	/// <summary>
	/// Clears the fleet's enemy by itself, under the same counter-based refresh lock used by the
	/// sail, return and give-up requests.
	/// </summary>
	public static CibaRequest CruiseEnemies_Clear(DataCruiseFleet fleet, DataCruiseEnemy cruiseEnemy)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		fleet.lockRefreshEnemy++;
		cruiseEnemy.AS_Clear(fleet, jsonReq);

		var req = GameClient.ANRequestManager.Add("cruiseEnemies.clear", jsonReq);
		req.AddRspSucc((r) =>
		{
			fleet.lockRefreshEnemy--;
		});

		return req;
	}

	/// <summary>
	/// Creates a custom unit: the unit and then its parts are written to the request. The unit is
	/// also placed in the in-use fleet through SetCustomUnitInUse(unit.id, 0), which takes no JSON,
	/// so that placement is not part of this request.
	/// </summary>
	public static CibaRequest CustomUnits_Add(DataCustomUnit unit, List<DataPart> partDataList)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		WorldData.customUnits.AS_Add(unit, jsonReq);
		WorldData.parts.AS_Add(partDataList, jsonReq);
		WorldData.fleetInUse.SetCustomUnitInUse(unit.id, 0);
		CibaRequest ret = GameClient.ANRequestManager.Add("customUnits.add", jsonReq);
		return ret;
	}

	/// <summary>
	/// Writes the full saved form of every unit, in list order, into one request. An empty list
	/// sends only the base fields.
	/// </summary>
	public static CibaRequest CustomUnits_Push(List<DataCustomUnit> units)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		for (int i = 0; i < units.Count; i++)
		{
			units[i].DP_Save(jsonReq);
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("customUnits.push", jsonReq);
		return ret;
	}

	/// <summary>
	/// Like CustomUnits_Push, but writes each unit's DP_SaveSub form.
	/// </summary>
	public static CibaRequest CustomUnits_PushSub(List<DataCustomUnit> units)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		for (int i = 0; i < units.Count; i++)
		{
			units[i].DP_SaveSub(jsonReq);
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("customUnits.pushSub", jsonReq);
		return ret;
	}

	/// <summary>
	/// Resets a unit's spent points. A null amount makes the reset free. Otherwise the cost must
	/// pass, or a CibaRequestError is returned and nothing is queued.
	/// </summary>
	public static CibaRequest CustomUnits_ResetSPAdd(DataCustomUnit unit, IAmountChange amount)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (amount == null)
		{
			unit.AS_ResetSPAdd(jsonReq);
			CibaRequest ret = GameClient.ANRequestManager.Add("customUnits.resetSPAdd", jsonReq);
			return ret;
		}
		else
		{
			if (amount.AS_Cost(jsonReq))
			{
				unit.AS_ResetSPAdd(jsonReq);
				CibaRequest ret = GameClient.ANRequestManager.Add("customUnits.resetSPAdd", jsonReq);
				return ret;
			}
			else
			{
				return new CibaRequestError("DataAPI: invalid data");
			}
		}
	}

	/// <summary>
	/// Removes all listed custom units in one request.
	/// </summary>
	public static CibaRequest CustomUnits_Remove(List<DataCustomUnit> units)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		WorldData.customUnits.AS_Remove(units, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("customUnits.remove", jsonReq);
		return ret;
	}

	/// <summary>
	/// Sends the whole talent tree state.
	/// </summary>
	public static CibaRequest TalentTech_Push()
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		WorldData.talentTech.DP_Save(jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("talentTech.push", jsonReq);
		return ret;
	}

	/// <summary>
	/// Resets the talent tree only if amount's cost passes; a failed cost returns a
	/// CibaRequestError. amount must not be null.
	/// </summary>
	public static CibaRequest TalentTech_Reset(IAmountChange amount)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (amount.AS_Cost(jsonReq))
		{
			WorldData.talentTech.AS_Reset(jsonReq);
		}
		else
		{
			return new CibaRequestError("DataAPI: invalid data");
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("talentTech.reset", jsonReq);
		return ret;
	}

	/// <summary>
	/// Collects settlement income. isDouble is sent as a flag, and add is written as given; this
	/// method does not double it.
	/// </summary>
	public static CibaRequest Settlement_Collect(AccountChange add, bool isDouble)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		WorldData.account.AS_Add(add, jsonReq);
		jsonReq.AddField("isDouble", isDouble);
		CibaRequest ret = GameClient.ANRequestManager.Add("settlement.collect", jsonReq);
		return ret;
	}

	/// <summary>
	/// Saves the item named name under "playerItems.init".
	/// </summary>
	public static CibaRequest PlayerItems_Init(string name)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		WorldData.items.DP_Save(name, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("playerItems.init", jsonReq);
		return ret;
	}
	/// <summary>
	/// Creates a player state entry called name.
	/// </summary>
	public static CibaRequest PlayerStates_New(string name)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		WorldData.states.AS_New(name, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("playerStates.new", jsonReq);
		return ret;
	}
	/// <summary>
	/// Sets only the string value of one player state.
	/// </summary>
	public static CibaRequest PlayerStates_SetStrOne(string stateName, string valueStr)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		WorldData.states.AS_SetStrOne(stateName, valueStr, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("playerStates.setStrOne", jsonReq);
		return ret;
	}
	/// <summary>
	/// Sets only the integer value of one player state.
	/// </summary>
	public static CibaRequest PlayerStates_SetIntOne(string stateName, int valueInt)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		WorldData.states.AS_SetIntOne(stateName, valueInt, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("playerStates.setIntOne", jsonReq);
		return ret;
	}
	/// <summary>
	/// Sets both the string and the integer value of one player state.
	/// </summary>
	public static CibaRequest PlayerStates_SetValueOne(string stateName, string valueStr, int valueInt)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		WorldData.states.AS_SetValueOne(stateName, valueStr, valueInt, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("playerStates.setValueOne", jsonReq);
		return ret;
	}
	/// <summary>
	/// Same action as the previous overload, but built from a PlayerStateValueSet.
	/// </summary>
	public static CibaRequest PlayerStates_SetValueOne(PlayerStateValueSet set)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		WorldData.states.AS_SetValueOne(set, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("playerStates.setValueOne", jsonReq);
		return ret;
	}
	/// <summary>
	/// Sets one value set under "playerStates.setValue"; the next overload sends a whole list under
	/// the same action.
	/// </summary>
	public static CibaRequest PlayerStates_SetValue(PlayerStateValueSet set)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		WorldData.states.AS_SetValue(set, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("playerStates.setValue", jsonReq);
		return ret;
	}
	public static CibaRequest PlayerStates_SetValue(List<PlayerStateValueSet> setList)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		WorldData.states.AS_SetValue(setList, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("playerStates.setValue", jsonReq);
		return ret;
	}
	/// <summary>
	/// Sends quest progress for one random quest.
	/// </summary>
	public static CibaRequest RandomQuest_Progress(DataRandomQuest quest, int progress)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		VSWorldData.randomQuests.AS_Progress(quest, progress, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("randomQuests.progress", jsonReq);
		return ret;
	}
	/// <summary>
	/// Claims a random quest and applies its rewards in the same request. rewards must not be null.
	/// </summary>
	public static CibaRequest RandomQuest_Claim(DataRandomQuest quest, List<IReward> rewards)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		VSWorldData.randomQuests.AS_Claim(quest, jsonReq);
		for (int i = 0; i < rewards.Count; i++)
		{
			rewards[i].AS_ApplyAdd(jsonReq);
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("randomQuests.claim", jsonReq);
		return ret;
	}
	/// <summary>
	/// Replaces the random quest list by saving every given quest.
	/// </summary>
	public static CibaRequest RandomQuest_Refresh(List<DataRandomQuest> quests)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		VSWorldData.randomQuests.DP_Save(quests, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("randomQuests.refresh", jsonReq);
		return ret;
	}
	/// <summary>
	/// Applies major quest rewards and then sets the state string valueStr in the same request. The
	/// claim and its state marker are sent together. rewards must be non-null.
	/// </summary>
	public static CibaRequest Quest_ClaimMajor(List<IReward> rewards, string stateName, string valueStr)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		for (int i = 0; i < rewards.Count; i++)
		{
			rewards[i].AS_ApplyAdd(jsonReq);
		}
		WorldData.states.AS_SetStrOne(stateName, valueStr, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("quest.claimMajor", jsonReq);
		return ret;
	}
	/// <summary>
	/// Resets daily quests and sets the state string in one request.
	/// </summary>
	public static CibaRequest DailyQuest_Reset(string stateName, string valueStr)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		WorldData.dailyQuests.AS_Reset(jsonReq);
		WorldData.states.AS_SetStrOne(stateName, valueStr, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("dailyQuests.reset", jsonReq);
		return ret;
	}
	/// <summary>
	/// Sends progress for one daily quest.
	/// </summary>
	public static CibaRequest DailyQuest_Progress(DataDailyQuest quest, int progress)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		VSWorldData.dailyQuests.AS_Progress(quest, progress, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("dailyQuests.progress", jsonReq);
		return ret;
	}
	/// <summary>
	/// Claims a daily quest. The claim must pass first; otherwise the error is recorded and null is
	/// returned before any reward is written.
	/// </summary>
	public static CibaRequest DailyQuest_Claim(DataDailyQuest quest, List<IReward> rewards)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (!WorldData.dailyQuests.AS_Claim(quest, jsonReq))
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return null;
		}
		for (int i = 0; i < rewards.Count; i++)
		{
			rewards[i].AS_ApplyAdd(jsonReq);
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("dailyQuests.claim", jsonReq);
		return ret;
	}
	/// <summary>
	/// Claims daily progress rewards and sets the state string in the same request.
	/// </summary>
	public static CibaRequest DailyQuest_ProgressRewardClaim(List<IReward> rewards, string stateName, string valueStr)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		for (int i = 0; i < rewards.Count; i++)
		{
			rewards[i].AS_ApplyAdd(jsonReq);
		}
		WorldData.states.AS_SetStrOne(stateName, valueStr, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("dailyQuests.progressRewardClaim", jsonReq);
		return ret;
	}
	/// <summary>
	/// Adds experience. A false result returns null with no client error recorded.
	/// </summary>
	public static CibaRequest PlayerBase_ExpAdd(int expAdd)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (!WorldData.playerBase.AS_ExpAdd(expAdd, jsonReq))
		{
			return null;
		}

		CibaRequest ret = GameClient.ANRequestManager.Add("playerBase.expAdd", jsonReq);
		return ret;
	}
	/// <summary>
	/// Writes the level-up and then runs talentTech.Check against the updated playerBase. Check
	/// receives no JSON, so nothing it does is added to this request.
	/// </summary>
	public static CibaRequest PlayerBase_LevelUp(int levelAdd, int exp)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		WorldData.playerBase.AS_LevelUp(levelAdd, exp, jsonReq);
		WorldData.talentTech.Check(WorldData.playerBase);
		CibaRequest ret = GameClient.ANRequestManager.Add("playerBase.levelUp", jsonReq);
		return ret;
	}
	/// <summary>
	/// Spends fuel. A failure returns a CibaRequestError with no client error recorded.
	/// </summary>
	public static CibaRequest PlayerInfo_FuelCost(int fuelCost)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (!WorldData.playerInfo.AS_FuelCost(fuelCost, jsonReq))
		{
			return new CibaRequestError("DataAPI: invalid data");
		}

		CibaRequest ret = GameClient.ANRequestManager.Add("playerInfo.fuelCost", jsonReq);
		return ret;
	}
	/// <summary>
	/// Adds fuelAdd fuel paid for with items. The fuel add is checked before the item cost, and
	/// either failure records the error and returns null.
	/// </summary>
	public static CibaRequest PlayerInfo_FuelAdd(int fuelAdd, PlayerItemChange itemCost)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (
			!WorldData.playerInfo.AS_FuelAdd(fuelAdd, jsonReq)
			|| !WorldData.items.AS_Cost(itemCost, jsonReq)
		)
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return null;
		}

		CibaRequest ret = GameClient.ANRequestManager.Add("playerInfo.fuelAdd", jsonReq);
		return ret;
	}
	/// <summary>
	/// Refreshes fuel with fuelCost and the new fuelRefreshTime. A failure records the error and
	/// returns null.
	/// </summary>
	public static CibaRequest PlayerInfo_FuelRefresh(int fuelCost, DateTime fuelRefreshTime)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (!WorldData.playerInfo.AS_FuelRefresh(fuelCost, fuelRefreshTime, jsonReq))
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return null;
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("playerInfo.fuelRefresh", jsonReq);
		return ret;
	}
	/// <summary>
	/// Converts account money into items: the money cost must pass before the items are written.
	/// </summary>
	public static CibaRequest Account_MoneyToToken(AccountChange accuntCost, PlayerItemChange itemAdd)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (!WorldData.account.AS_Cost(accuntCost, jsonReq))
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return null;
		}
		WorldData.items.AS_Add(itemAdd, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("account.moneyToToken", jsonReq);
		return ret;
	}
	/// <summary>
	/// Converts items into money: the item cost must pass before the money is written.
	/// </summary>
	public static CibaRequest Account_TokenToMoney(AccountChange accuntAdd, PlayerItemChange itemCost)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (!WorldData.items.AS_Cost(itemCost, jsonReq))
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return null;
		}
		WorldData.account.AS_Add(accuntAdd, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("account.tokenToMoney", jsonReq);
		return ret;
	}
	/// <summary>
	/// Creates a purchase order for productName through a real-time request started with Get(true).
	/// </summary>
	public static CibaRequest Order_Create(string productName)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		jsonReq.AddField("productName", productName);
		var rtjReq = GameClient.RTRequestManager.Get(true);
		return (rtjReq.Start("order.create", jsonReq));
	}

	/// <summary>
	/// Reports the client-side payment outcome for orderId through a real-time request.
	/// </summary>
	public static CibaRequest Order_ClientFinish(string orderId, bool paySucc, string productName)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		jsonReq.AddField("orderId", orderId);
		jsonReq.AddField("paySucc", paySucc);
		jsonReq.AddField("productName", productName);
		var rtjReq = GameClient.RTRequestManager.Get(true);
		return (rtjReq.Start("order.clientFinish", jsonReq));
	}

	/// <summary>
	/// Fetches mail for the language lang. This is the only call here using
	/// RTRequestManager.Get(false). The lang field is added after the request object is obtained
	/// but before Start.
	/// </summary>
	public static CibaRequest Mail_Get(string lang)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		CibaRTRequest rtReq = GameClient.RTRequestManager.Get(false);
		jsonReq.AddField("lang", lang);
		return rtReq.Start("mails.get", jsonReq);
	}

	/// <summary>
	/// Marks one mail as opened.
	/// </summary>
	public static CibaRequest Mail_Open(DataMail dataMail)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		VSWorldData.mails.AS_Open(dataMail, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("mails.open", jsonReq);
		return ret;
	}

	/// <summary>
	/// Deletes one mail.
	/// </summary>
	public static CibaRequest Mail_Delete(DataMail dataMail)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		VSWorldData.mails.AS_Delete(dataMail, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("mails.delete", jsonReq);
		return ret;
	}

	/// <summary>
	/// Claims one mail. A false claim records the error and returns null.
	/// </summary>
	public static CibaRequest Mail_Claim(DataMail dataMail)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (!VSWorldData.mails.AS_Claim(dataMail, jsonReq))
		{
			GameClient.SetClientReqDataCheckError("DataAPI: invalid data");
			return null;
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("mails.claim", jsonReq);
		return ret;
	}

	/// <summary>
	/// Deletes all mail. A false result returns null with no error recorded.
	/// </summary>
	public static CibaRequest Mail_DeleteAll()
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (!VSWorldData.mails.AS_DeleteAll(jsonReq))
		{
			return null;
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("mails.deleteAll", jsonReq);
		return ret;
	}

	/// <summary>
	/// Claims all mail. A false result returns null with no error recorded.
	/// </summary>
	public static CibaRequest Mail_ClaimAll()
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (!VSWorldData.mails.AS_ClaimAll(jsonReq))
		{
			return null;
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("mails.claimAll", jsonReq);
		return ret;
	}
	
	/// <summary>
	/// Stores d and its check string in the given save slot.
	/// </summary>
	public static CibaRequest DataSlot_Set(DataSaveSlot dataSlot, JSONObject d, string check)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		VSWorldData.saveSlots.AS_Set(dataSlot, d, check, jsonReq);
		CibaRequest ret = GameClient.ANRequestManager.Add("dataSlots.set", jsonReq);
		return ret;
	}

	/// <summary>
	/// Requests the PVP records; only the base fields are sent.
	/// </summary>
	public static CibaRequest CruisePVPRecord_Get()
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		CibaRequest ret = GameClient.ANRequestManager.Add("cruisePVPRecords.get", jsonReq);
		return ret;
	}

	/// <summary>
	/// Requests the defence notices; only the base fields are sent.
	/// </summary>
	public static CibaRequest CruisePVPRecord_GetDefenceNotice()
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		CibaRequest ret = GameClient.ANRequestManager.Add("cruisePVPRecords.getDefenceNotice", jsonReq);
		return ret;
	}

	/// <summary>
	/// Acknowledges defence notices and then applies any rewards. A failed acknowledgement returns
	/// a CibaRequestError before any reward is written.
	/// </summary>
	public static CibaRequest CruisePVPRecord_DefenceNoticeAck(DataCruisePVPRecordList pvpRecordList, List<IReward> rewards)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (!pvpRecordList.AS_DefenceNoticeAck(jsonReq))
		{
			return new CibaRequestError("DataAPI: invalid data");
		}
		if (rewards != null)
		{
			for (int i = 0; i < rewards.Count; i++)
			{
				rewards[i].AS_ApplyAdd(jsonReq);
			}
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("cruisePVPRecords.defenceNoticeAck", jsonReq);
		return ret;
	}

	/// <summary>
	/// Marks new PVP records as read. A false result returns a CibaRequestError.
	/// </summary>
	public static CibaRequest CruisePVPRecord_NewRead(DataCruisePVPRecordList pvpRecordList)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (!pvpRecordList.AS_NewRead(jsonReq))
		{
			return new CibaRequestError("DataAPI: invalid data");
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("cruisePVPRecords.newRead", jsonReq);
		return ret;
	}

	/// <summary>
	/// Deletes PVP records through the list's own AS_Delete. The next overload deletes only record,
	/// using the same action name.
	/// </summary>
	public static CibaRequest CruisePVPRecord_Delete(DataCruisePVPRecordList pvpRecordList)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (!pvpRecordList.AS_Delete(jsonReq))
		{
			return new CibaRequestError("DataAPI: invalid data");
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("cruisePVPRecords.delete", jsonReq);
		return ret;
	}

	public static CibaRequest CruisePVPRecord_Delete(DataCruisePVPRecordList pvpRecordList, DataCruisePVPRecord record)
	{
		JSONObject jsonReq = GameClient.GenReqJson();
		if (!pvpRecordList.AS_Delete(record, jsonReq))
		{
			return new CibaRequestError("DataAPI: invalid data");
		}
		CibaRequest ret = GameClient.ANRequestManager.Add("cruisePVPRecords.delete", jsonReq);
		return ret;
	}
}
