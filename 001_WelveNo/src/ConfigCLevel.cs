/*
 * Turns XML-loaded curves and ranges, held in the static `_`, into challenge levels capped at 100,
 * and draws random levels from them. Init must return true first, since every helper reads `_`.
 * GetRandom_RandomQuest also reads ConfigCommon and WorldData, and RandomByMaxPass reads
 * VSWorldData.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("CLevel")]
public class ConfigCLevel {
	public CibaXmlLinearCompute Mission;
	public CibaXmlLinearCompute Endless;
	public CibaXmlLinearCompute CruiseWinPoint;
	public CLevelRange Shop;
	public CLevelRange RandomQuest;

	public static ConfigCLevel _;

	/// <summary>
	/// bottom is the lower bound of a draw, and topAdd raises the upper bound above 100.
	/// </summary>
	public struct CLevelRange {
		public int bottom;
		public int topAdd;
	}
	public static bool Init() {
		try {
			_ = CibaResourceManager.instance.LoadXmlData<ConfigCLevel>("Data/Config", "CLevel");
		}
		catch (Exception e) {
			CibaLog.Error("ConfigCLevel Init fail: " + e.Message, e.StackTrace); return false;
		}
		if (_ == null) { CibaLog.Error("ConfigCLevel Init fail(null)"); return false; }
		return true;
	}
	public static int Get_CuirseCLevel(int winPoint, int diffcult) {
		// The curve value is capped at 100 as a float, then truncated to int.
		var cLevel = (int)Mathf.Min(_.CruiseWinPoint.Get(winPoint, diffcult), 100);
		return cLevel;
	}
	public static int Get_MissionCLevel(int missionId, int diffcult) {
		var cLevel = (int)Mathf.Min(_.Mission.Get(missionId, diffcult), 100);
		return cLevel;
	}
	public static int Get_EndlessCLevel(int missionId) {
		var cLevel = (int)Mathf.Min(_.Endless.Get(missionId), 100);
		return cLevel;
	}
	/// <summary>CLv. 0-100%</summary>
	public static int GetRandom() {
		return CibaRandom.Range(0, 100);
	}
	public static int GetRandom_Shop() {
		// With bottom 20 and topAdd 10 the draw spans 20 to 110, and any draw above 100 is clamped
		// to 100.
		return Mathf.Clamp(CibaRandom.Range(_.Shop.bottom, 100 + _.Shop.topAdd), 0, 100);
	}
	public static int GetRandom_RandomQuest() {
		// Scales both bounds by player level over max level, so ConfigCommon must be loaded first:
		// level 30 of 60 gives 0.5, and bottom 40 with topAdd 20 then gives a draw from 20 to 110
		// before clamping.
		var range = (float)WorldData.playerBase.level / (int)ConfigCommon._.PlayerBaseMaxLevel;
		return Mathf.Clamp(CibaRandom.Range((int)(range * _.RandomQuest.bottom), 100 + (int)(range * _.RandomQuest.topAdd)), 0, 100);
	}
	public static int RandomByMaxPass() {
		int missionId, cruiseMode, diffcult, endlessMode;
		VSWorldData.missionPass.GetMaxPass(out diffcult, out missionId, out cruiseMode, out endlessMode);
		return CibaRandom.Range(0, Get_MissionCLevel(missionId, diffcult));
	}
}
