/*
 * Idle-income settlements persisted as XML. Load reads the save file or seeds it from an initial
 * resource. Check turns elapsed network time into money for each switched-on settlement, and
 * CollectMoney empties them into a server request. While a collect is pending, isDataValid is
 * false, which blocks both Save and Check until the request succeeds.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using WelveNo;
using UnityEngine;

[XmlRoot("VSSettlementData")]
public class VSSettlementData
{
	public class Settle
	{
		[XmlAttribute]
		public int missionId;
		[XmlAttribute]
		public bool isOn;
		[XmlAttribute]
		public int money;//当前金钱
		[XmlAttribute]
		public int moneyAdd;//每小时获得的金钱
		/// <summary>
		/// True once money reaches moneyAdd times the configured maximum hours, the same cap that
		/// Check enforces.
		/// </summary>
		public bool IsMax()
		{
			if(money >= moneyAdd*ConfigMisc._.SettlementMaxHoursAccumulate)
			{
				return true;
			}
			return false;
		}
	}

	public const string filename = "VSSettlement";

	[XmlElement("LastMoneyAdd")]
	public DateTime lastMoneyAdd;

	[XmlElement("Settlement")]
	public List<Settle> settlements = new List<Settle>();

	[XmlIgnore()]
	private bool isDataValid = true;

	public VSSettlementData()
	{
	}
	public void Save()
	{
		if(isDataValid)
		{
			CibaXmlSavingFile.SaveData(this, filename);
		}
	}

	public static VSSettlementData Load()
	{
		if(!CibaXmlSavingFile.Exists(filename))
		{
			// On first run, seeds from the bundled resource and starts the accrual clock at the
			// current network time.
			var data = CibaResourceLoad.LoadXmlData<VSSettlementData>("Data/Init/VSSettlement");
			data.lastMoneyAdd = CibaNetworkTime.time;
			data.Save();
			data.isDataValid = true;
			return data;
		}
		else
		{
			var data = CibaXmlSavingFile.LoadData<VSSettlementData>(filename);
			data.isDataValid = true;
			return data;
		}
	}

	public bool IsSettlement(int missionId)
	{
		// Needs both a settlement entry and a passed mission.
		return settlements.Find(x => x.missionId == missionId) != null && VSWorldData.missionPass.IsPass(missionId);
	}

	public bool HasSettlement()
	{
		for(int i=0; i<settlements.Count; i++)
		{
			if(settlements[i].isOn)
			{
				return true;
			}
		}
		return false;
	}

	public bool HasMoneyAmount()
	{
		for (int i = 0; i < settlements.Count; i++)
		{
			if (settlements[i].money >= settlements[i].moneyAdd && settlements[i].isOn)
			{
				return true;
			}
		}
		return false;
	}

	public CibaRequest CollectMoney(bool isDouble = false)
	{
		int total = 0;
		for (int i = 0; i < settlements.Count; i++)
		{
			if (settlements[i].isOn)
			{
				total += settlements[i].money;
				// Local money is zeroed before the server confirms. isDataValid below keeps that
				// state from being saved until success.
				settlements[i].money = 0;
			}
		}
		var change = new AccountChange(AccountType.Money, isDouble ? total*2 : total);
		var task = DataAPI.Settlement_Collect(change, isDouble);
		isDataValid = false;
		task.AddRspSucc((CibaRequest r) =>
			{
				isDataValid = true;
				Save();
			});

		return task;
	}

	public void Check()
	{
		if(!CibaNetworkTime.isStateOK)
		{
			return;
		}
		if(!isDataValid)
		{
			return;
		}
		bool save = false;
		bool hasOn = false;
		for(int i=0; i<settlements.Count; i++)
		{
			bool missionPassed = VSWorldData.missionPass.IsPass(settlements[i].missionId);
			// This loop only switches settlements on, once their mission is passed.
			if(missionPassed && !settlements[i].isOn)
			{
				settlements[i].isOn = true;
				save = true;
			}
			if(missionPassed)
			{
				hasOn = true;
			}
		}
		if(hasOn && CibaDateTime.IsNoInitTime(lastMoneyAdd))
		{
			lastMoneyAdd = CibaNetworkTime.time;
			save = true;
		}
		if(hasOn && !CibaDateTime.IsNoInitTime(lastMoneyAdd))
		{
			DateTime dtNow = CibaNetworkTime.time;
			// Only whole periods count. With a 30-minute period and 95 minutes elapsed,
			// periodCount is 3 and lastMoneyAdd moves ahead 90 minutes. The 5-minute remainder
			// carries over, and hour is 1.5.
			int periodCount = Mathf.FloorToInt((float)dtNow.Subtract(this.lastMoneyAdd).TotalMinutes / ConfigMisc._.SettlementNextMinuts);
			if(periodCount > 0)
			{
				save = true;
				lastMoneyAdd = lastMoneyAdd.AddMinutes(periodCount*ConfigMisc._.SettlementNextMinuts);
				float hour = periodCount*ConfigMisc._.SettlementNextMinuts/60f;
				float maxHour = ConfigMisc._.SettlementMaxHoursAccumulate;
				for(int i=0; i<settlements.Count; i++)
				{
					if(settlements[i].isOn)
					{
						// With moneyAdd 100 and hour 1.5 this adds 150, then clamps to moneyAdd
						// times the maximum hours.
						settlements[i].money += Mathf.CeilToInt(settlements[i].moneyAdd*hour);
						if(settlements[i].money > settlements[i].moneyAdd*maxHour)
						{
							settlements[i].money =(int)( settlements[i].moneyAdd*maxHour);
						}
					}
				}
			}
		}
		if(save)
		{
			Save();
		}
	}

	public void Refresh()
	{
		this.Check();
	}
}
