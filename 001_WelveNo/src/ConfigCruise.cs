/*
 * Loads cruise settings, including one FleetInfo per fleet, from the Cruise XML into the static
 * `_`. Init must return true before GetFleetInfo is used.
 */
using System;
using System.Xml.Serialization;

[XmlRoot("Cruise")]
public class ConfigCruise {
	public class FleetInfo {
		/// <summary>
		/// These initializers are the values used when a Fleet element omits the attribute.
		/// </summary>
		[XmlAttribute] public float cruiseCostMinutes = 5;
		[XmlAttribute] public int maxBattle = 30;
		[XmlAttribute] public float battleNormalProb = 10;	//Global probability
		[XmlAttribute] public float battleBossProb = 10;	//Global probability
		[XmlAttribute] public float battlePVPProb = 10;		//Global probability

		//最多连续战斗没有补给的概率
		[XmlAttribute] public float noSupplyBattleProb;
	}

	public CibaXmlValueGrowthInt ArrayBuildPointBase;
	public CibaXmlField<int> FleetCount;
	[XmlArrayItem("Fleet")] public FleetInfo[] FleetInfoList;
	[XmlArrayItem("Mode")] public CibaXmlField<int>[] WinPointRewardList;
	public CibaXmlField<float> GiveUpPunishmentWinPointReduceRate;
	public CibaXmlRangeInt GiveUpPunishmentBattleReduceCount;
	public CibaXmlField<int> PVPMFLevel;
	public AmountChange PVPDefenceWinReward;

	public static ConfigCruise _;
	public static ConfigCruise instance { get { return _; } }

	public static bool Init() {
		try {
			_ = CibaResourceManager.instance.LoadXmlData<ConfigCruise>("Data/Config", "Cruise");
		}
		catch (Exception e) {
			CibaLog.Error("ConfigCruise Init fail: " + e.Message, e.StackTrace); return false;
		}
		if (_ == null) { CibaLog.Error("ConfigCruise Init fail(null)"); return false; }
		return true;
	}

	public static FleetInfo GetFleetInfo(int fleetId) {
		// fleetId is a zero-based index into FleetInfoList with no bounds check, so an id at or
		// past the list length throws IndexOutOfRangeException.
		return _.FleetInfoList[fleetId];
	}
}
