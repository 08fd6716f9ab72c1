/*
 * Describes a prefab unit: the assemble-unit data plus a level, a star count and a prefab name.
 * ToGenericData copies these into a DataGenericUnit, with prefabUnitName becoming its name.
 * DataPrefabUnitList looks units up by prefab name.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataPrefabUnit : DataAssembleUnit
{
	public int level;
	public int star;
	public string prefabUnitName;
	
	public DataPrefabUnit()
	{
	}
	
	public DataGenericUnit ToGenericData()
	{
		return new DataGenericUnit() {
			level = this.level,
			star = this.star,
			name = this.prefabUnitName,
		};
	}
	
}

public class DataPrefabUnitList
{
	public Dictionary<string, DataPrefabUnit> dict = new Dictionary<string, DataPrefabUnit>();
	
	public void AddInList (DataPrefabUnit unit)
	{
		// The first unit with a given name is kept, and later ones are ignored.
		if (this.dict.ContainsKey(unit.prefabUnitName))
		{
			return;
		}
		this.dict.Add(unit.prefabUnitName, unit);
	}
	
	/// <summary>
	/// A hit returns the stored unit and ignores level and star. A miss builds one through
	/// PrefabUnitDefine.CreateUnitAndParts and returns it without storing it in dict.
	/// </summary>
	public DataPrefabUnit GetOrCreate (PlayerData player, string prefabUnitName, int level, int star)
	{
		DataPrefabUnit u;
		if (dict.TryGetValue(prefabUnitName, out u))
		{
			return u;
		}
		
		u = PrefabUnitDefine.CreateUnitAndParts(player, prefabUnitName, level, star);
		if (u == null)
		{
			return null;
		}
		
		return u;
	}
	
	public DataPrefabUnit Get (string prefabUnitName)
	{
		DataPrefabUnit u;
		if (dict.TryGetValue(prefabUnitName, out u))
		{
			return u;
		}
		
		return null;
	}
}
