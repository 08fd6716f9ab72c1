/*
 * Keeps shop records, each a name plus a data string, in two stores. Server records have id ≥ 0
 * and sit in a list indexed by id, loaded from "shopRecords". Local records have id -1, are keyed
 * by name, and are saved as XML files under the ShopRecord directory. Record sends a local record
 * to XML right away. A server record is either pushed now through DataAPI.ShopRecords_PushOne or
 * marked dirty for a later LazyPush. The DP_Save overloads write server records into a request and
 * clear their dirty flag.
 */
using UnityEngine;
using System.Collections.Generic;

using WelveNo;
using System.Xml;
using System.Xml.Serialization;

[XmlRoot("ShopRecord")]
public class DataShopRecord
{
	[XmlIgnore]
	public bool dirty = false;	//note: only used on server side.
	
	[XmlIgnore]
	public string name = string.Empty;
	[XmlIgnore]
	public int id = -1;				//note: only used on server side.
	
	/// <summary>
	/// Every other member is XmlIgnore, so data is the only value written to a record's XML file.
	/// name is restored from the file name on load.
	/// </summary>
	private CibaTPString _data = new CibaTPString(string.Empty);
	[XmlAttribute]
	public string data {
		get { return _data.value; }
		set { _data.value = value; }
	}
	
	[XmlIgnore]
	public bool onServer { get { return id >= 0; } }
	
	public JSONObject ToJsonObject ()
	{
		var obj = JSONObject.obj;
		obj.AddField("id", id);
		obj.AddField("n", name);
		obj.AddField("d", data);
		return obj;
	}
	
	public void Record (bool rightNow)
	{
		// Without rightNow, a server record is only marked dirty, and LazyPush sends it later.
		if (this.onServer)
		{
			if (!rightNow)
			{
				this.dirty = true;
				return;
			}
			else
			{
				DataAPI.ShopRecords_PushOne(this);
			}
		}
		else
		{
			WorldData.shopRecords.LocalSave(this);
		}
	}
	
	public void LazyPush ()
	{
		if (this.onServer && this.dirty)
		{
			// dirty is not cleared here. DP_Save clears it when the record is written into a
			// request.
			DataAPI.ShopRecords_PushOne(this);
		}
	}
}

public class DataShopRecordList
{

	public bool init = false;
	
	public const string dirname = "ShopRecord";
	public const string dataTarget = "shopRecords";
	
	private Dictionary<string, DataShopRecord> shopDictLocal = new Dictionary<string, DataShopRecord>();	//name as key
	private List<DataShopRecord> shopListServer = new List<DataShopRecord>();			//id as index
	
	
	
	public DataShopRecordList()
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
			
			// Only the server list is replaced, and local records are left as they were. Ids pad
			// the list with nulls as in Get.
			shopListServer.Clear();
			
			var itemArray = require.dataRsp[dataTarget];
			for (int i=0; i<itemArray.Count; i++)
			{
				var item = new DataShopRecord() {
					id = (int)itemArray[i].GetField("id").n,
					name = itemArray[i].GetField("n").str,
					data = itemArray[i].GetField("d").str,
				};
				
				while (this.shopListServer.Count <= item.id)
				{
					this.shopListServer.Add(null);
				}
				this.shopListServer[item.id] = item;
			}
			
			init = true;
		}
		catch (System.Exception e)
		{
			GameClient.SetRspDataParseError("DataShopRecordList.FillDataFromRsp", require, e.Message, e.StackTrace);
		}
	}
	
	public void LocalSave (DataShopRecord record)
	{
		if (!record.onServer)
		{
			CibaXmlSavingFile.SaveData<DataShopRecord>(record, "ShopRecord/"+record.name);			
		}
	}
	
	public void LoadLocal ()
	{
		CibaSavingFile.CheckDir(dirname);
		this.shopDictLocal.Clear();
		
		// Each file name becomes the record name, and id is forced to -1 so loaded records stay
		// local. Reading the same name twice would make Add throw.
		var nameList = CibaXmlSavingFile.GetFileName(dirname);
		for (int i=0; i<nameList.Length; i++)
		{
			var d = CibaXmlSavingFile.LoadData<DataShopRecord>("ShopRecord/"+nameList[i], false);
			d.name = nameList[i];
			d.id = -1;
			this.shopDictLocal.Add(d.name, d);
		}
	}
	
	public void DP_Save (DataShopRecord record, JSONObject reqData)
	{
		// Local records are not sent, and their dirty flag is left as it is.
		if (!record.onServer)
		{
			return;
		}
		reqData.AddField("shopRecord", record.ToJsonObject());
		record.dirty = false;
	}
	
	public void DP_Save (List<DataShopRecord> records, JSONObject reqData)
	{
		var recordsJson = JSONObject.arr;
		// The array is added even when no record qualifies.
		reqData.AddField(dataTarget, recordsJson);
		for (int i=0; i<records.Count; i++)
		{
			var record = records[i];
			if (!record.onServer)
			{
				continue;
			}
			recordsJson.Add(record.ToJsonObject());
			record.dirty = false;
		}
	}
	
	public void LazyPush ()
	{
		// Gathers every dirty server record into one push. Nothing is sent when none are dirty.
		List<DataShopRecord> pushRecords = new List<DataShopRecord>();
		for (int i=0; i<this.shopListServer.Count; i++)
		{
			if (this.shopListServer[i] != null && this.shopListServer[i].onServer && this.shopListServer[i].dirty)
			{
				pushRecords.Add(this.shopListServer[i]);
			}
		}
		if (pushRecords.Count > 0)
		{
			DataAPI.ShopRecords_Push(pushRecords);
		}
	}
	
	/// <summary>
	/// On the server path, a new slot, or a slot holding another name, is reset to empty data and
	/// marked dirty. For example, if slot 2 holds "a" and is asked for as "b", it becomes "b" with
	/// empty data. On the local path, a miss creates an empty record that is not written to disk
	/// until Record is called.
	/// </summary>
	public DataShopRecord Get (string name, bool onServer, int recordId)
	{
		DataShopRecord d = null;
		if (onServer)
		{
			while (shopListServer.Count <= recordId)
			{
				shopListServer.Add(null);
			}
			var item = shopListServer[recordId];
			if (item == null)
			{
				item = shopListServer[recordId] = new DataShopRecord()
				{
					id = recordId,
					name = name,
					data = string.Empty,
				};
				item.dirty = true;
			}
			if (item.name != name)
			{
				item.name = name;
				item.data = string.Empty;
				item.dirty = true;
			}
			return item;
		}
		if (this.shopDictLocal.TryGetValue(name, out d))
		{
			return d;
		}
		d = new DataShopRecord() {
			name = name,
			id = -1,
			data = string.Empty,
		};
		this.shopDictLocal.Add(name, d);
		return d;
	}
}
