/*
 * Keeps the player's entries in three lists of VS2GenericSource, all parked under
 * ModelExhibitNode.nodeInvisible, and provides lookups, forced model building and display of one
 * custom unit at a time. Load clears the previous entries and destroys their models before
 * rebuilding from PlayerData. It also stores that data for ReloadCustomUnits.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VS2GenericSourceList
{
	/// <summary>
	/// Set by Load and read by ReloadCustomUnits, so Load must run first.
	/// </summary>
	protected PlayerData _playerData;

	public List<VS2GenericSource> customUnits = new List<VS2GenericSource>();

	public List<VS2GenericSource> prefabUnits = new List<VS2GenericSource>();

	/// <summary>
	/// Built from data.units.allUnits, with each entry typed as GenericType.Unit.
	/// </summary>
	public List<VS2GenericSource> allUnits = new List<VS2GenericSource>();

	/// <summary>
	/// Destroys every model first, then empties the lists.
	/// </summary>
	public virtual void Clear()
	{
		this.customUnits.ForEach(delegate(VS2GenericSource i)
		{
			i.Clear();
		});
		this.prefabUnits.ForEach(delegate(VS2GenericSource i)
		{
			i.Clear();
		});
		this.allUnits.ForEach(delegate(VS2GenericSource i)
		{
			i.Clear();
		});
		this.customUnits.Clear();
		this.prefabUnits.Clear();
		this.allUnits.Clear();
	}

	public virtual void Recalc()
	{
		this.customUnits.ForEach(delegate(VS2GenericSource i)
		{
			i.Recalc();
		});
		this.prefabUnits.ForEach(delegate(VS2GenericSource i)
		{
			i.Recalc();
		});
		this.allUnits.ForEach(delegate(VS2GenericSource i)
		{
			i.Recalc();
		});
	}

	public virtual void Load(PlayerData data)
	{
		this.Clear();
		this._playerData = data;
		if (data.units != null)
		{
			foreach (DataGenericUnitEx dataGenericUnitEx in data.units.allUnits)
			{
				VS2GenericSource item = new VS2GenericSource(ModelExhibitNode.nodeInvisible.transform, data, GenericType.Unit, dataGenericUnitEx.name);
				this.allUnits.Add(item);
			}
		}
		if (data.customUnits != null)
		{
			for (int i = 0; i < data.customUnits.unitIdList.Count; i++)
			{
				this.customUnits.Add(new VS2GenericSource(ModelExhibitNode.nodeInvisible.transform, data, data.customUnits.unitIdList[i]));
			}
		}
		if (data.prefabUnits != null)
		{
			foreach (DataPrefabUnit dataPrefabUnit in data.prefabUnits.dict.Values)
			{
				this.prefabUnits.Add(new VS2GenericSource(ModelExhibitNode.nodeInvisible.transform, data, dataPrefabUnit.prefabUnitName));
			}
		}
	}

	/// <summary>
	/// Reading unit forces each custom unit's deferred build; the returned value is discarded.
	/// </summary>
	public virtual void CustomUnitCreate()
	{
		this.customUnits.ForEach(delegate(VS2GenericSource i)
		{
			Unit unit = i.unit;
		});
	}

	public virtual VS2GenericSource GetCustomUnitSource(int id)
	{
		return this.customUnits.Find((VS2GenericSource i) => i.id == id);
	}

	public virtual VS2GenericSource GetPrefabUnitSource(string name)
	{
		return this.prefabUnits.Find((VS2GenericSource i) => i.name == name);
	}

	public virtual VS2GenericSource GetUnitSource(string unitName)
	{
		return this.allUnits.Find((VS2GenericSource i) => i.name == unitName);
	}

	/// <summary>
	/// Logs and returns null for an unknown id. Otherwise reading unit may build the model, and the
	/// cast assumes it is a CustomUnit.
	/// </summary>
	public virtual CustomUnit GetCustomUnit(int id)
	{
		VS2GenericSource vs2GenericSource = this.customUnits.Find((VS2GenericSource i) => i.id == id);
		if (vs2GenericSource == null)
		{
			Debug.LogError("VS2GenericSourceList: try to get a invalid unit id:" + id);
			return null;
		}
		return (CustomUnit)vs2GenericSource.unit;
	}

	/// <summary>
	/// Moves the chosen unit under nodeShow at double scale and starts its flame. It is shifted by
	/// its root part's Center child so that point sits at nodeShow's origin. Every other unit that
	/// is already built goes back to the invisible node with its flame stopped, and unbuilt ones
	/// stay unbuilt.
	/// </summary>
	public virtual void ShowCustomUnit(int id, Transform nodeShow)
	{
		foreach (VS2GenericSource vs2GenericSource in this.customUnits)
		{
			if (id == vs2GenericSource.id)
			{
				CustomUnit customUnit = (CustomUnit)vs2GenericSource.unit;
				customUnit.transform.parent = nodeShow;
				customUnit.mainFrame.flameCtrl.Start(0);
				Transform transform = customUnit.rootPart.transform.Find("Center");
				if (transform != null)
				{
					customUnit.transform.localPosition = -transform.localPosition;
				}
				else
				{
					customUnit.transform.localPosition = new Vector3(0f, 0f, 0f);
				}
				customUnit.transform.localScale = new Vector3(2f, 2f, 2f);
			}
			else if (vs2GenericSource.isUnitCreated)
			{
				Unit unit = vs2GenericSource.unit;
				unit.transform.SetParent(ModelExhibitNode.nodeInvisible.transform);
				unit.transform.localPosition = Vector3.zero;
				unit.mainFrame.flameCtrl.Stop(0);
			}
		}
	}

	/// <summary>
	/// Finds the part by id inside the custom unit it is installed on, so partData.installOn must
	/// name a loaded custom unit.
	/// </summary>
	public virtual Part GetPart(DataPart partData)
	{
		CustomUnit customUnit = this.GetCustomUnit(partData.installOn);
		return Array.Find<Part>(customUnit.allParts, (Part p) => p.id == partData.id);
	}

	/// <summary>
	/// Adds entries only for ids missing from the list. Existing entries, and ids no longer present
	/// in the data, are kept.
	/// </summary>
	public virtual void ReloadCustomUnits()
	{
		for (int i = 0; i < this._playerData.customUnits.unitIdList.Count; i++)
		{
			if (this.customUnits.FindIndex((VS2GenericSource c) => c.id == this._playerData.customUnits.unitIdList[i]) < 0)
			{
				this.customUnits.Add(new VS2GenericSource(ModelExhibitNode.nodeInvisible.transform, this._playerData, this._playerData.customUnits.unitIdList[i]));
			}
		}
	}
}
