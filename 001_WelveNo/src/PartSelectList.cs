/*
 * Holds the set of selected parts with an optional cap; a maxCount of zero or less means no limit.
 * Add and Remove call refreshViewList when it is set, while Clear does not.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class PartSelectList
{
	public int maxCount;
	public HashSet<DataPart> list = new HashSet<DataPart>();
	public System.Action refreshViewList;
	public System.Action<DataPart> selectReturn;

	/// <summary>
	/// GetList refills and returns this one buffer, so each call overwrites the list that an
	/// earlier caller got.
	/// </summary>
	private List<DataPart> __tmpPart = new List<DataPart>();

	public List<DataPart> GetList()
	{
		__tmpPart.Clear();
		foreach (DataPart item in list)
		{
			__tmpPart.Add(item);
		}
		return __tmpPart;
	}

	public int CurCount()
	{
		return list.Count;
	}

	public void Clear()
	{
		list.Clear();
	}

	public bool CanAdd(DataPart dataPart)
	{
		if (maxCount > 0 && list.Count >= maxCount)
		{
			return false;
		}
		return !Contains(dataPart);
	}

	public bool IsFull()
	{
		if (maxCount > 0 && list.Count >= maxCount)
		{
			return true;
		}
		return false;
	}

	public bool Contains(DataPart dataPart)
	{
		return list.Contains(dataPart);
	}

	public void Add(DataPart dataPart)
	{
		list.Add(dataPart);
		if (refreshViewList != null)
		{
			refreshViewList();
		}
	}

	public void Remove(DataPart dataPart)
	{
		list.Remove(dataPart);
		if (refreshViewList != null)
		{
			refreshViewList();
		}
	}
}
