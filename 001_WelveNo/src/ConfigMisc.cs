/*
 * Loads gameplay values such as fuel costs, mode unlock conditions and VIP requirements from the
 * Misc XML into the static `_`, also reachable as instance. The two money token values are
 * tamper-protected and checked through the instance method TP_Check, so callers call it on `_`
 * after Init succeeds.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("Misc")]
public class ConfigMisc {
	public CibaXmlField<float> FuelIncreaseMinutes;
	public CibaXmlField<int> BattleFuelCost;
	public CibaXmlField<int> BattleFastFightTokenCost;
	public CibaXmlField<int> BattlePirateFuelCost;
	public CibaXmlField<int> BattleCruiseFuelCost;
	public CibaXmlField<int> BattleCruiseFastFightTokenCost;
	public CibaXmlField<int> BattleEndlessFuelCost;
	public CibaXmlField<float> SettlementNextMinuts;		//自动战斗结算时间间隔
	public CibaXmlField<float> SettlementMaxHoursAccumulate;
	public CibaXmlField<int> EndlessModeOpenCondition;		//开放无尽模式的主线关卡要求
	public CibaXmlField<int> PirateModeOpenCondition;		//开放掠夺模式的主线关卡要求
	public CibaXmlField<int> BaseModeOpenLevelCondition;	//开放改造模式的等级要求
	public CibaXmlField<int> PartShopBatchSellCount;		//载具批量出售阈值
	public CibaXmlField<int> PartShopAutoSell0VipLevelRequire;	//VIP等级要求，若达到要求，则显示两个自动出售按钮，否则只显示低星自动出售
	public CibaXmlField<int> PartShopAutoSell1VipLevelRequire;	//VIP等级要求，若达到要求，则显示两个自动出售按钮，否则只显示低星自动出售
	/// <summary>
	/// One entry per fleet, read from Fleet elements.
	/// </summary>
	[XmlArrayItem("Fleet")] public CibaXmlField<int>[] CruiseFleetUnlockVipLevelRequire;
	public CibaXmlField<int> PartCapacityContract1Add;		//载具合同单次领取容量增加量
	public CibaXmlField<int> PartCapacityContract2Add;		//载具合同单次领取容量增加量
	public CibaXmlField<int> CruiseNormalModeFastBattleVipLevelRequire;

	public CibaTPInt MoneyTokenAmount;
	public CibaTPInt MoneyTokenTurnLimit;

	public static ConfigMisc _;
	public static ConfigMisc instance { get { return _; } }

	#region TamperProofing
	/// <summary>
	/// Unlike the static TP_Check methods of ConfigChest and ConfigDriver, this is an instance
	/// method, and it checks only the two money token fields.
	/// </summary>
	public void TP_Check() {
		MoneyTokenAmount.TP_Check();
		MoneyTokenTurnLimit.TP_Check();
	}
	#endregion

	public static bool Init() {
		try {
			_ = CibaResourceManager.instance.LoadXmlData<ConfigMisc>("Data/Config", "Misc");
		}
		catch (Exception e) {
			CibaLog.Error("ConfigMisc Init fail: " + e.Message, e.StackTrace); return false;
		}
		// A null deserialization result counts as failure, so `_` is never null when Init returns
		// true.
		if (_ == null) { CibaLog.Error("ConfigMisc Init fail(null)"); return false; }
		return true;
	}
}
