/*
 * Holds the player's fuel, fuel cap, part and custom-unit capacities, and the fuel and daily-quest
 * refresh times, all read from the "playerInfo" section of a server response. The AS_ methods
 * change fuel and its refresh time locally and write the old and new values into a request JSON
 * object. Refresh counts the whole regeneration intervals that have passed since fuelRefreshTime
 * and passes the gained fuel and the new base time to DataAPI.PlayerInfo_FuelRefresh. When the
 * refresh time was never set or fuel is negative, Refresh hands off to Check. Refresh needs
 * FillDataFromRsp to have set init and network time to be ready.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using WelveNo;

[XmlRoot("PlayerInfo")]
public class DataPlayerInfo
{
	[XmlIgnore]
	public DateTime fuelRefreshTime = CibaDateTime.NO_INIT_DATETIME;
	[XmlIgnore]
	public DateTime dailyQuestTime = CibaDateTime.NO_INIT_DATETIME;
	
	[XmlIgnore]
	public int maxFuel;
	[XmlIgnore]
	public int partCapacity;
	[XmlIgnore]
	public int customUnitCapacity;
	[XmlIgnore]
	public int fuel;
	
	public const string filename = "PlayerInfo";
	public const string dataTarget = "playerInfo";
	
	[XmlIgnore]
	public bool init = false;
	
	[XmlIgnore]
	private DateTime lastSendTime;
	
	public DataPlayerInfo()
	{
	}
	
	public void FillDataFromRsp (CibaRequest require)
	{
		try
		{
			// With no section, every field and init stay as they were.
			if (!require.dataRsp.HasField(dataTarget))
			{
				return;
			}
			
			// A missing key or a failed conversion throws into the catch. Fields assigned before
			// that point keep their new values, and init is not set by this call.
			maxFuel = (int)require.dataRsp[dataTarget]["maxFuel"].n;
			fuel = (int)require.dataRsp[dataTarget]["fuel"].n;
			partCapacity = (int)require.dataRsp[dataTarget]["partCapacity"].n;
			customUnitCapacity = (int)require.dataRsp[dataTarget]["customUnitCapacity"].n;
			fuelRefreshTime = CibaDateTime.TimestampToDateTime(require.dataRsp[dataTarget]["fuelRefreshTS"].str);
			dailyQuestTime = CibaDateTime.TimestampToDateTime(require.dataRsp[dataTarget]["dailyQuestTS"].str);
						
			init = true;
			lastSendTime = DateTime.Now;
			
			CibaLog.Debug("fillData, fuelRefreshTime="+fuelRefreshTime+"\nts="+require.dataRsp[dataTarget]["fuelRefreshTS"].str);
		}
		catch (Exception e)
		{
			GameClient.SetRspDataParseError("DataPlayerInfo.FillDataFromRsp", require, e.Message, e.StackTrace);
		}
	}
	
	public void Check()
	{
		// Three repair cases. If the time is unset and fuel is negative, it passes maxFuel. If
		// only the time is unset, it passes 0, which resets the time. If only fuel is negative, it
		// passes -fuel, e.g. 3 for fuel -3.
		if (CibaDateTime.IsNoInitTime(fuelRefreshTime) && fuel<0)
		{
			DataAPI.PlayerInfo_FuelRefresh(maxFuel, CibaNetworkTime.time);
		}
		else if (CibaDateTime.IsNoInitTime(fuelRefreshTime))
		{
			DataAPI.PlayerInfo_FuelRefresh(0, CibaNetworkTime.time);
		}
		else if (fuel<0)
		{
			DataAPI.PlayerInfo_FuelRefresh(-fuel, CibaNetworkTime.time);
		}
	}
	
	public bool AS_FuelCost (int fuelCost, JSONObject reqData)
	{
		// Both rejections return false before reqData is touched.
		if (fuelCost <= 0)
		{
			Debug.LogError("DataPlayerInfo.AS_FuelCost: fuelCost <= 0");
			return false;
		}
		if (fuel < fuelCost)
		{
			Debug.LogError("DataPlayerInfo.AS_FuelCost: fuel < fuelCost");
			return false;
		}
		
		var fuelCostObj = JSONObject.obj;
		reqData.AddField("fuelCost", fuelCostObj);
		var fuelRefreshTimeStr = CibaDateTime.DateTimeToTimestamp(fuelRefreshTime);
		// The old fuel and old timestamp are captured before any change, so the request carries
		// the values from before this cost.
		fuelCostObj.AddField("oldFuel", fuel);
		fuelCostObj.AddField("oldFuelRefreshTS", fuelRefreshTimeStr);
		
		bool timeChange = false;
		// At or above max, regeneration is idle, so spending starts the timer now. For example,
		// fuel 20/20 with cost 5 sets the refresh time to network time, leaves fuel at 15 and
		// sends fuelRefreshTS. Below max, the running timer is kept and no new timestamp is sent.
		if (fuel>=maxFuel)
		{
			timeChange = true;
			fuelRefreshTime = CibaNetworkTime.time;
			CibaLog.Debug("DataPlayerInfo.AS_FuelCost\n"+"fuelRefreshTime="+fuelRefreshTime+"\nnetworkTime="+CibaNetworkTime.time+"ts="+CibaDateTime.DateTimeToTimestamp(fuelRefreshTime));
		}
		
		fuel -= fuelCost;
		
		VSWorldData.OnFuelUse(fuelCost);
		
		fuelCostObj.AddField("fuelCost", fuelCost);
		if (timeChange)
		{
			fuelCostObj.AddField("fuelRefreshTS", CibaDateTime.DateTimeToTimestamp(fuelRefreshTime));
		}
		
		return true;
	}
	
	public bool AS_FuelAdd (int fuelAdd, JSONObject reqData)
	{
		if (fuelAdd <= 0)
		{
			// A non-positive amount counts as success and adds nothing to reqData.
			return true;
		}
		
		var fuelAddObj = JSONObject.obj;
		reqData.AddField("fuelAdd", fuelAddObj);
		var fuelRefreshTimeStr = CibaDateTime.DateTimeToTimestamp(fuelRefreshTime);
		fuelAddObj.AddField("oldFuel", fuel);
		fuelAddObj.AddField("oldFuelRefreshTS", fuelRefreshTimeStr);
		
		fuel += fuelAdd;
		// Any add restarts the regeneration timer at network time, whatever the fuel level.
		fuelRefreshTime = CibaNetworkTime.time;
		CibaLog.Debug("DataPlayerInfo.AS_FuelAdd"+"fuelRefreshTime="+fuelRefreshTime+"\nnetworkTime="+CibaNetworkTime.time+"ts="+CibaDateTime.DateTimeToTimestamp(fuelRefreshTime));
		
		fuelAddObj.AddField("fuelAdd", fuelAdd);
		fuelAddObj.AddField("fuelRefreshTS", CibaDateTime.DateTimeToTimestamp(fuelRefreshTime));
		
		return true;
	}
	
	public bool AS_FuelRefresh (int fuelAdd, DateTime refreshTime, JSONObject reqData)
	{
		var obj = JSONObject.obj;
		reqData.AddField("fuelRefresh", obj);
		// The old values are written before the time check. A refreshTime in the future therefore
		// returns false with "fuelRefresh" already in reqData, holding only oldFuel and
		// oldFuelRefreshTS.
		var fuelRefreshTimeStr = CibaDateTime.DateTimeToTimestamp(fuelRefreshTime);
		obj.AddField("oldFuel", fuel);
		obj.AddField("oldFuelRefreshTS", fuelRefreshTimeStr);
		
		if (refreshTime > CibaNetworkTime.time)
		{
			CibaLog.Error("DataPlayerInfo.AS_FuelRefresh: time is bad"+"fuelRefreshTime="+refreshTime+"\nnetworkTime="+CibaNetworkTime.time);
			return false;
		}
		fuel += fuelAdd;
		fuelRefreshTime = refreshTime;
		var ts = CibaDateTime.DateTimeToTimestamp(fuelRefreshTime);
		
		CibaLog.Debug("DataPlayerInfo.AS_FuelRefresh"+"fuelRefreshTime="+fuelRefreshTime+"\nnetworkTime="+CibaNetworkTime.time+"\nts="+ts);
		obj.AddField("fuelAdd", fuelAdd);
		obj.AddField("fuelRefreshTS", ts);
		
		return true;
	}
	
	public void Refresh ()
	{
		if (!CibaNetworkTime.isStateOK)
		{
			return;
		}
		
		if (!init)
		{
			return;
		}
		
		// Unset refresh time or negative fuel cannot be counted from, so Check repairs the state
		// instead.
		if (CibaDateTime.IsNoInitTime(fuelRefreshTime) || fuel < 0)
		{
			CibaLog.Error("DataPlayerInfo: Refresh: CibaNetworkTime IsNoInitTime");
			Check();
			return;
		}
		
		var n = CibaNetworkTime.time;
		// Whole intervals elapsed, floored. For example, with FuelIncreaseMinutes 6 and 20 minutes
		// since the refresh time, 20/6 = 3.33 gives x = 3.
		var x = Mathf.FloorToInt((float)n.Subtract(fuelRefreshTime).TotalMinutes / (float)ConfigMisc._.FuelIncreaseMinutes);
		if (x > 0)
		{
			CibaLog.Debug2("DataPlayerInfo: recover fuel: "+x+",cur="+fuel+"/"+maxFuel+"\nfuelRefreshTime="+fuelRefreshTime+"\nn="+n);
			
			DateTime time;
			// Reaching the cap clamps the gain and restarts the timer at now. For example, fuel
			// 18/20 with x = 3 passes 2. Below the cap, the base moves forward by exactly x
			// intervals so partial progress is kept: a base of 10:00 with x = 3 at 6 minutes
			// becomes 10:18, while now is 10:20.
			if (fuel + x >= maxFuel)
			{
				// Math.Max keeps the amount at 0 when fuel is already above maxFuel.
				x = Math.Max(0, maxFuel - fuel);
				time = n;
			}
			else
			{
				time = fuelRefreshTime.AddMinutes((double)(x * (float)ConfigMisc._.FuelIncreaseMinutes));
			}
			
			DataAPI.PlayerInfo_FuelRefresh(x, time);
		}
		else if (x < 0)
		{
			// A negative x means the refresh time lies after network time. The base is reset to
			// now and no fuel is added.
			CibaLog.Error("DataPlayerInfo: Refresh: time is bad,x="+x+"\nfuelRefreshTime="+fuelRefreshTime+"\nn="+n);
			DataAPI.PlayerInfo_FuelRefresh(0, n);
		}
	}
	
	/// <summary>
	/// Returns minutes and seconds until the next fuel unit, e.g. 150 seconds gives "2:30". It
	/// returns "--:--" when network time is not ready or fuel is full.
	/// </summary>
	public string GetFuelAddLeftTime ()
	{
		if (CibaNetworkTime.isStateOK && fuel<maxFuel)
		{
			var n = CibaNetworkTime.time;
			var fuelAddTargetTime = fuelRefreshTime.AddMinutes((double)(float)ConfigMisc._.FuelIncreaseMinutes);
			var delta = fuelAddTargetTime.Subtract(n);
			var time = (long)delta.TotalSeconds;
			return (time / 60)+":"+(time % 60).ToString("00");
		}
		return "--:--";
	}
	
	public float GetFuelAddLeftRate ()
	{
		if (fuel >= maxFuel)
		{
			return 0;
		}
		
		if (CibaNetworkTime.isStateOK)
		{
			var n = CibaNetworkTime.time;
			var fuelAddTargetTime = fuelRefreshTime.AddMinutes((double)(float)ConfigMisc._.FuelIncreaseMinutes);
			var delta = fuelAddTargetTime.Subtract(n);
			// Fraction of the current interval already elapsed. For example, a 6-minute interval
			// with 90 seconds left gives 1 - 90/360 = 0.75.
			return 1 - (float)delta.TotalSeconds / (60f * (float)ConfigMisc._.FuelIncreaseMinutes);
		}
		return 0;
	}
}
