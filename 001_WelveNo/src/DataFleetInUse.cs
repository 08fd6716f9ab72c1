/*
 * Tracks the fleet in use: four unit slots by name, three custom-unit slots by id, one turret and
 * one skill. An empty string or 0 marks an empty slot. The data is filled from the server response
 * under fleetInUse, and DP_Save writes it back under the same key. Each Set method marks the data
 * dirty, LazyPush calls DataAPI.FleetInUse_Push only while dirty, and DP_Save clears the flag.
 * Check repairs list sizes and invalid names, and it can mark those repairs for saving.
 */
using System;
using System.Collections.Generic;
using WelveNo;

public class DataFleetInUse
{
	public const string dataTarget = "fleetInUse";

	public DataFleetInUse ()
	{
		skill = string.Empty;
		turret = string.Empty;
		units = new List<string>();
		customUnits = new List<int>();

		init = false;
		dirty = false;
	}

	public string skill { get; private set; }
	public string turret { get; private set; }
	public List<string> units { get; private set; }
	public List<int> customUnits { get; private set; }
	public bool init { get; private set; }
	public bool dirty { get; private set; }

	/// <summary>
	/// When the response lacks fleetInUse, nothing changes, including init. Otherwise the slots are
	/// reset to four empty names and three zero ids before copying, so shorter arrays leave the
	/// trailing slots empty. Any parse exception is reported through GameClient instead of being
	/// thrown.
	/// </summary>
	public void FillDataFromRsp(CibaRequest require)
	{
		try {
			if (!require.dataRsp.HasField(dataTarget))
			{
				return;
			}

			units.Clear();
			customUnits.Clear();
			for (int i = 0; i < 4; ++i)
			{
				units.Add(string.Empty);
			}
			for (int i = 0; i < 3; ++i)
			{
				customUnits.Add(0);
			}

			var unitsJson = require.dataRsp[dataTarget]["units"];
			for (int i = 0; i < unitsJson.list.Count; ++i)
			{
				units[i] = unitsJson.list[i].str;
			}

			var customUnitsJson = require.dataRsp[dataTarget]["customUnits"];
			for (int i = 0; i < customUnitsJson.list.Count; ++i)
			{
				customUnits[i] = (int)customUnitsJson.list[i].n;
			}

			turret = require.dataRsp[dataTarget]["turret"].str;
			skill = require.dataRsp[dataTarget]["skill"].str;

			init = true;
			dirty = false;
		} catch(Exception e){
			GameClient.SetRspDataParseError("DataAccount.FillDataFromRsp", require, e.Message, e.StackTrace);
		}
	}
  
	public void DP_Save(JSONObject data)
	{
		JSONObject fleet = JSONObject.obj;
		data.AddField(dataTarget, fleet);

		JSONObject carr = JSONObject.arr;
		fleet.AddField("units", carr);
		for (int i = 0; i < units.Count; ++i)
		{
			carr.Add(units[i]);
		}

		JSONObject ccarr = JSONObject.arr;
		fleet.AddField("customUnits", ccarr);
		for (int i = 0; i < customUnits.Count; ++i)
		{
			ccarr.Add(customUnits[i]);
		}

		fleet.AddField("turret", turret);
		fleet.AddField("skill", skill);

		// After this, LazyPush does nothing until another Set call.
		dirty = false;
	}

	public void LazyPush()
	{
		if (!dirty)
		{
			return;
		}

		DataAPI.FleetInUse_Push();
	}

	public DataGenericUnitEx GetTurret(DataGenericUnitList dataUnits)
	{
		return dataUnits.Get(turret);		
	}

	public DataGenericUnitEx GetSkill(DataGenericUnitList dataUnits)
	{
		return dataUnits.Get(skill);		
	}

	public DataGenericUnitEx GetUnit(DataGenericUnitList dataUnits, int slot)
	{
		return dataUnits.Get(units[slot]);
	}

	/// <summary>
	/// Returns ids in slot order, then the turret, then the skill. Empty names and names that
	/// dataUnits cannot find are skipped.
	/// </summary>
	public List<int> GetUnitIds(DataGenericUnitList dataUnits)
	{
		var list = new List<int>();
		for (int i = 0; i < units.Count; ++i)
		{
			if (units[i] != string.Empty)
			{
				var data = dataUnits.Get(units[i]);
				if (data != null)
				{
					list.Add(data.id);
				}
			}
		}

		if (turret != string.Empty)
		{
			var data = dataUnits.Get(turret);
			if (data != null)
			{
				list.Add(data.id);
			}
		}

		if (skill != string.Empty)
		{
			var data = dataUnits.Get(skill);
			if (data != null)
			{
				list.Add(data.id);
			}
		}

		return list;
	}

	public List<string> GetUnitNames()
	{
		List<string> list = new List<string>();
		for (var i = 0; i < units.Count; ++i)
		{
			if (units[i] != string.Empty)
			{
				list.Add(units[i]);
			}
		}
		if (turret != string.Empty)
		{
			list.Add(turret);
		}
		if (skill != string.Empty)
		{
			list.Add(skill);
		}

		return list;
	}

	public List<int> GetCustomUnitIds()
	{
		List<int> list = new List<int>();
		for (var i = 0; i < customUnits.Count; ++i)
		{
			if (customUnits[i] != 0)
			{
				list.Add(customUnits[i]);
			}
		}
		return list;
	}

	// 自定义舰队涉及的套件Id
	public List<int> GetCustomUnitPartIds()
	{
		// Collects each custom unit's positive root id and positive slot ids. A part shared by two
		// custom units appears twice.
		List<int> list = new List<int>();
		for (var i = 0; i < customUnits.Count; ++i)
		{
			if (customUnits[i] != 0)
			{
				var customUnit = WorldData.customUnits.Get(customUnits[i]);
				if (customUnit.rootId > 0)
				{
					list.Add(customUnit.rootId);
				}
				for (int j = 0; j < customUnit.slots.Count; ++j)
				{
					var slot = customUnit.slots[j];
					if (slot.id > 0)
					{
						list.Add(customUnit.slots[j].id);
					}
				}
			}
		}

		return list;
	}

	public void SetSkillInUse(string name)
	{
		skill = name;
		dirty = true;
	}

	public void SetTurretInUse(string name)
	{
		turret = name;
		dirty = true;	
	}

	public void SetUnitInUse(string name, int slot)
	{
		// slot must be below units.Count, which is four after a load or Check.
		units[slot] = name;
		dirty = true;		
	}

	public void SetCustomUnitInUse(int id, int slot)
	{
		customUnits[slot] = id;
		dirty = true;		
	}

	public bool IsUnitInUse(string name)
	{
		// Find returns null when nothing matches, so any equal entry, including an empty string,
		// counts as in use.
		return units.Find(x => (x == name)) != null;
	}

	public bool IsSkillInUse(string name)
	{
		return skill == name;
	}

	public bool IsTurretInUse(string name)
	{
		return turret == name;
	}

	public bool IsCustomUnitInUse(int id)
	{
		return customUnits.FindIndex(x => (x == id)) >= 0;
	}

	/// <summary>
	/// saveData decides whether repairs set dirty and are then pushed by LazyPush. With false, the
	/// fixes stay local.
	/// </summary>
	public void Check(DataGenericUnitList dataUnits, bool saveData)
	{
		while (units.Count < 4)
		{
			if (saveData)
			{
				dirty = true;
			}
			units.Add(string.Empty);
		}

		while (customUnits.Count < 3)
		{
			if (saveData)
			{
				dirty = true;
			}
			customUnits.Add(0);
		}

		if (turret == string.Empty || !dataUnits.Has(turret)) {
			// The loop does not break, so the last unlocked turret in allUnits order wins. If no
			// turret is unlocked, the turret keeps its old value, but dirty is still set when
			// saveData is true.
			foreach (var item in dataUnits.allUnits) {
				if (item.isUnlock && item.research.genericType == GenericType.Turret) {
					turret = item.name;	
				}
			}
			if (saveData)
			{
				dirty = true;
			}
		}

		// Here the skill's existence is checked against VSWorldData.units, and the fallback picks
		// the last unlocked BaseSkill.
		if (skill == string.Empty || !VSWorldData.units.Has(skill)) {
			foreach (var item in dataUnits.allUnits) {
				if (item.isUnlock && item.research.genericType == GenericType.BaseSkill) {
					skill = item.name;	
				}
			}
			if (saveData)
			{
				dirty = true;
			}
		}

		for (var i = 0; i < units.Count; ++i)
		{
			if (units[i] != string.Empty && !VSWorldData.units.Has(units[i]))
			{
				units[i] = string.Empty;
				if (saveData)
				{
					dirty = true;
				}
			}
		}
	}

}
