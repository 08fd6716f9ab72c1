/*
 * Keeps the player's item amounts keyed by item name, loaded from the "playerItems" section of a
 * server response. AS_Cost and AS_Add change a local amount and record the change in a request
 * JSON object, under playerItemCosts and playerItemAdds. DP_Save appends a full item snapshot
 * under playerItems. Get creates a zero-amount entry for any name InfoPlayerItem knows and calls
 * DataAPI.PlayerItems_Init, so even the indexer and CheckBalance can add entries.
 */
using UnityEngine;
using System.Collections.Generic;
using WelveNo;

public struct PlayerItemChange
{
	public string name;
	public int amount;
	
	public PlayerItemChange(string name, int amount)
	{
		this.name = name;
		this.amount = amount;
	}
	
	/// <summary>
	/// True for a non-positive amount or an empty name. None is such a value, and AS_Cost and
	/// AS_Add treat the same condition as a successful no-op.
	/// </summary>
	public bool isNone { get { return amount <= 0 || name == string.Empty; } }
	public static PlayerItemChange None = new PlayerItemChange(string.Empty, 0);
}

public class DataPlayerItemList
{

	public bool init = false;
	
	public const string dataTarget = "playerItems";
	
	private Dictionary<string, DataPlayerItem> _dict = new Dictionary<string, DataPlayerItem>();
	
	public DataPlayerItemList ()
	{
	}
	
	public void FillDataFromRsp (CibaRequest require)	//PlayerItemList
	{
		try
		{
			if (!require.dataRsp.HasField(dataTarget))
			{
				return;
			}
			
			// The dictionary is cleared only when the section is present.
			_dict.Clear();
			
			var itemArray = require.dataRsp[dataTarget];
			for (int i=0; i<itemArray.Count; i++)
			{
				var item = new DataPlayerItem() {
					id = (int)itemArray[i].GetField("id").n,
					name = itemArray[i].GetField("n").str,
					amount = (int)itemArray[i].GetField("a").n,
				};
				
				// Items whose name InfoPlayerItem does not know are dropped. A duplicate name
				// makes Add throw, which leaves the dictionary partly filled and init unchanged.
				var info = InfoPlayerItem.Get(item.name);
				if (info != null)
				{
					item.sort = info.sort;
					_dict.Add(item.name, item);
				}
				
			}
			
			init = true;
		}
		catch (System.Exception e)
		{
			GameClient.SetRspDataParseError("DataPlayerItemList.FillDataFromRsp", require, e.Message, e.StackTrace);
		}
	}
	
	public bool AS_Cost (PlayerItemChange cost, JSONObject reqData)
	{
		if (cost.amount <= 0 || cost.name == string.Empty)
		{
			return true;
		}
		
		// Get returns null only for names unknown to InfoPlayerItem. Any other missing item is
		// created with amount 0, so the balance check below fails for it.
		var item = this.Get(cost.name);
		if (item == null)
		{
			return false;
		}
		item.TP_Check();
		// A short balance returns false before anything is written to reqData.
		if (item.amount < cost.amount)
		{
			return false;
		}
		
		VSWorldData.OnPlayerItemUse(cost.name, cost.amount);
		
		var itemCost = JSONObject.obj;
		itemCost.AddField("id", item.id);
		// "old" is read before the subtraction, so it holds the amount before this cost.
		itemCost.AddField("old", item.amount);
		itemCost.AddField("name", item.name);
		itemCost.AddField("amount", cost.amount);
		item.amount -= cost.amount;
		// Each cost appends its own array entry, even when the same item is spent twice in one
		// request.
		var playerItemCosts = reqData.GetField("playerItemCosts");
		if (playerItemCosts == null)
		{
			playerItemCosts = JSONObject.arr;
			reqData.AddField("playerItemCosts", playerItemCosts);
		}
		playerItemCosts.Add(itemCost);
		
		return true;
	}
	
	public bool AS_Add (PlayerItemChange add, JSONObject reqData)
	{
		if (add.amount <= 0 || add.name == string.Empty)
		{
			return true;
		}
		
		var item = this.Get(add.name);
		if (item == null)
		{
			return false;
		}
		item.TP_Check();
		item.amount += add.amount;
		
		VSWorldData.OnPlayerItemGet(add.name, add.amount);
		
		var itemAdds = reqData.GetField("playerItemAdds");
		if (itemAdds == null)
		{
			itemAdds = JSONObject.arr;
			reqData.AddField("playerItemAdds", itemAdds);
		}
		bool found = false;
		// Adds for the same id are merged into one entry. For example, adds of 3 and 2 give a
		// single entry with amount 5. The loop does not stop at the first match, so every matching
		// entry is updated.
		for (int i = 0; i < itemAdds.Count; i++)
		{
			if ((int)itemAdds[i].GetField("id").n == item.id)
			{
				var old = (int)itemAdds[i].GetField("amount").n;
				itemAdds[i].SetField("amount", old + add.amount);
				itemAdds[i].SetField("name", add.name);
				found = true;
			}
		}
		if (!found)
		{
			var itemAdd = JSONObject.obj;
			itemAdd.AddField("id", item.id);
			itemAdd.AddField("name", item.name);
			itemAdd.AddField("amount", add.amount);
			itemAdds.Add(itemAdd);
		}
		
		return true;
	}
	
	public bool DP_Save (string name, JSONObject reqData)
	{
		var item = this.Get(name);
		if (item == null)
		{
			return false;
		}
		var data = item.ToJsonObject();
		var itemList = reqData.GetField(dataTarget);
		if (itemList == null)
		{
			itemList = JSONObject.arr;
			reqData.AddField(dataTarget, itemList);
		}
		itemList.Add(data);
		return true;
	}
	
	/// <summary>
	/// Returns 0 for names InfoPlayerItem does not know.
	/// </summary>
	public int this[string name]
	{
		get
		{
			var item = this.Get(name);
			if (item == null)
			{
				return 0;
			}
			return item.amount;
		}
	}
	
	/// <summary>
	/// A miss on a known name creates and stores a zero-amount item and calls
	/// DataAPI.PlayerItems_Init for it.
	/// </summary>
	public DataPlayerItem Get (string name)
	{
		DataPlayerItem item = null;
		if (_dict.TryGetValue(name, out item))
		{
			return item;
		}
		
		var info = InfoPlayerItem.Get(name);
		if (info == null)
		{
			return null;
		}
		item = new DataPlayerItem() {
			name = name,
			id = info.id,
			amount = 0,
		};
		_dict.Add(name, item);
		DataAPI.PlayerItems_Init(name);
		CibaLog.Warning("a item cannot founed. may in dev: "+name);
		
		return item;
	}
	
	public bool CheckBalance (string name, int n)
	{
		return n <= this[name];
	}
	
}
