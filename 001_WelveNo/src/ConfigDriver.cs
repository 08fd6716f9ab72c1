/*
 * Loads driver settings from the Driver XML into the static `_`, then builds a weighted random
 * picker for driver quality from QualityProb. RandomGet_Quality draws from that picker, so it only
 * works after Init returns true.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("Driver")]
public class ConfigDriver {
	public CibaXmlField<int> InstallSlotCount;
	[XmlArrayItem("Quality")] public CibaXmlField<float>[] ValueFactor;		//品质对驾驶员属性的乘系数
	[XmlArrayItem("Quality")] public CibaXmlProb<int>[] QualityProb;		//驾驶员品质概率
	/// <summary>
	/// Built in Init and not read from XML. It stays null if Init never reaches that step.
	/// </summary>
	[XmlIgnore] CibaWeightEvent<int> weQualityProb;		//驾驶员品质概率
	[XmlArrayItem("Slot")]public AmountChange[] SlotUnlockCost;				//解锁驾驶员插槽花费
	[XmlArrayItem("Slot")]public CibaTPInt[] SlotUnlockLevelRequire;				//解锁驾驶员插槽等级要求
	public AmountChangeList CreateRandomCost;
	public AmountGrowthList LevelUpCost;
	public AmountChange UninstallCost;
	public CibaTPFloat SlotLevelUpAttrAdd;

	public static ConfigDriver _;
	public static ConfigDriver instance { get { return _; } }

	public static bool Init() {
		try {
			_ = CibaResourceManager.instance.LoadXmlData<ConfigDriver>("Data/Config", "Driver");
		}
		catch (Exception e) {
			CibaLog.Error("ConfigDriver Init fail: " + e.Message, e.StackTrace); return false;
		}
		if (_ == null) { CibaLog.Error("ConfigDriver Init fail(null)"); return false; }
		_.weQualityProb = CibaXmlProb<int>.CreateWeightEvent(_.QualityProb);
		return true;
	}

	public static int RandomGet_Quality() {
		return _.weQualityProb.Get();
	}

	#region TamperProofing
	/// <summary>
	/// Checks the cost and attribute values without looking at CibaTPProtector.tamperProofing.
	/// Array.ForEach throws if SlotUnlockCost is null.
	/// </summary>
	public static void TP_Check() {
		_.SlotLevelUpAttrAdd.TP_Check();
		System.Array.ForEach(_.SlotUnlockCost, i => i.TP_Check());
		_.CreateRandomCost.TP_Check();
		_.LevelUpCost.TP_Check();
		_.UninstallCost.TP_Check();
	}
	#endregion
}
