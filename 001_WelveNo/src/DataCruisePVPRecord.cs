/*
 * Holds the logged-in user's cruise PVP battle records parsed from server JSON and builds requests
 * that acknowledge, mark read or delete them. Each record stores both sides raw, and its
 * properties choose the user's side by comparing the logged-in user id with userId_raw. The list
 * methods use the same test to sort record ids into offence and defence arrays, comparing read
 * states with the VSCruisePVPRecordReadState values.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Values kept in readState_raw and readStateOpp_raw; each side of a record has its own state.
/// </summary>
public class VSCruisePVPRecordReadState
{
	public const int Notice = 9;

	public const int New = 8;
	public const int Normal = 0;
	public const int Delete = -1;
}

public class DataCruisePVPRecord
{
	public string id = string.Empty;
	public string userId_raw = string.Empty;
	public int fleetId_raw = 0;
	public string userIdOpp_raw = string.Empty;
	public int fleetIdOpp_raw = 0;
	public DateTime time;
	public JSONObject fleetData_raw;
	public JSONObject fleetDataOpp_raw;
	public VSCruisePVPType pvpType;
	public int result_raw = 0;
	public int readState_raw = 0;
	public int readStateOpp_raw = 0;
	
	public DataCruisePVPRecord(JSONObject json)
	{
		this.id = json["id"].str;
		this.userId_raw = json["userId"].str;
		this.fleetId_raw = (int)json["fleetId"].n;
		this.userIdOpp_raw = json["userIdOpp"].str;
		this.fleetIdOpp_raw = (int)json["fleetIdOpp"].n;
		this.time = CibaDateTime.TimestampToDateTime(json["timeTS"].str);
		this.fleetData_raw = json["fleetData"];
		this.fleetDataOpp_raw = json["fleetDataOpp"];
		// An unrecognised type string becomes VSCruisePVPType._Error instead of throwing.
		this.pvpType = CibaStrReader.ReadEnum<VSCruisePVPType>(json["pvpType"].str, VSCruisePVPType._Error);
		this.result_raw = (int)json["result"].n;
		this.readState_raw = (int)json["readState"].n;
		this.readStateOpp_raw = (int)json["readStateOpp"].n;
	}
	
	/// <summary>
	/// True when the logged-in user is the record's userId side; the list methods treat that side
	/// as offence and the other as defence.
	/// </summary>
	public bool isOffenceOrDefence
	{
		get
		{
			return GameClient.dataUser.id == userId_raw;
		}
	}
	
	public bool isWin
	{
		get
		{
			// Result 2 is a win for the userId side and 3 a win for the other side; any other
			// result is false for both, e.g. result 1 gives false whichever side the user is on.
			return isOffenceOrDefence ? result_raw == 2 : result_raw == 3;
		}
	}
	
	public int myFleetId
	{
		get
		{
			// Picks the fleet id from the user's own side.
			return isOffenceOrDefence ? fleetId_raw : fleetIdOpp_raw;
		}
	}
	
	//对手的PVP数据
	public JSONObject oppPVPFleetData
	{
		get
		{
			// Returns the other side's fleet data, chosen by the same side test.
			return isOffenceOrDefence ? fleetDataOpp_raw : fleetData_raw;
		}
	}
}

public class DataCruisePVPRecordList : List<DataCruisePVPRecord>
{
	public bool init = false;
	
	public const string dataTarget = "cruisePVPRecords";
	
	public DataCruisePVPRecordList()
	{
	}

	public void FillDataFromRsp(WelveNo.CibaRequest require)
	{
		try
		{
			// Cleared before the field check, so a response without records leaves the list empty.
			this.Clear();

			if (!require.dataRsp.HasField(dataTarget))
				return;

			JSONObject oneDatasJson = require.dataRsp[dataTarget];
			
			// A parse error in any record stops the fill, keeping the records read so far with
			// init left false.
			for (int oneDataJson = 0; oneDataJson < oneDatasJson.Count; oneDataJson++)
				this.Add(new DataCruisePVPRecord(oneDatasJson[oneDataJson]));

			init = true;
		}
		catch (Exception ee)
		{
			GameClient.SetRspDataParseError("DataCruisePVPRecordList.FillDataFromRsp", require, ee.Message, ee.StackTrace);
		}
	}

	public bool AS_DefenceNoticeAck(JSONObject reqData)
	{
        // An empty list logs and returns false without writing to reqData.
        if (this.Count <= 0)
        {
			CibaLog.Error("DataCruisePVPRecord.AS_DefenceNoticeAck: Exception to data control,Count <= 0", null);
			return false;
		}
	
		JSONObject recordIdsJson = JSONObject.arr;
		reqData.AddField("recordIds", recordIdsJson);

        for (int index = 0; index < this.Count; index++)
		{
		    // Only records where the user defended and the defence state is Notice are sent; local
		    // states are not changed, and an empty array is still sent with true.
		    if (!this[index].isOffenceOrDefence && this[index].readStateOpp_raw == VSCruisePVPRecordReadState.Notice)
		        recordIdsJson.Add(this[index].id);
		}
		
		return true;
	}
	
	public bool AS_NewRead(JSONObject reqData)
	{
		if (this.Count <= 0)
		{
			CibaLog.Error("DataCruisePVPRecord.AS_NewRead: Exception to data control,Count <= 0", null);
			return false;
		}
		
		JSONObject defenceRecordIdsJson = JSONObject.arr;
		JSONObject offenceRecordIdsJson = JSONObject.arr;
		reqData.AddField("defenceRecordIds", defenceRecordIdsJson);
		reqData.AddField("offenceRecordIds", offenceRecordIdsJson);

		for (int index = 0; index < this.Count; index++)
		{
			// New records go into the array for the user's side; local states stay unchanged.
			if (this[index].isOffenceOrDefence)
			{
				if (this[index].readState_raw == VSCruisePVPRecordReadState.New)
					offenceRecordIdsJson.Add(this[index].id);
			}
			else
			{
				if (this[index].readStateOpp_raw == VSCruisePVPRecordReadState.New)
					defenceRecordIdsJson.Add(this[index].id);
			}
		}
		
		return true;
	}

    public bool AS_Delete(JSONObject reqData)
    {
        if (this.Count <= 0)
        {
            CibaLog.Error("DataCruisePVPRecord.AS_NewRead: Exception to data control,Count <= 0", null);
            return false;
        }

        JSONObject defenceRecordIdsJson = JSONObject.arr;
        JSONObject offenceRecordIdsJson = JSONObject.arr;
        reqData.AddField("defenceRecordIds", defenceRecordIdsJson);
        reqData.AddField("offenceRecordIds", offenceRecordIdsJson);

        // Every record is sent and marked Delete on the user's side only; the records stay in the
        // list.
        for (int index = 0; index < this.Count; index++)
        {
            if (this[index].isOffenceOrDefence)
            {
                offenceRecordIdsJson.Add(this[index].id);
                this[index].readState_raw = VSCruisePVPRecordReadState.Delete;
            }
            else
            {
                defenceRecordIdsJson.Add(this[index].id);
                this[index].readStateOpp_raw = VSCruisePVPRecordReadState.Delete;
            }
        }

        return true;
    }

    public bool AS_Delete(DataCruisePVPRecord record, JSONObject reqData)
    {
        if (this.Count <= 0)
        {
            CibaLog.Error("DataCruisePVPRecord.AS_NewRead: Exception to data control,Count <= 0", null);
            return false;
        }

        // Both arrays are added, one left empty, giving the same request shape as the bulk delete;
        // the record is not looked up in the list.
        JSONObject defenceRecordIdsJson = JSONObject.arr;
        JSONObject offenceRecordIdsJson = JSONObject.arr;
        reqData.AddField("defenceRecordIds", defenceRecordIdsJson);
        reqData.AddField("offenceRecordIds", offenceRecordIdsJson);

        if (record.isOffenceOrDefence)
        {
            offenceRecordIdsJson.Add(record.id);
            record.readState_raw = VSCruisePVPRecordReadState.Delete;
        }
        else
        {
            defenceRecordIdsJson.Add(record.id);
            record.readStateOpp_raw = VSCruisePVPRecordReadState.Delete;
        }

        return true;
    }
}
