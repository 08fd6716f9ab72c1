/*
 * Models player-assembled units: DataAssembleUnit is a root part plus named slots of part ids and
 * five spAdds values, and DataCustomUnit adds an id, a nickname and dirty flags per area.
 * DataCustomUnitList keeps units both in an insertion-ordered id list and in a dictionary keyed by
 * id, changed together by FillData, AddInList and AS_Remove. Edits mark units dirty through the
 * DP_Dirty methods, LazyPush hands dirty units to DataAPI.CustomUnits_PushSub, and DP_Save or
 * DP_SaveSub write a unit's JSON into a request and clear its flags. CheckData compares server
 * JSON with local units and reports mismatches as client logic errors.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DataAssembleUnit : ICibaTPCheckable
{
	/// <summary>
	/// One slot entry: a name and the id of the part placed in it.
	/// </summary>
	public struct SSlot
	{
		public string name;
		public int id;
	}
	public int rootId = 0;
	public List<SSlot> slots = new List<SSlot>();
	/// <summary>
	/// Five entries, each created with value 0 by the constructor.
	/// </summary>
	public CibaTPInt[] spAdds = new CibaTPInt[5];
	
	
	public DataAssembleUnit()
	{
		for (int i = 0; i < spAdds.Length; i++)
			spAdds[i] = new CibaTPInt(0, string.Empty);
	}
	
	public virtual void TP_Check()
	{
		Array.ForEach(spAdds, i => i.TP_Check());
	}
	public string GetUnitName(PlayerData player)
	{
		DataPart part = player.parts.Get(rootId);
		return PartDefine.GetInfoUnitName(part.name);
	}

	public int GetLevel(PlayerData player)
	{
		DataPart part = player.parts.Get(rootId);
		return part.level;
	}
	
	/// <summary>
	/// Sums the scores of the root part and every slot part, skipping ids the player has no part
	/// for; e.g. root 100, slots 40 and a missing id give 140.
	/// </summary>
	public int GetScore(PlayerData player)
	{
		int score = 0;
		{
			DataPart part = player.parts.Get(rootId);
			if (part != null)
				score += part.score;
		}
		for (int i = 0; i < slots.Count; i++)
		{
			DataPart part = player.parts.Get(slots[i].id);
			if (part != null)
				score += part.score;
		}
		return score;
	}
}


public class DataCustomUnit : DataAssembleUnit
{
	public int id = 0;
	public string nickName;
	
	public DataCustomUnit()
	{
		this.dirtyNickName = false;
		this.dirtyRoot = false;
		this.dirtySlots = false;
		this.dirtySpAdds = false;
	}

	public DataCustomUnit(JSONObject data)
	{
		// Dirty flags start false even for a unit just parsed, so loading never triggers a push.
		this.dirtyNickName = false;
		this.dirtyRoot = false;
		this.dirtySlots = false;
		this.dirtySpAdds = false;

		id = (int)data["id"].n;
		rootId = (int)data["rootId"].n;
		nickName = data["nickName"].str;

		JSONObject spAddJsonObject = data["spAdds"];
		int i;
		// Fills spAdds by position from the JSON array; entries past its length keep value 0.
		for (i = 0; i < spAddJsonObject.Count; i++)
			this.spAdds[i].value = (int)spAddJsonObject[i].n;
		
		JSONObject slotsJsonObject = data["slots"];
		for (int j = 0; j < slotsJsonObject.Count; j++)
		{
            this.slots.Add(new SSlot()
            {
				name = slotsJsonObject[j]["n"].str,
				id = (int)slotsJsonObject[j]["id"].n
            });
		}
	}

	public bool dirtyNickName
	{
		get;
		private set;
	}
	public bool dirtyRoot
	{
		get;
		private set;
	}
	public bool dirtySlots
	{
		get;
		private set;
	}
	public bool dirtySpAdds
	{
		get;
		private set;
	}
	
	/// <summary>
	/// True when any area has edits not yet saved.
	/// </summary>
	public bool dirty
	{
		get
		{
			return this.dirtyNickName || this.dirtyRoot || this.dirtySlots || this.dirtySpAdds;
		}
	}
	
	/// <summary>
	/// Partial JSON: id always, plus only the dirty areas, so a clean unit produces just its id.
	/// </summary>
	public JSONObject ToJsonObject_DirtySub()
	{
		JSONObject dataJson = JSONObject.obj;

		dataJson.AddField("id", id);

		if (this.dirtyRoot)
			dataJson.AddField("rootId", rootId);

		if (this.dirtyNickName)
			dataJson.AddField("nickName", nickName);
		
		if (this.dirtySpAdds)
		{
			JSONObject spAddsJson = JSONObject.arr;
			for (int spAdd = 0; spAdd < spAdds.Length; spAdd++)
				spAddsJson.Add((int)spAdds[spAdd]);

			dataJson.AddField("spAdds", spAddsJson);
		}
		
		if (this.dirtySlots)
		{
			JSONObject slotsJson = JSONObject.arr;
			for (int i = 0; i < slots.Count; i++)
			{
				JSONObject slotJson = JSONObject.obj;
				slotJson.AddField("n", slots[i].name);
				slotJson.AddField("id", slots[i].id);
				slotsJson.Add(slotJson);
			}
			
			dataJson.AddField("slots", slotsJson);
		}

		return dataJson;
	}
	
	/// <summary>
	/// Full JSON of every field, in the same shape the JSON constructor reads.
	/// </summary>
	public JSONObject ToJsonObject()
	{
		JSONObject dataJson = JSONObject.obj;
		
		dataJson.AddField("id", id);
		dataJson.AddField("rootId", rootId);
		dataJson.AddField("nickName", nickName);

		{
			JSONObject spAddsJson = JSONObject.arr;
			int spAdd;
			for (spAdd = 0; spAdd < spAdds.Length; spAdd++)
				spAddsJson.Add(spAdds[spAdd].value);
			
			dataJson.AddField("spAdds", spAddsJson);
		}
		
		{
			JSONObject slotsJson = JSONObject.arr;
			for (int i = 0; i < slots.Count; i++)
			{
				JSONObject slotJson = JSONObject.obj;
				slotJson.AddField("n", slots[i].name);
				slotJson.AddField("id", slots[i].id);
				slotsJson.Add(slotJson);
			}
			
			dataJson.AddField("slots", slotsJson);
		}

		return dataJson;
	}
	
	/// <summary>
	/// Always returns false so a caller can return it directly on a mismatch; msg holds the server
	/// JSON and the local JSON.
	/// </summary>
	bool _CheckDataMsg(JSONObject data, out string msg)
	{
		msg = "[check]: " + data.ToString() + "\n";
		msg += "[local]: " + this.ToJsonObject().ToString();
		return false;
	}
	
	/// <summary>
	/// Checks rootId, then spAdds count and values, slot count, and each slot's name and id in
	/// order, stopping at the first difference; id and nickName are not compared.
	/// </summary>
	public bool CheckData(JSONObject data, out string msg)
	{
		msg = string.Empty;
		
		if (rootId != (int)data["rootId"].n)
			return _CheckDataMsg(data, out msg);
		
		JSONObject spAddJsonObject = data["spAdds"];

		if (spAdds.Length != spAddJsonObject.Count)
			return _CheckDataMsg(data, out msg);

		int i;
		for (i = 0; i < spAddJsonObject.Count; i++)
		{
			if ((int)spAdds[i] != (int)spAddJsonObject[i].n)
				return _CheckDataMsg(data, out msg);
		}
		
		JSONObject slotsJsonObject = data["slots"];
		
		if (slots.Count != slotsJsonObject.Count)
			return _CheckDataMsg(data, out msg);
		
		for (int j = 0; j < slotsJsonObject.Count; j++)
		{
			SSlot slot = this.slots[j];
			if (slot.name != slotsJsonObject[j]["n"].str)
				return _CheckDataMsg(data, out msg);
		
			if (slots[j].id != (int)slotsJsonObject[j]["id"].n)
				return _CheckDataMsg(data, out msg);
		}
		
		return true;
	}
	
	private void ClearDirty()
	{
		this.dirtyNickName = false;
		this.dirtyRoot = false;
		this.dirtySlots = false;
		this.dirtySpAdds = false;
	}

	public void DP_Save(JSONObject data)
	{
		// A clean unit writes nothing.
		if (!dirty)
			return;
		
		// Several units saved into the same request share one customUnits array, created by the
		// first.
		JSONObject customUnitsJson = data.GetField("customUnits");
		if (customUnitsJson == null)
		{
			customUnitsJson = JSONObject.arr;
			data.AddField("customUnits", customUnitsJson);
		}

		customUnitsJson.Add(this.ToJsonObject());
		
		// Flags are cleared once the JSON is written, so a second call writes nothing.
		this.ClearDirty();
	}

	public void DP_SaveSub(JSONObject data)
	{
		if (!dirty)
			return;
		
		JSONObject customUnitsJson = data.GetField("customUnits");
		if (customUnitsJson == null)
		{
			customUnitsJson = JSONObject.arr;
			data.AddField("customUnits", customUnitsJson);
		}

		customUnitsJson.Add(this.ToJsonObject_DirtySub());
		
		this.ClearDirty();
	}
	
	#region---------------------
	
	/// <summary>
	/// Zeros every spAdds value, writes the zeros into a customUnit entry and clears dirtySpAdds
	/// because that entry already carries them; the other flags are left as they are.
	/// </summary>
	public void AS_ResetSPAdd(JSONObject data)
	{
		int spAdd;
		for (spAdd = 0; spAdd < spAdds.Length; spAdd++)
			spAdds[spAdd].value = 0;
		
		JSONObject dataJson = JSONObject.obj;
		data.AddField("customUnit", dataJson);
		dataJson.AddField("id", id);

		JSONObject spAddsJson = JSONObject.arr;

		for (spAdd = 0; spAdd < spAdds.Length; spAdd++)
			spAddsJson.Add(spAdds[spAdd].value);
		
		dataJson.AddField("spAdds", spAddsJson);
		
		this.dirtySpAdds = false;
	}
	
	#endregion
	
	#region---------------------
	
	/// <summary>
	/// Flag setters only; nothing is sent until a later push.
	/// </summary>
	public void DP_DirtySlot()
	{
		this.dirtySlots = true;
	}
	public void DP_DirtyName()
	{
		this.dirtyNickName = true;
	}
	public void DP_DirtySpAdd()
	{
		this.dirtySpAdds = true;
	}
	#endregion
}

public class DataCustomUnitList : ICibaTPCheckable
{

	/// <summary>
	/// Ids in insertion order; _dict holds the same ids for lookup, and every method here changes
	/// both together.
	/// </summary>
	public List<int> unitIdList = new List<int>();
    private Dictionary<int,DataCustomUnit> _dict = new Dictionary<int, DataCustomUnit>();

	public bool init = false;

	public const string dataTarget = "customUnits";

	public DataCustomUnitList()
	{
	}
	
	public int count
	{
		get
		{
			return this.unitIdList.Count;
		}
	}

	public void TP_Check()
	{
		foreach (DataCustomUnit i in _dict.Values)
		{
			i.TP_Check();
		}
	}

	/// <summary>
	/// 给自己用户加上基础单位
	/// </summary>
	/// <param name="isMyData"></param>
	public void Check(bool isMyData)
	{
        // Only the user's own empty list gets the Human_Mini starter unit, added through DataAPI
        // with its parts rather than inserted here; a null template result adds nothing.
        if (unitIdList.Count == 0)
        {
			if (isMyData)
			{
				List<DataPart> parts;
				DataCustomUnit unit = CustomUnitTemplateDefine.CreateUnit("Human_Mini", out parts);

				if (unit != null)
					DataAPI.CustomUnits_Add(unit, parts);
			}
        }
	}
	
	public WelveNo.CibaRequestTask TaskPull()
	{
		// Pull request whose response is handled by FillData.
		return new WelveNo.CibaRequestTask("customUnits.pull", ()=>{return GameClient.GenReqJson();}, FillData);
	}
	
	public void FillData(JSONObject data)
	{
		try
		{
			// A response without the field keeps the current units.
			if (!data.HasField(dataTarget))
				return;
			
			this._dict.Clear();
            this.unitIdList.Clear();
			
			JSONObject unitsJson = data[dataTarget];
			
			for (int i = 0; i < unitsJson.Count; i++)
			{
				DataCustomUnit tempUnit = new DataCustomUnit(unitsJson[i]);
                // Dictionary.Add throws on a duplicate id, which ends the fill in the catch below
                // with init left false and only the earlier units loaded.
                this._dict.Add(tempUnit.id, tempUnit);
                this.unitIdList.Add(tempUnit.id);
			}

			init = true;
		}
		catch (Exception ee)
		{
			GameClient.SetRspDataParseError("DataCustomUnitList.FillData", data, ee.Message, ee.StackTrace);
		}
	}
	
	public void FillData(WelveNo.CibaRequest require)
	{
		this.FillData(require.dataRsp);
	}
	
	public void CheckData(WelveNo.CibaRequest require)
	{
		try
		{
			if (!require.dataRsp.HasField(dataTarget))
				return;

			JSONObject tempCustomUnitListJsonObject = require.dataRsp[dataTarget];

			for (int oneDataIndex = 0; oneDataIndex < tempCustomUnitListJsonObject.Count; oneDataIndex++)
			{
				try
				{
					int customUnitId = (int)(tempCustomUnitListJsonObject[oneDataIndex]["id"].n);

                    DataCustomUnit unit;
					// Server units with no local match are logged; local units missing from the
					// response are not checked.
					if (this._dict.TryGetValue(customUnitId,out unit))
                    {
                        unit.TP_Check();
                        string msg;
						if (!unit.CheckData(tempCustomUnitListJsonObject[oneDataIndex], out msg))
							GameClient.SetClientDataLogicError("DataCustomUnitList.CheckData: check fail, id=" + customUnitId + "&&number=" + oneDataIndex + "&&msg=" + msg);
                    }
					else
                    {
						GameClient.SetClientDataLogicError("DataCustomUnitList.CheckData: check fail, id is not found,id=" + customUnitId + "&&number=" + oneDataIndex);
                    }
				}
				catch (Exception ee)
				{
					GameClient.SetRspDataParseError("DataCustomUnitList.CheckData(OneData)", require, ee.Message + "&&number=" + oneDataIndex + "&&" + tempCustomUnitListJsonObject[oneDataIndex].ToString(), ee.StackTrace);

					// A malformed entry stops the remaining comparisons.
					return;
				}
			}
		}
		catch (Exception ee)
		{
			GameClient.SetRspDataParseError("DataCustomUnitList.CheckData", require, ee.Message, ee.StackTrace);
		}
	}

	public void AS_Add(DataCustomUnit unit, JSONObject data)
	{
		// A unit without an id gets the lowest free one and is inserted; a unit with a positive id
		// is only serialised, not inserted.
		if (unit.id <= 0)
			this.AddInList(unit);

		data.AddField("customUnit",unit.ToJsonObject());
	}
	
	public void AS_Remove(List<DataCustomUnit> units, JSONObject data)
	{
		JSONObject customUnitsJson = JSONObject.arr;
		data.AddField(DataCustomUnitList.dataTarget, customUnitsJson);
		
		for (int i = 0; i < units.Count; i++)
		{
            JSONObject customUnitJson = JSONObject.obj;
			customUnitsJson.Add(customUnitJson);
			
			customUnitJson.AddField("id", units[i].id);

            // Removed from both collections, then the unit object itself is cleared to id 0 with
            // no root or slots.
            this.unitIdList.Remove(units[i].id);
		    this._dict.Remove(units[i].id);
            units[i].id = 0;
            units[i].rootId = 0;
			units[i].slots.Clear();
		}
		
		// Runs once after all removals, passing the updated list to the parts data.
		WorldData.parts.CalcMemoryData(this, false, false);
	}
	
	#region---------------

	public DataCustomUnit Get(int id)
	{
        DataCustomUnit unit;
        if (this._dict.TryGetValue(id, out unit))
            return unit;
		else
		{
			// An unknown id logs an error and returns null.
			Debug.LogError("DataCustomUnitList: unit not found:" + id);
			return null;
		}
	}
	
	#endregion

	public void LazyPush()
	{
		// Collects every dirty unit and sends them in one push; no call is made when none is
		// dirty.
		List<DataCustomUnit> unitDirty = new List<DataCustomUnit>();

        foreach(KeyValuePair<int,DataCustomUnit> kv in this._dict)
		{
			if (kv.Value.dirty)
				unitDirty.Add(kv.Value);
		}

		if (unitDirty.Count > 0)
			DataAPI.CustomUnits_PushSub(unitDirty);
	}

	#region----------------
	
	public void AddInList(DataCustomUnit unit)
	{
		// Picks the smallest unused id from 1; e.g. with ids 1, 2 and 4 taken the unit gets 3.
		int useId = 1; // 默认id从1开始
        while (this._dict.ContainsKey(useId))
        {
            useId += 1;
        }

		unit.id = useId;
        this._dict.Add(unit.id, unit);
        this.unitIdList.Add(useId);
	}
}

#endregion
