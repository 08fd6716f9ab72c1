/*
 * Client-side model of cruise fleets, the enemy each fleet meets while cruising, and the medals
 * that carry stat values. DataCruiseFleet holds five unit slots and cruise progress parsed from
 * server JSON. A fleet reaches its enemy through VSWorldData.cruiseEnemies, a DataCruiseEnemyList
 * indexed by the same id. DTCL_RefreshEnemy picks a battle mode and calls DTRL_PreparePVP or
 * DTRL_PreparePVE, which set inPrepare and issue DataAPI requests whose callbacks clear it again.
 * The RW_, AS_ and DP_ methods write named request fields into a caller-supplied JSON object, and
 * the RW_ and AS_ methods also update local state. CreateEnemyInfo then turns a ready enemy into a
 * VSCruiseEnemyInfo backed by a freshly built PlayerData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WelveNo;
using CibaLua;
using LuaInterface;

/// <summary>
/// Enemy assigned to one fleet id. The mode decides which payload counts: pvp JSON for PVP, and pve
/// info for Boss, Guerrilla and Normal.
/// </summary>
public class DataCruiseEnemy
{
	#region props
	/// <summary>
	/// Raw opponent data for PVP; its "id" string field is read as the opponent's user id by
	/// CreateEnemyInfo and AS_PVPRecordAdd.
	/// </summary>
	public JSONObject pvp;
	public VSCruiseFleetPVEInfo pve;
	public VSCruiseMode mode;
	public int id;
	/// <summary>
	/// True while a prepare request is outstanding. It makes both isReady and isEmpty false, so
	/// DTCL_RefreshEnemy will not start a second preparation meanwhile.
	/// </summary>
	public bool inPrepare;
	#endregion

	#region ctors
	/// <summary>
	/// Empty slot for a fleet id, created by DataCruiseEnemyList.Get when the server sent no entry
	/// for it.
	/// </summary>
	public DataCruiseEnemy(int id)
	{
        this.id = id;
		this.pvp = null;
		this.pve = null;
		this.mode = VSCruiseMode._None;
		this.inPrepare = false;
	}

	/// <summary>
	/// Parses one server entry; "id" and "mode" are read without a HasField check, while "pvp" and
	/// "pve" are optional.
	/// </summary>
	public DataCruiseEnemy(JSONObject data)
	{
		this.id = (int)data["id"].n;

		if (data.HasField("pvp")) this.pvp = data["pvp"].Copy();
		else this.pvp = null;

		if (data.HasField("pve"))
		{
			JSONObject pve = data["pve"].Copy();
			// A present but empty pve object leaves pve null, and the consistency check below then
			// resets any PVE mode to _None.
			if (pve != null && pve.Count > 0) this.pve = VSCruiseFleetPVEInfo.Load(pve);
		}
		else this.pve = null;

		// An empty mode string means no enemy; otherwise the string is parsed as VSCruiseMode,
		// with _None passed as the fallback.
		if (data["mode"].str == string.Empty) this.mode = VSCruiseMode._None;
		else this.mode = CibaStrReader.ReadEnum<VSCruiseMode>(data["mode"].str, VSCruiseMode._None);

		this.inPrepare = false;

		// error fix
		if (this.mode == VSCruiseMode.PVP)
		{
			if (this.pvp == null || this.pvp.Count == 0)
			{
				CibaLog.Error("DataCruiseEnemy: mode=PVP but pvp is null");
				this.mode = VSCruiseMode._None;
				this.pvp = null;
				this.pve = null;
			}
		}
		if (this.mode == VSCruiseMode.Boss || this.mode == VSCruiseMode.Guerrilla || this.mode == VSCruiseMode.Normal)
		{
			if (this.pve == null)
			{
				CibaLog.Error("DataCruiseEnemy: mode=PVE but pve is null");
				this.mode = VSCruiseMode._None;
				this.pvp = null;
				this.pve = null;
			}
		}
	}
	#endregion

	#region props

	public bool isEmpty { get { return this.mode == VSCruiseMode._None && !this.inPrepare; } }
	/// <summary>
	/// True only when no request is pending and the payload matching the mode is present; both
	/// CreateEnemyInfo variants return null otherwise.
	/// </summary>
	public bool isReady
	{
		get
		{
			if (inPrepare) return false;

			if (this.mode == VSCruiseMode.PVP && this.pvp != null && this.pvp.Count > 0) return true;
			if (this.mode == VSCruiseMode.Boss || this.mode == VSCruiseMode.Guerrilla || this.mode == VSCruiseMode.Normal)
			{
				if (this.pve != null) return true;
			}
			return false;
		}
	}
	#endregion

	public void FillDataPVP(JSONObject pvp)
	{
		this.pvp = pvp.Copy();
	}

	/// <summary>
	/// Fails for a missing or locked fleet (level 0). It drops both payloads and sets mode PVP at
	/// once, so the enemy counts as non-empty but not ready until pvp arrives. Sends the fleet id,
	/// the literal mode "PVP" and the fleet's cached dpScore.
	/// </summary>
	public bool RW_PreparePVP(DataCruiseFleet fleet, JSONObject reqData)
	{
		if(fleet == null || fleet.level == 0)
		{
			CibaLog.Error("DataCruiseEnemy.RW_PreparePVP: Exception to data control");
			return false;
		}

		this.pvp = null;
		this.pve = null;
		this.mode = VSCruiseMode.PVP;


		JSONObject sendData = JSONObject.obj;
		reqData.AddField("cruisePreparePVP", sendData);
		sendData.AddField("id", fleet.id);
		sendData.AddField("mode", "PVP");
		sendData.AddField("score", fleet.dpScore);
		return true;
	}

	/// <summary>
	/// Unlike PVP, the pve payload is built on the client, stored here immediately and sent
	/// serialized together with the mode name.
	/// </summary>
	public bool AS_PreparePVE(DataCruiseFleet fleet, VSCruiseMode mode, VSCruiseFleetPVEInfo pve, JSONObject reqData)
	{
		if (fleet == null || fleet.level == 0)
		{
			CibaLog.Error("DataCruiseEnemy.AS_PreparePVE: Exception to data control");
			return false;
		}

		this.pvp = null;
		this.pve = pve;
		this.mode = mode;

		JSONObject sendData = JSONObject.obj;
		reqData.AddField("cruisePreparePVE", sendData);
		sendData.AddField("id", fleet.id);
		sendData.AddField("pve", pve.ToJSONObject());
		sendData.AddField("mode", mode.ToString());
		return true;
	}

	/// <summary>
	/// Resets to the empty state and writes a clear request carrying only the fleet id.
	/// </summary>
	public bool AS_Clear(DataCruiseFleet fleet, JSONObject reqData)
	{
		if (fleet == null || fleet.level == 0)
		{
			CibaLog.Error("DataCruiseEnemy.AS_Clear: Exception to data control");
			return false;
		}

		this.pve = null;
		this.pvp = null;
		this.mode = VSCruiseMode._None;

		JSONObject sendData = JSONObject.obj;
		reqData.AddField("cruiseEnemyClear", sendData);
		sendData.AddField("id", fleet.id);
		return true;
	}

	/// <summary>
	/// Reads the opponent id from pvp before clearing it, so pvp must still hold the opponent at
	/// the time of the call; afterwards the enemy is empty.
	/// </summary>
	public bool AS_PVPRecordAdd(DataCruiseFleet fleet, JSONObject reqData)
	{
		if (fleet == null || fleet.level == 0)
		{
			CibaLog.Error("DataCruiseEnemy.AS_Clear: Exception to data control");
			return false;
		}

		JSONObject sendData = JSONObject.obj;
		reqData.AddField("cruisePVPRecordAdd", sendData);
		sendData.AddField("id", fleet.id);
		sendData.AddField("enemyUserId", this.pvp["id"].str);
		this.pve = null;
		this.pvp = null;
		this.mode = VSCruiseMode._None;
		return true;
	}

	/// <summary>
	/// Skips the request when there is nothing to clear.
	/// </summary>
	public void DTRL_Clear(DataCruiseFleet fleet)
	{
		if (this.isEmpty) return;
		DataAPI.CruiseEnemies_Clear(fleet, this);
	}

	/// <summary>
	/// Sets inPrepare before sending. Success stores the response's "pvp" field; failure resets to
	/// empty. The request is returned so callers can attach more handlers, as DTCL_RefreshEnemy
	/// does for response code 201.
	/// </summary>
	public CibaRequest DTRL_PreparePVP(DataCruiseFleet fleet)
	{
		this.inPrepare = true;
		this.pvp = null;
		CibaRequest require = DataAPI.CruiseEnemies_PreparePVP(fleet, this);
		require.AddRspSucc(delegate(CibaRequest r)
		{
			this.pvp = require.dataRsp["pvp"];
			this.inPrepare = false;
		});
		require.AddRspFail(delegate(CibaRequest r)
		{
			this.pvp = null;
			this.mode = VSCruiseMode._None;
			this.inPrepare = false;
		});
		return require;
	}

	/// <summary>
	/// Generates the PVE enemy with a Lua function named from the mode, e.g. Boss gives
	/// "CruiseFleetPVECreate.Boss", which fills pveInfo. The success handler only clears inPrepare
	/// and does not store pve itself; failure resets to empty.
	/// </summary>
	public void DTRL_PreparePVE(DataCruiseFleet fleet, VSCruiseMode mode)
	{
		this.inPrepare = true;

		string funcKey = string.Format("CruiseFleetPVECreate.{0}", mode.ToString());
		LuaFunction func = CibaLuaManager.instance.GetFunction(funcKey);
		if (func == null) CibaLog.Error("DTRL_PreparePVE: lua function no found: " + funcKey);

		VSCruiseFleetPVEInfo pveInfo = new VSCruiseFleetPVEInfo();
		func.Call<PlayerData, DataCruiseFleet, VSCruiseFleetPVEInfo, bool>(WorldData.player, fleet, pveInfo, false);

		CibaRequest require = DataAPI.CruiseEnemies_PreparePVE(fleet, this, mode, pveInfo);
		require.AddRspSucc(delegate(CibaRequest r)
		{
			this.inPrepare = false;
		});
		require.AddRspFail(delegate(CibaRequest r)
		{
			this.pve = null;
			this.mode = VSCruiseMode._None;
			this.inPrepare = false;
		});
	}
	#region ctor help
	/// <summary>
	/// Builds a new PlayerData from the stored payload, loads its source list and global values,
	/// then takes its fleet. PVP uses the configured PVPMFLevel and the opponent user id; PVE uses
	/// nameKey and MFLevel from pve. Returns null when not ready or when the built player has no
	/// fleet.
	/// </summary>
	public VSCruiseEnemyInfo CreateEnemyInfo()
	{
		if (!this.isReady) return null;
		VSCruiseEnemyInfo result = new VSCruiseEnemyInfo();
		if (this.mode == VSCruiseMode.PVP)
		{
			result.mode = this.mode;
			result.nameKey = string.Empty;
			result.MFLevel = (int)ConfigCruise.instance.PVPMFLevel;
			result.userId = this.pvp["id"].str;
			PlayerData enemy = new PlayerData();
			enemy.LoadCruiseFleetPVP(this.pvp);
			enemy.LoadSourceList();
			enemy.CalcGlobal();
			result.player = enemy;

			DataCruiseFleet fleet = enemy.cruiseFleets.Get();
			if (fleet == null)
			{
				CibaLog.Error("CreateEnemyInfo, no fleet");
				return null;
			}
			result.fleetId = fleet.id;
		}
		else
		{
			result.mode = this.mode;
			result.nameKey = this.pve.nameKey;
			result.MFLevel = this.pve.MFLevel;
			result.userId = string.Empty;
			PlayerData enemy = new PlayerData();
			enemy.LoadCruiseFleetPVE(this.pve, this.mode);
			enemy.LoadSourceList();
			enemy.CalcGlobal();
			result.player = enemy;

			DataCruiseFleet fleet = enemy.cruiseFleets.Get();
			if (fleet == null)
			{
				CibaLog.Error("CreateEnemyInfo, no fleet");
				return null;
			}
			result.fleetId = fleet.id;
		}
		return result;
	}
	#endregion


	/// <summary>
	/// Only PVE enemies qualify, and only mode, nameKey and MFLevel are filled, with no player; PVP
	/// returns null.
	/// </summary>
	public VSCruiseEnemyInfo CreateEnemyInfoForFastFight()
	{
		if (!this.isReady) return null;

		if (this.mode != VSCruiseMode.PVP)
		{
			VSCruiseEnemyInfo result = new VSCruiseEnemyInfo();
			result.mode = this.mode;
			result.nameKey = this.pve.nameKey;
			result.MFLevel = this.pve.MFLevel;
			return result;
		}
		return null;
	}
	
	/// <summary>
	/// Generates a fresh PVE description through the same Lua function as DTRL_PreparePVE, but
	/// stores nothing and sends no request.
	/// </summary>
	public static VSCruiseEnemyInfo CreateEnemyInfoForFastFight(DataCruiseFleet fleet, VSCruiseMode mode)
	{
		string funcKey = string.Format("CruiseFleetPVECreate.{0}", mode.ToString());
		LuaFunction func = CibaLuaManager.instance.GetFunction(funcKey);
		if (func == null) CibaLog.Error("GetForFastFight: lua function no found: " + funcKey);

		VSCruiseFleetPVEInfo pveInfo = new VSCruiseFleetPVEInfo();
		func.Call<PlayerData, DataCruiseFleet, VSCruiseFleetPVEInfo, bool>(WorldData.player, fleet, pveInfo, false);

		VSCruiseEnemyInfo result = new VSCruiseEnemyInfo();
		result.mode = mode;
		result.nameKey = pveInfo.nameKey;
		result.MFLevel = pveInfo.MFLevel;
		return result;
	}
}

/// <summary>
/// Enemies indexed directly by id, which is also the owning fleet's id; unused indices hold null.
/// </summary>
public class DataCruiseEnemyList
{
	public bool init;
	public const string dataTarget = "cruiseEnemies";

	/// <summary>
	/// Starts with one null entry so index 0 exists.
	/// </summary>
	List<DataCruiseEnemy> _list	= new List<DataCruiseEnemy>(new DataCruiseEnemy[1]);

	public DataCruiseEnemyList()
	{}

	/// <summary>
	/// Does nothing when "cruiseEnemies" is absent, so existing entries survive. Each entry lands
	/// at its own id with null padding, e.g. ids 2 and 5 give six slots with nulls at 0, 1, 3 and
	/// 4. A parse error in one entry reports it and returns at once, leaving earlier entries loaded
	/// and init unchanged.
	/// </summary>
	public void FillData(JSONObject data)
	{
		try
		{
			if (!data.HasField(dataTarget)) return;
			_list.Clear();
			_list.Add(null);

			JSONObject champions = data[dataTarget];
			for (int i = 0; i < champions.Count; i++)
			{
				try
				{
					DataCruiseEnemy enemy = new DataCruiseEnemy(champions[i]);
					while (_list.Count <= enemy.id)
					{
						_list.Add(null);
					}
					_list[enemy.id] = enemy;
				}
				catch (Exception e)
				{
					GameClient.SetRspDataParseError("DataCruiseEnemyList.FillData", data, e.Message + "&&number=" + i + "&&" + champions[i].ToString(), e.StackTrace);
					return;
				}
			}
			this.init = true;
		}
		catch (Exception e)
		{
			GameClient.SetRspDataParseError("DataCruiseEnemyList.FillData", data, e.Message, e.StackTrace);
		}
	}
	public void FillData(CibaRequest require)
	{
		FillData(require.dataRsp);
	}

	/// <summary>
	/// Grows the list as needed and lazily creates an empty enemy, so any non-negative id yields an
	/// object.
	/// </summary>
	public DataCruiseEnemy Get(int id)
	{
		while (_list.Count <= id)
		{
			_list.Add(null);
		}

		if (_list[id] == null) _list[id] = new DataCruiseEnemy(id);
		return _list[id];
	}
}

/// <summary>
/// Serialized with short keys: n for name, q for quality, l for level and s for star, the same in
/// parsing, saving and CheckData.
/// </summary>
public class DataMedal
{
	public int id;
	public string name = string.Empty;
	public int quality;
	public int level;
	public int star;

	public DataMedal(JSONObject data)
	{
		this.id = (int) data["id"].n;
		this.name = data["n"].str;
		this.quality = (int) data["q"].n;
		this.level = (int) data["l"].n;
		this.star = (int) data["s"].n;
	}

	public DataMedal()
	{
	}

	public JSONObject ToJsonObject()
	{
		JSONObject result = JSONObject.obj;
		result.AddField("id", this.id);
		result.AddField("n", this.name);
		result.AddField("q", this.quality);
		result.AddField("l", this.level);
		result.AddField("s", this.star);
		return result;
	}

	/// <summary>
	/// Same fields as ToJsonObject, with the owning fleet id added first.
	/// </summary>
	public JSONObject ToJsonObject(int cruiseFleetId)
	{
		JSONObject result = JSONObject.obj;
		result.AddField("cruiseFleetId", cruiseFleetId);
		result.AddField("id", this.id);
		result.AddField("n", this.name);
		result.AddField("q", this.quality);
		result.AddField("l", this.level);
		result.AddField("s", this.star);
		return result;
	}

	public JSONObject ToJsonObject_IdOnly()
	{
		JSONObject result = JSONObject.obj;
		result.AddField("id", this.id);
		return result;
	}

	/// <summary>
	/// Compares every field except id against server data.
	/// </summary>
	public bool CheckData(JSONObject data)
	{
		if (this.name != data["n"].str) return false;
		if (quality != (int)data["q"].n) return false;
		if (level != (int)data["l"].n) return false;
		if (star != (int)data["s"].n) return false;
		return true;
	}

	/// <summary>
	/// One localized line per stat; the second line appears only when charType2 is above zero.
	/// </summary>
	public string desc
	{
		get
		{
			InfoDriver info = InfoDriver.Get(this.name);
			string result = CibaLocalization.FormatCore("Char", info.charType.ToString(), CharTypeValueHelper.Format(info.charType, this.value));
			if (info.charType2 > 0) result += "\n" + CibaLocalization.FormatCore("Char", info.charType2.ToString(), CharTypeValueHelper.Format(info.charType2, this.value2));
			return result;
		}
	}

	public InfoDriver info
	{
		get
		{
			return InfoDriver.Get(this.name);
		}
	}

	/// <summary>
	/// With level 3 and star 2 the effective level is 2 + 2 × starUpAddFactor, and the result is
	/// (valueBase + effective level × valueLevelAdd) scaled by ValueFactor indexed by quality.
	/// </summary>
	public float value
	{
		get
		{
			InfoDriver info = InfoDriver.Get(this.name);
			float level = this.level - 1 /* 1基转0基 */ + ConfigPartGrowth.starUpAddFactor * star;
			return (info.valueBase + level * info.valueLevelAdd) * ConfigDriver.instance.ValueFactor[this.quality];
		}
	}

	public int valueInt
	{
		get
		{
			// Cast truncates toward zero, e.g. 12.9 becomes 12.
			return (int)value;
		}
	}

	/// <summary>
	/// Same formula as value, applied to the second stat's base and growth.
	/// </summary>
	public float value2
	{
		get
		{
			InfoDriver info = InfoDriver.Get(this.name);
			float level = this.level - 1 /* 1基转0基 */ + ConfigPartGrowth.starUpAddFactor * star;
			return (info.valueBase2 + level * info.valueLevelAdd2) * ConfigDriver.instance.ValueFactor[this.quality];
		}
	}
}

/// <summary>
/// One cruise fleet. The player's own fleets are parsed from JSON; other fleets use the list
/// constructor.
/// </summary>
public class DataCruiseFleet
{
	#region props
	/// <summary>
	/// Slot lists: units hold names with an empty string for an empty slot, customUnits hold ids
	/// with 0 for empty; prefabUnits and counts are set only by the list constructor.
	/// </summary>
	public List<string> units { get; private set; }
	public List<int> customUnits { get; private set; }
	public List<string> prefabUnits { get; private set; }
	public List<int> counts { get; private set; }
	public List<DataMedal> medals { get; private set; }

	public string name = string.Empty;
	public int id;
	public int level;
	public bool init { get; private set; }
	/// <summary>
	/// Set by the LM_ setters and cleared by DP_SaveUnits.
	/// </summary>
	public bool dirty { get; private set; }
	/// <summary>
	/// A level of 0 marks the fleet as locked.
	/// </summary>
	public bool isLocked { get { return this.level == 0; } }
	public bool isMainPlayer = true;
	public VSCruiseMode fleetMode;
	public DateTime startTime;
	public int battleCount;
	public int winPoint;
	public int winCount;
	public int battlePlayState;
	public int dpScore;
	public VSCruiseMode nextModeSuggest;
	public int lockRefreshEnemy;
	

	/// <summary>
	/// Cruising means startTime holds a real time rather than the no-init marker.
	/// </summary>
	public bool isInCruising { get { return !DateTimeHelper.IsNoInitTime(this.startTime); } }
	public float cruiseMinutesPerSupply { get { return ConfigCruise.GetFleetInfo(this.id).cruiseCostMinutes; } }
	public int maxBattle { get { return ConfigCruise.GetFleetInfo(this.id).maxBattle; } }
	public float noSupplyBattleProb { get { return ConfigCruise.GetFleetInfo(this.id).noSupplyBattleProb; } }
	public float battleNormalProb { get { return ConfigCruise.GetFleetInfo(this.id).battleNormalProb; } }
	public float battleBossProb { get { return ConfigCruise.GetFleetInfo(this.id).battleBossProb; } }
	public float battlePVPProb { get { return ConfigCruise.GetFleetInfo(this.id).battlePVPProb; } }

	/// <summary>
	/// Shares this fleet's id; the first access creates an empty enemy entry.
	/// </summary>
	public DataCruiseEnemy cruiseEnemy { get { return VSWorldData.cruiseEnemies.Get(this.id); } }
	/// <summary>
	/// Checks the first five slots; a slot counts as filled when it has a custom unit id or a unit
	/// name.
	/// </summary>
	public bool isFull
	{
		get
		{
			for (int i = 0; i < 5; i++)
			{
				if (this.customUnits[i] == 0 && this.units[i] == string.Empty) return false;
			}
			return true;
		}
	}
	#endregion

	#region ctors
	/// <summary>
	/// Non-player fleet built from given lists, stored as passed; it starts unlocked at level 1,
	/// not cruising, with customUnits null.
	/// </summary>
	public DataCruiseFleet(int id, VSCruiseMode mode, string name, List<string> units, List<string> pefabUnits, List<int> counts)
	{
		this.isMainPlayer = false;
		this.customUnits = null;
		this.name = name;
		this.fleetMode = mode;
		this.units = units;
        this.counts = counts;

		this.medals = new List<DataMedal>();
		this.prefabUnits = pefabUnits;

        this.id = id;
		this.level = 1;
		this.startTime = CibaDateTime.NO_INIT_DATETIME;
		this.battleCount = 0;
		this.init = true;
		this.dirty = false;
	}

    /// <summary>
    /// Locked placeholder with level 0 and five empty slots.
    /// </summary>
    public DataCruiseFleet(int id)
	{
		this.isMainPlayer = false;
		this.id = id;
		this.units = new List<string>();
		this.customUnits = new List<int>();
		this.medals = new List<DataMedal>();
		this.prefabUnits = null;
		this.counts = null;
		for (int i = 0; i < 5; ++i)
		{
			this.units.Add(string.Empty);
		}
		for (int i = 0; i < 5; ++i)
		{
			this.customUnits.Add(0);
		}
		
		this.level = 0;
		this.startTime = CibaDateTime.NO_INIT_DATETIME;
		this.battleCount = 0;
		this.winPoint = 0;
		this.winCount = 0;
		this.battlePlayState = 0;

		this.init = true;
		this.dirty = false;
	}
	/// <summary>
	/// Player fleet parsed from short keys. "t" is a timestamp string for the cruise start; arrays
	/// shorter than five leave the remaining slots empty.
	/// </summary>
	public DataCruiseFleet(JSONObject data)
	{
		this.isMainPlayer = true;
		this.units = new List<string>();
		this.customUnits = new List<int>();
		this.medals = new List<DataMedal>();
		this.prefabUnits = null;
		this.counts = null;
		for (int i = 0; i < 5; ++i)
		{
			this.units.Add(string.Empty);
		}
		for (int i = 0; i < 5; ++i)
		{
			this.customUnits.Add(0);
		}
		this.id = (int)data["id"].n;
		this.level = (int)data["l"].n;
		this.startTime = CibaDateTime.TimestampToDateTime(data["t"].str);
		this.battleCount = (int)data["b"].n;
		this.winPoint = (int)data["p"].n;
		this.winCount = (int)data["w"].n;
		this.battlePlayState = (int)data["y"].n;
		
		JSONObject unitData = data["u"];
		JSONObject customUnitData = data["c"];
		for (int i = 0; i < unitData.list.Count; i++)
		{
			this.units[i] = unitData.list[i].str;
		}
		for (int i = 0; i < customUnitData.list.Count; i++)
		{
			this.customUnits[i] = (int)customUnitData.list[i].n;
		}

		this.init = true;
		this.dirty = false;

		this.lockRefreshEnemy = 0;
	}
	#endregion
	
	#region logits help
	/// <summary>
	/// Tests the configured percentages, cast to int, in order PVP, Boss, Normal; Guerrilla is the
	/// fallback.
	/// </summary>
	public VSCruiseMode RandomMode()
	{
		CibaProbability pf = CibaProbability.New(100);
		if (pf.Test((int)this.battlePVPProb)) return VSCruiseMode.PVP;
		if (pf.Test((int)this.battleBossProb)) return VSCruiseMode.Boss;

		if (pf.Test((int)this.battleNormalProb)) return VSCruiseMode.Normal;

		return VSCruiseMode.Guerrilla;
	}
    /// <summary>
    /// Same order without PVP; DTCL_RefreshEnemy uses it when a PVP request fails with code 201.
    /// </summary>
    public VSCruiseMode RandomMode_NoPVP()
    {
        CibaProbability pf = CibaProbability.New(100);
        if (pf.Test((int)this.battleBossProb)) return VSCruiseMode.Boss;

        if (pf.Test((int)this.battleNormalProb)) return VSCruiseMode.Normal;

        return VSCruiseMode.Guerrilla;
    }

	/// <summary>
	/// Names that are not found among the player's units are skipped.
	/// </summary>
	public List<int> GetUnitIds()
	{
		List<int> result = new List<int>();
		for (int i = 0; i < this.units.Count; i++)
		{
			if (this.units[i] != string.Empty)
			{
				DataGenericUnitEx unit = WorldData.units.Get(this.units[i]);
				if (unit == null) continue;
				result.Add(unit.id);
			}
		}
		return result;
	}

    /// <summary>
    /// For each custom unit, adds its root id, then every slot id above zero; duplicates are kept.
    /// </summary>
    public List<int> GetCustomUnitPartIds()
    {
        List<int> result = new List<int>();
        for (int i = 0; i < this.customUnits.Count; i++)
        {
            if (this.customUnits[i] == 0) continue;
            DataCustomUnit unit = WorldData.customUnits.Get(this.customUnits[i]);
            
            if (unit.rootId > 0) result.Add(unit.rootId);
            for (int j = 0; j < unit.slots.Count; ++j)
            {
                DataAssembleUnit.SSlot slot = unit.slots[j];
                if (slot.id > 0) result.Add(unit.slots[j].id);
            }
        }
        return result;
    }

	public List<string> GetUnitNames()
	{
		List<string> result = new List<string>();
		for (int i = 0; i < this.units.Count; i++)
		{
			if (this.units[i] != string.Empty) result.Add(this.units[i]);
		}
		return result;
	}

	public List<int> GetCustomUnitIds()
	{
		List<int> result = new List<int>();
		for (int i = 0; i < this.customUnits.Count; i++)
		{
			if (this.customUnits[i] != 0) result.Add(this.customUnits[i]);
		}
		return result;
	}

	public bool IsUnitInUse(string name)
	{
		return this.units.Find(p => p == name) != null;
	}

	public bool IsCustomUnitInUse(int id)
	{
		return this.customUnits.Contains(id);
	}

    public bool IsPrefabUnitInUse(string name)
    {
        return this.prefabUnits.Contains(name );
    }

	/// <summary>
	/// Sums scores over three lists, skipping any that is null. counts is indexed in step with both
	/// prefabUnits and units. A prefab with count 3 and score 50 adds 150; counts of 1 or less add
	/// the score once. Unit counts are passed on only for Computer players with a positive count.
	/// </summary>
	public int GetScore(PlayerData player)
	{
		int result = 0;
		if (this.customUnits != null)
		{
			for (int i = 0; i < this.customUnits.Count; ++i)
			{
				if (this.customUnits[i] > 0)
				{
					DataCustomUnit customUnit = player.customUnits.Get(this.customUnits[i]);
					result += customUnit.GetScore(player);
				}
			}
		}
		if (this.prefabUnits != null)
		{
			for (int i = 0; i < this.prefabUnits.Count; ++i)
			{
				if (!string.IsNullOrEmpty(this.prefabUnits[i]))
				{
                    DataPrefabUnit prefabUnit = player.prefabUnits.Get(this.prefabUnits[i]);
                    if (this.counts != null && this.counts[i] > 1)
                    {
                        result += prefabUnit.GetScore(player) * this.counts[i];
                    }
                    else
                    {
                        result += prefabUnit.GetScore(player);
                    }
				}
			}
		}
		if (this.units != null)
		{
			for (int i = 0; i < this.units.Count; ++i)
			{
				if (!string.IsNullOrEmpty(this.units[i]))
				{
					DataGenericUnitEx unit = player.units.Get(this.units[i]);
					if (player.playerType == PlayerType.Computer && this.counts != null && this.counts[i] > 0)
					{
						result += unit.GetScore(player, this.counts[i]);
					}
					else
					{
						result += unit.GetScore(player, 0);
					}
				}
			}
		}
		return result;
	}
	#endregion

	#region logic modify

	/// <summary>
	/// Marks the fleet dirty so the next DP_SaveUnits sends the slots; slot indexes the five-entry
	/// list.
	/// </summary>
	public void LM_SetUnitInUse(string name, int slot)
	{
		this.units[slot] = name;
		this.dirty = true;
	}

	public void LM_SetCustomUnitInUse(int id, int slot)
	{
		this.customUnits[slot] = id;
		this.dirty = true;
	}
	#endregion


	#region data realations
	/// <summary>
	/// Coroutine that only breaks early. Supplies earned = floor(minutes since startTime / minutes
	/// per supply): 95 minutes at 30 per supply gives 3, and the new start is start + 90 minutes,
	/// keeping 5 leftover minutes. If battleCount 8 plus 3 exceeds maxBattle 10, only 2 are granted
	/// and the start becomes now. A negative result logs the times and returns the fleet.
	/// </summary>
	public IEnumerator DTCL_Refresh()
	{
		if (this.isLocked || !this.isFull) yield break;
		if (this.isInCruising)
		{
			DateTime now = CibaNetworkTime.time;
			int earnedBatteryCount = Mathf.FloorToInt((float)now.Subtract(this.startTime).TotalMinutes / this.cruiseMinutesPerSupply);

			if (earnedBatteryCount > 0)
			{
				DateTime newProvisionTime = this.startTime.AddMinutes(earnedBatteryCount * this.cruiseMinutesPerSupply);
				if (earnedBatteryCount + this.battleCount > this.maxBattle)
				{
					earnedBatteryCount = this.maxBattle - this.battleCount;
					newProvisionTime = now;
				}
				DataAPI.CruiseFleets_Refresh(this, earnedBatteryCount, newProvisionTime);
			}
			else if (earnedBatteryCount < 0)
			{
				CibaLog.Error("DataCruiseFleet.Refresh: time is bad, x=" + earnedBatteryCount + " && fuelRefreshTime=" + this.startTime + "&& now=" + now);
				DataAPI.CruiseFleets_Return(this, this.cruiseEnemy, null);
			}
		}
	}
	/// <summary>
	/// Recomputes the score and pushes it only when it differs from the cached dpScore.
	/// </summary>
	public void DTCL_RefreshScore()
	{
		if (this.isLocked || !this.isFull || !this.isInCruising) return;

		int thisScore = GetScore(WorldData.player);
		if(thisScore != this.dpScore)
		{
			this.dpScore = thisScore;
			DataAPI.CruiseFleets_PushOneScore(this);
		}
	}
	/// <summary>
	/// Paused while lockRefreshEnemy is positive. Clears the enemy when the fleet cannot fight or
	/// has no battles left, and keeps an existing or pending enemy. A PVP failure with code 201
	/// falls back to a non-PVP mode; other failures leave the enemy empty for a later refresh.
	/// </summary>
	public void DTCL_RefreshEnemy()
	{
		if (this.lockRefreshEnemy > 0) return;

		DataCruiseEnemy cruiseEmeny = VSWorldData.cruiseEnemies.Get(this.id);

		if (this.isLocked || !this.isFull || !this.isInCruising)
		{
			cruiseEmeny.DTRL_Clear(this);
			return;
		}
		if (this.battleCount <= 0)
		{
			cruiseEmeny.DTRL_Clear(this);
			return;
		}
		if (!cruiseEmeny.isEmpty) return;
        VSCruiseMode mode = VSCruiseMode._None;
        if (this.nextModeSuggest != VSCruiseMode._None)
        {
            mode = this.nextModeSuggest;
        }
        else
        {
            mode = this.RandomMode();
        }
        // Cleared before preparing, so a suggestion is used once.
        this.nextModeSuggest = VSCruiseMode._None;
		if (mode == VSCruiseMode.PVP)
		{
            cruiseEmeny.DTRL_PreparePVP(this).AddRspFail(delegate(CibaRequest r)
            {
                if (r.rspCode == 201)
                {
                    mode = this.RandomMode_NoPVP();
                    cruiseEmeny.DTRL_PreparePVE(this, mode);
                }
            });
		}
		else
		{
			cruiseEmeny.DTRL_PreparePVE(this, mode);
		}
	}
	/// <summary>
	/// PVP and Boss never fast fight, and Normal needs the configured VIP level. A rejected mode is
	/// stored in nextModeSuggest, so the next DTCL_RefreshEnemy prepares that same mode instead of
	/// rolling again.
	/// </summary>
	public bool GetForFastFight(out VSCruiseEnemyInfo info)
	{
		VSCruiseMode mode = this.RandomMode();
		if (mode == VSCruiseMode.PVP || mode == VSCruiseMode.Boss)
        {
            this.nextModeSuggest = mode;
			info = null;
			return false;
		}
        if (mode == VSCruiseMode.Normal && VSWorldData.topUp.vipLevel < (int)ConfigMisc.instance.CruiseNormalModeFastBattleVipLevelRequire)
        {
            this.nextModeSuggest = mode;
            info = null;
            return false;
        }

        this.nextModeSuggest = VSCruiseMode._None;
        info = DataCruiseEnemy.CreateEnemyInfoForFastFight(this, mode);
		return true;
	}

	
	/// <summary>
	/// Each DTRL_ wrapper passes this fleet together with its current enemy entry.
	/// </summary>
	public void DTRL_Sail()
	{
		DataAPI.CruiseFleets_Sail(this, this.cruiseEnemy);
	}
	public void DTRL_Return()
	{
        List<IReward> rewards = null;
        // A reward is attached only when the fleet has win points.
        if (winPoint > 0) rewards = new List<IReward>() { new RewardPlayerItem("CruiseWinPoint", this.winPoint, -1) };
		DataAPI.CruiseFleets_Return(this, this.cruiseEnemy, rewards);
	}
	public void DTRL_GivpUp(int winPointReduce, int battleUseCount)
	{
		DataAPI.CruiseFleets_GivpUp(this, this.cruiseEnemy, winPointReduce, battleUseCount);
	}
	public CibaRequest DTRL_BattlePlayStart(int fuelCost)
	{
		return DataAPI.CruiseFleets_BattlePlayStart(this, this.cruiseEnemy, fuelCost);
	}
	public CibaRequest DTRL_BattlePlayReset()
	{
		return DataAPI.CruiseFleets_BattlePlayReset(this);
	}
	#endregion

	#region data push help

	/// <summary>
	/// Sends nothing unless dirty. Writes the slot arrays under "u" and "c" plus a freshly computed
	/// score under "r", then clears dirty, so a second call adds nothing.
	/// </summary>
	public void DP_SaveUnits(JSONObject data)
	{
		if (!this.dirty) return;
		JSONObject sendData = JSONObject.obj;
		data.AddField("cruiseFleetUnits", sendData);
		sendData.AddField("id", this.id);

		JSONObject unitData = JSONObject.arr;
		sendData.AddField("u", unitData);
		for (int i = 0; i < this.units.Count; i++)
		{
			unitData.Add(this.units[i]);
		}

		JSONObject customUnitData = JSONObject.arr;
		sendData.AddField("c", customUnitData);
		for (int i = 0; i < this.customUnits.Count; i++)
		{
			customUnitData.Add(this.customUnits[i]);
		}
		sendData.AddField("r", this.GetScore(WorldData.player));

		this.dirty = false;
	}

	/// <summary>
	/// Sends the cached dpScore without recomputing it; DTCL_RefreshScore is what updates that
	/// value.
	/// </summary>
	public void DP_SaveScore(JSONObject data)
	{
		JSONObject sendData = JSONObject.obj;
		data.AddField("cruiseFleetScore", sendData);
		sendData.AddField("id", this.id);
		sendData.AddField("r", this.dpScore);
	}
	#endregion

}
