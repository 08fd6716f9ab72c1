/*
 * Keeps save slots, each a JSON payload plus a check string, in a list indexed by slot id and
 * loaded from the "dataSlots" section of a server response. Get pads the list and creates empty
 * slots on demand. AS_Set overwrites a slot and records slotId, oldCheck, data and check under
 * dataSlotSet in the request. SaveSlotController subclasses supply the payload and the check, and
 * Save passes both with the slot to DataAPI.DataSlot_Set.
 */
using UnityEngine;
using System.Collections.Generic;

using WelveNo;

public class SaveSlotId
{

}

public class DataSaveSlot
{
	
	public int slotId;
	public JSONObject data;
	public string check;
	
}

public class DataSaveSlotList
{

	public bool init = false;
	
	public const string dataTarget = "dataSlots";
	
	private List<DataSaveSlot> _list = new List<DataSaveSlot>();
	
	public DataSaveSlotList ()
	{
	}
	
	public void FillDataFromRsp (CibaRequest require)
	{
		try
		{
			if (!require.dataRsp.HasField(dataTarget))
			{
				return;
			}
						
			_list.Clear();
			var dataSlots = require.dataRsp[dataTarget];
			for (int i=0; i<dataSlots.Count; i++)
			{
				DataSaveSlot d = new DataSaveSlot() 
				{
					slotId = (int)dataSlots[i].GetField("slotId").n,
					data = dataSlots[i].GetField("data"),
					check = dataSlots[i].GetField("check").str,
				};
				
				// Pads the list with nulls up to the id. For example, slots 0 and 3 give length 4
				// with nulls at 1 and 2. A negative id throws into the catch.
				while (_list.Count <= d.slotId)
				{
					_list.Add(null);
				}
				_list[d.slotId] = d;
			}
			
			init = true;
		}
		catch (System.Exception e)
		{
			GameClient.SetRspDataParseError("DataSaveSlotList.FillDataFromRsp", require, e.Message, e.StackTrace);
		}
	}
	
	public void AS_Set (DataSaveSlot saveSlot, JSONObject data, string check, JSONObject reqData)
	{
		var dataSlotSet = JSONObject.obj;
		// SetField replaces any earlier dataSlotSet, so a request carries one slot change.
		// oldCheck is read before the slot is overwritten.
		reqData.SetField("dataSlotSet", dataSlotSet);
		
		dataSlotSet.AddField("slotId", saveSlot.slotId);
		dataSlotSet.AddField("oldCheck", saveSlot.check);
		
		saveSlot.data = data;
		saveSlot.check = check;
		
		dataSlotSet.AddField("data", data);
		dataSlotSet.AddField("check", check);
	}
	
	public DataSaveSlot Get (int id)
	{
		// Pads with nulls, then fills the requested index, so any non-negative id yields a slot.
		while (_list.Count <= id)
		{
			_list.Add(null);
		}
		if (_list[id] != null)
		{
			return _list[id];
		}
		_list[id] = new DataSaveSlot() {
			slotId = id,
			data = JSONObject.obj,
			check = string.Empty,
		};
		return _list[id];
	}
}

public abstract class SaveSlotController
{
	public DataSaveSlot dataSlot;
	
	public SaveSlotController(DataSaveSlot dataSlot)
	{
		this.dataSlot = dataSlot;
	}
	
	public void Save ()
	{
		// C# evaluates arguments left to right, so GetData runs before GetCheck.
		DataAPI.DataSlot_Set (this.dataSlot, this.GetData (), this.GetCheck ());
	}
	
	protected abstract string GetCheck();
	
	protected abstract JSONObject GetData();
}
