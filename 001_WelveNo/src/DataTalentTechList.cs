/*
 * Tracks talent tech levels and the points left to spend, and turns them into and out of a string
 * with one digit per tech slot. FillData sizes techs by the largest tech id, leaving null gaps,
 * then reads one digit per slot; DP_Save and AS_Reset write the string back and clear dirty, while
 * LevelUpTech sets dirty so LazyPush will send. techPointLeft is a CibaTPInt that TP_Check
 * verifies along with each tech. IsTechEnable tests a tech's front condition against total points,
 * points within one classify, or another tech's level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DataTalentTechList : ICibaTPCheckable
{
	public bool init;
	public bool dirty { get; private set; }
	
	public List<DataTalentTech> techs = new List<DataTalentTech>();

#region CheatProof

	[LuaInterface.NoToLuaAttribute]
	public CibaTPInt techPointLeft = new CibaTPInt(0, "DataTalentTechList.techPointLeft");

#endregion
	
	public void TP_Check()
	{
		techPointLeft.TP_Check();
		techs.ForEach(i => { if (i != null) i.TP_Check(); });
	}

	public void Check(DataPlayerBase dataPlayerBase)
	{
		// Points left are total minus the sum of levels; 12 total with levels 3 and 2 leaves 7.
		techPointLeft.value = dataPlayerBase.totalTalentTechPoint - GetTechPointUsed();
	}

	public const string dataTarget = "talentTech";

	public void FillData(JSONObject data)
	{
		try
		{
			if(!data.HasField(dataTarget))
				return;

			techs.Clear();
			for(int i = 0; i < VSTalentTechDefine.inst.techs.Count; i++)
			{
				InfoTalentTech infoTalentTech = VSTalentTechDefine.inst.techs[i];
				// Slots are indexed by tech id, so ids 0, 2 and 5 give six slots with nulls at 1,
				// 3 and 4.
				while(techs.Count <= infoTalentTech.id)
				{
					techs.Add(null);
				}
				techs[infoTalentTech.id] = new DataTalentTech(infoTalentTech.type, 0);
			}

			dirty = false;
			string str = data[dataTarget].str;
			// Digit i sets slot i; a string longer than techs throws on the index and a non-digit
			// throws in int.Parse, both ending in the catch with init left as it was.
			for(int i = 0; i < str.Length; i++)
			{
				string s = str.Substring(i, 1);
				if(techs[i] != null)
				{
					techs[i].level.value = int.Parse(s);
				}
			}
			init = true;
		}
		catch(Exception e)
		{
			GameClient.SetRspDataParseError("DataTalentTechList.FillData", data, e.Message, e.StackTrace);
		}
	}

	public void FillData(WelveNo.CibaRequest require)
	{
		FillData(require.dataRsp);
	}

	public void CheckData(WelveNo.CibaRequest require)
	{
		try
		{
			if(!require.dataRsp.HasField(dataTarget))
				return;

			// Values are verified first so the comparison uses checked local data.
			TP_Check();
			string tpCheck = require.dataRsp[dataTarget].str;

			string msg = string.Empty;
			if(!_CheckData(tpCheck, out msg))
			{
				GameClient.SetClientDataLogicError("DataTalentTechList.CheckData: check fail:" + msg);
			}
		}
		catch (Exception e)
		{
			GameClient.SetRspDataParseError("DataTalentTechList.CheckData", require, e.Message, e.StackTrace);
		}
	}

	private bool _CheckData(string check, out string msg)
	{
		string _str = _ToString();

		msg = "[check]: " + check + "\n";
		msg += "[local]: " + _str;

		// Only the shared prefix is compared, so a local 3210 against a server 321 still matches.
		int count = Mathf.Min(_str.Length, check.Length);
		return _str.Substring(0, count) == check.Substring(0, count);
	}

	public void LazyPush()
	{
		// Nothing is pushed before FillData sets init, or while there are no unsaved changes.
		if(!dirty || !init)
			return;

		DataAPI.TalentTech_Push();
	}

	public void DP_Save(JSONObject reqData)
	{
		reqData.AddField(dataTarget, _ToString());
		dirty = false;
	}

	/// <summary>
	/// Null slots write 0 and levels above 9 write 9, so the string length always equals the slot
	/// count.
	/// </summary>
	string _ToString()
	{
		string str = string.Empty;
		for(int i = 0; i < techs.Count; i++)
		{
			if(techs[i] == null)
			{
				str += "0";
			}
			else if(techs[i].level > 9)
			{
				str += "9";
			}
			else
			{
				str += techs[i].level.value.ToString().Substring(0, 1);
			}
		}
		return str;
	}

	public void LevelUpTech(VSTalentTechType techType)
	{
		// An unknown type changes no level and no points, but dirty is still set.
		DataTalentTech data = techs.Find(x => x != null && x.type == techType);
		if(data != null)
		{
			data.level.value += 1;

			techPointLeft.value -= 1;
		}
		dirty = true;
	}

	public void AS_Reset(JSONObject reqData)
	{
		for(int i = 0; i < techs.Count; i++)
		{
			if(techs[i] != null)
			{
				techs[i].level.value = 0;
			}
		}

		// Refunds everything by setting the left count to the player's total, matching Check with
		// zero points used.
		techPointLeft.value = VSWorldData.playerBase.totalTalentTechPoint;

		reqData.AddField(dataTarget, _ToString());
		dirty = false;
	}

	public int GetTech(VSTalentTechType techType)
	{
		DataTalentTech data = techs.Find(x => x != null && x.type == techType);
		if(data == null)
			return 0;

		return data.level;
	}

	public int GetTechPointUsed()
	{
		int point = 0;
		techs.ForEach(x => {
			if(x != null)
				point += x.level;
		});
		return point;
	}

	public bool IsTechEnable(VSTalentTechType techType)
	{
		InfoTalentTech info = VSTalentTechDefine.Get(techType);
		// An empty front means the tech has no prerequisite.
		if(info.front == string.Empty)
			return true;

		// ClassifyAll sums all levels; other Classify fronts strip the word and sum one classify;
		// any other front is parsed as a tech type whose level must reach frontParam.
		if(info.front.Equals("ClassifyAll"))
		{
			int pointUsed = 0;
			foreach(DataTalentTech data in techs)
			{
				if(data != null)
				{
					pointUsed += data.level;
				}
			}
			return pointUsed >= info.frontParam;
		}
		else if(info.front.StartsWith("Classify"))
		{
			string classifyName = info.front.Replace("Classify", string.Empty);

			int pointUsed = _GetTechPointUsed(classifyName);

			return pointUsed >= info.frontParam;
		}
		else
		{
			try
			{
				VSTalentTechType techTypeCondition = (VSTalentTechType)Enum.Parse(typeof(VSTalentTechType), info.front);
				return GetTech(techTypeCondition) >= info.frontParam;
			}
			catch(Exception e)
			{
				Debug.LogError("DataTalentTech: invaild data: " + e.Message);
				return false;
			}
		}
	}

	private int _GetTechPointUsed(string classifyStr)
	{
		try
		{
			// An unparsable classify name is logged and counts as 0 points.
			VSTalentTechClassify c = (VSTalentTechClassify)Enum.Parse(typeof(VSTalentTechClassify), classifyStr);

			int pointUsed = 0;
			foreach(DataTalentTech data in techs)
			{
				if(data != null)
				{
					InfoTalentTech info = VSTalentTechDefine.Get(data.type);
					if(info.classify == c)
					{
						pointUsed += data.level;
					}
				}
			}
			return pointUsed;
		}
		catch(Exception e)
		{
			Debug.LogError("DataTalentTech: invaild data: " + e.Message);
			return 0;
		}
	}

	public void SetGlobal(PlayerGlobalChars chars)
	{
		for(int i = 0; i < techs.Count; i++)
		{
			if(techs[i] == null)
				continue;
			VSTalentTechType type = techs[i].type;
			int level = techs[i].level;
			// Only techs above level zero apply their effect to chars.
			if(level > 0)
			{
				VSTalentTechDefine.RunTechCharFunc(type, level, chars);
			}
		}
	}
}
