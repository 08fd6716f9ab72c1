/*
 * Keeps named player states, each holding an int value and a string value, loaded from the
 * "playerStates" section of a server response. The AS_ setters overwrite local values and write
 * the state id plus the old and new values into a request JSON object. AS_SetValue appends to the
 * playerStateValues array. The One setters use SetField on playerStateValue, playerStateInt or
 * playerStateStr, so a later call in the same request replaces an earlier one. DP_Save and AS_New
 * serialize whole states. Get creates missing known states from InfoPlayerState defaults and calls
 * DataAPI.PlayerStates_New, so even GetInt and GetStr can add entries.
 */
using UnityEngine;

using System.Collections.Generic;
using WelveNo;

public class DataPlayerState
{
	public int id;
	public string name = string.Empty;
	public int valueInt;
	public string valueStr;
	
	public DataPlayerState()
	{
	}
	
	/// <summary>
	/// Uses the short keys n, i and s, which FillDataFromRsp reads back.
	/// </summary>
	public JSONObject ToJsonObject ()
	{
		var obj = JSONObject.obj;
		obj.AddField("id", id);
		obj.AddField("n", name);
		obj.AddField("i", valueInt);
		obj.AddField("s", valueStr);
		return obj;
	}
}

/// <summary>
/// setInt and setStr choose which of the two values an update applies. With both false, the written
/// record holds only the id.
/// </summary>
public class PlayerStateValueSet
{
	public string name;
	public bool setInt = false;
	public int valueInt = 0;
	public bool setStr = false;
	public string valueStr = string.Empty;
}

public class DataPlayerStateList
{
	public bool init = false;
	
	public const string dataTarget = "playerStates";
	
	private Dictionary<string, DataPlayerState> _dict = new Dictionary<string, DataPlayerState>();
	
	public DataPlayerStateList()
	{
	}
	
	public void FillDataFromRsp (CibaRequest require)	//PlayerStateList
	{
		try
		{
			if (!require.dataRsp.HasField(dataTarget))
			{
				return;
			}
			
			// Cleared only when the section exists. A duplicate name makes Add throw into the
			// catch, which leaves a partial dictionary and init unchanged.
			_dict.Clear();
			
			var itemArray = require.dataRsp[dataTarget];
			for (int i=0; i<itemArray.Count; i++)
			{
				var item = new DataPlayerState() {
					id = (int)itemArray[i].GetField("id").n,
					name = itemArray[i].GetField("n").str,
					valueInt = (int)itemArray[i].GetField("i").n,
					valueStr = itemArray[i].GetField("s").str,
				};
				
				_dict.Add(item.name, item);
			}
			
			init = true;
		}
		catch (System.Exception e)
		{
			GameClient.SetRspDataParseError("DataPlayerStateList.FillDataFromRsp", require, e.Message, e.StackTrace);
		}
	}
	
	public bool DP_Save (string name, JSONObject reqData)
	{
		var state = this.Get(name);
		if (state == null)
		{
			return false;
		}
		var data = state.ToJsonObject();
		var stateList = reqData.GetField(dataTarget);
		if (stateList == null)
		{
			stateList = JSONObject.arr;
			reqData.AddField(dataTarget, stateList);
		}
		stateList.Add(data);
		return true;
	}

	public bool AS_SetValue (PlayerStateValueSet set, JSONObject reqData)
	{
		// An unknown name returns false before reqData is touched.
		var state = this.Get(set.name);
		if (state == null)
		{
			return false;
		}
		
		var reqSetState = reqData.GetField("playerStateValues");
		if (reqSetState == null)
		{
			reqSetState = JSONObject.arr;
			reqData.AddField("playerStateValues", reqSetState);
		}
		var obj = JSONObject.obj;
		reqSetState.Add(obj);
		obj.AddField("id", state.id);
		
		if (set.setInt)
		{
			// Each old value is recorded before it is overwritten.
			obj.AddField("oldi", state.valueInt);
			state.valueInt = set.valueInt;
			obj.AddField("i", state.valueInt);
		}
		if (set.setStr)
		{
			obj.AddField("olds", state.valueStr);
			state.valueStr = set.valueStr;
			obj.AddField("s", state.valueStr);
		}
		
		return true;
	}
	
	public bool AS_SetValue (List<PlayerStateValueSet> setList, JSONObject reqData)
	{
		int n = 0;
		// The array is created before any name is checked. If every name is unknown, the call
		// returns false and leaves an empty playerStateValues array. For example, three sets with
		// one unknown name give two entries and return true.
		var reqSetState = reqData.GetField("playerStateValues");
		if (reqSetState == null)
		{
			reqSetState = JSONObject.arr;
			reqData.AddField("playerStateValues", reqSetState);
		}
		for (int i=0; i<setList.Count; i++)
		{
			var set = setList[i];
			var state = this.Get(set.name);
			if (state == null)
			{
				continue;
			}
			
			n++;
			var obj = JSONObject.obj;
			reqSetState.Add(obj);
			obj.AddField("id", state.id);
			if (set.setInt)
			{
				obj.AddField("oldi", state.valueInt);
				state.valueInt = set.valueInt;
				obj.AddField("i", state.valueInt);
			}
			if (set.setStr)
			{
				obj.AddField("olds", state.valueStr);
				state.valueStr = set.valueStr;
				obj.AddField("s", state.valueStr);
			}
		}
		
		return n > 0;
	}
	
	public bool AS_New (string name, JSONObject reqData)
	{
		var state = this.Get(name);
		if (state == null)
		{
			return false;
		}
		var stateObj = state.ToJsonObject();
		reqData.AddField("playerStateNew", stateObj);
		return true;
	}
	
	/// <summary>
	/// Sets both values unconditionally. The old values are kept in locals because they are written
	/// after the assignment.
	/// </summary>
	public bool AS_SetValueOne (string name, string valueStr, int valueInt, JSONObject reqData)
	{
		var state = this.Get(name);
		if (state == null)
		{
			return false;
		}
		
		var oldInt = state.valueInt;
		var oldStr = state.valueStr;
		state.valueInt = valueInt;
		state.valueStr = valueStr;
		
		var reqSetState = JSONObject.obj;
		reqSetState.AddField("id", state.id);
		reqSetState.AddField("s", state.valueStr);
		reqSetState.AddField("i", state.valueInt);
		reqSetState.AddField("olds", oldStr);
		reqSetState.AddField("oldi", oldInt);
		reqData.SetField("playerStateValue", reqSetState);
		
		return true;
	}
	
	public bool AS_SetValueOne (PlayerStateValueSet set, JSONObject reqData)
	{
		var state = this.Get(set.name);
		if (state == null)
		{
			return false;
		}
		
		var reqSetState = JSONObject.obj;
		reqData.SetField("playerStateValue", reqSetState);
		reqSetState.AddField("id", state.id);
		
		// Unlike the overload that takes a name, only the flagged values are written and changed.
		if (set.setInt)
		{
			reqSetState.AddField("oldi", state.valueInt);
			state.valueInt = set.valueInt;
			reqSetState.AddField("i", state.valueInt);
		}
		if (set.setStr)
		{
			reqSetState.AddField("olds", state.valueStr);
			state.valueStr = set.valueStr;
			reqSetState.AddField("s", state.valueStr);
		}
		
		return true;
	}
	
	public bool AS_SetIntOne (string name, int valueInt, JSONObject reqData)
	{
		var state = this.Get(name);
		if (state == null)
		{
			return false;
		}
		
		var oldInt = state.valueInt;
		state.valueInt = valueInt;
		var obj = JSONObject.obj;
		obj.AddField("id", state.id);
		obj.AddField("i", state.valueInt);
		// This method and AS_SetStrOne use the key "old", not oldi or olds.
		obj.AddField("old", oldInt);
		reqData.SetField("playerStateInt", obj);
		
		return true;
	}
	
	public bool AS_SetStrOne (string name, string valueStr, JSONObject reqData)
	{
		var state = this.Get(name);
		if (state == null)
		{
			return false;
		}
		
		var oldStr = state.valueStr;
		state.valueStr = valueStr;
		var obj = JSONObject.obj;
		obj.AddField("id", state.id);
		obj.AddField("s", state.valueStr);
		obj.AddField("old", oldStr);
		reqData.SetField("playerStateStr", obj);
		
		return true;
	}
	
	/// <summary>
	/// A miss on a name InfoPlayerState knows creates a state from its default int and string,
	/// stores it, and calls DataAPI.PlayerStates_New. Unknown names return null.
	/// </summary>
	public DataPlayerState Get (string name)
	{
		DataPlayerState state = null;
		if (_dict.TryGetValue(name, out state))
		{
			return state;
		}
		
		var info = InfoPlayerState.Get(name);
		if (info == null)
		{
			return null;
		}
		state = new DataPlayerState() {
			name = name,
			id = info.id,
			valueInt = info.defaultInt,
			valueStr = info.defaultStr,
		};
		_dict.Add(name, state);
		DataAPI.PlayerStates_New(name);
		return state;
	}
	
	/// <summary>
	/// Unknown names read as 0 here and as the empty string in GetStr.
	/// </summary>
	public int GetInt(string name)
	{
		var state = this.Get(name);
		if (state == null)
		{
			return 0;
		}
		return state.valueInt;
	}
		
	public string GetStr(string name)
	{
		var state = this.Get(name);
		if (state == null)
		{
			return string.Empty;
		}
		return state.valueStr;
	}
}
