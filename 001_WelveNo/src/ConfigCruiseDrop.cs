/*
 * Loads cruise reward settings from the CruiseDrop XML into the static `_` and picks the base
 * money reward curve for a cruise mode. GetMoneyRewardBase needs Init to have succeeded and reads
 * the current player base level from WorldData.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("CruiseDrop")]
public class ConfigCruiseDrop {
	public CibaXmlValueGrowthFloat PointForDrop;
	public CibaXmlValueGrowthInt GuerrillaMoneyRewardBase;		//游击模式基础钻石奖励
	public CibaXmlValueGrowthInt NormalMoneyRewardBase;			//标准模式基础钻石奖励
	public CibaXmlValueGrowthInt BossMoneyRewardBase;			//BOSS模式基础钻石奖励
	public CibaXmlValueGrowthInt PVPMoneyRewardBase;			//PVP模式基础钻石奖励
	public CibaXmlField<float> BossDropMoneyRewardBaseFactor;	//巡航BOSS击杀可额外获得的钻石=基础钻石*该参数
	public CibaXmlField<int> LootMoneyAmountMaxLimit;			//战利品钻石总数量上限
	public CibaXmlField<float> LoseLootFactor;					//放弃奖励倍率，这个参数调整的话应该改客户端的提示文本
	public CibaXmlField<int> BaseExpReward;						//基础经验奖励
	public CibaXmlField<int> DropBlueprintTypeMaxCount;
	/// <summary>
	/// Each of these three random reward tables is read from an element of the same name.
	/// </summary>
	[XmlElement("DropLootRandom")] public ConfigRewardRandom DropLootRandom;
	[XmlElement("BossDropLootRandom")] public ConfigRewardRandom BossDropLootRandom;
	[XmlElement("FastRewardRandom")] public ConfigRewardRandom FastRewardRandom;

	public static ConfigCruiseDrop _;
	public static ConfigCruiseDrop instance { get { return _; } }

	public static bool Init() {
		try {
			_ = CibaResourceManager.instance.LoadXmlData<ConfigCruiseDrop>("Data/Config", "CruiseDrop");
		}
		catch (Exception e) {
			CibaLog.Error("ConfigCruiseDrop Init fail: " + e.Message, e.StackTrace); return false;
		}
		if (_ == null) { CibaLog.Error("ConfigCruiseDrop Init fail(null)"); return false; }
		return true;
	}

	public static int GetMoneyRewardBase(VSCruiseMode mode) {
		// Starts from a fresh value, so a mode that matches none of the four cases is evaluated on
		// this new value.
		var xmlValue = new CibaXmlValueGrowthInt();
		switch (mode) {
			case VSCruiseMode.Guerrilla:
				xmlValue = _.GuerrillaMoneyRewardBase;
				break;
			case VSCruiseMode.Normal:
				xmlValue = _.NormalMoneyRewardBase;
				break;
			case VSCruiseMode.Boss:
				xmlValue = _.BossMoneyRewardBase;
				break;
			case VSCruiseMode.PVP:
				xmlValue = _.PVPMoneyRewardBase;
				break;
		}
		// Evaluates the chosen curve at the player's base level, passing 0 as the second argument.
		return xmlValue.Get(WorldData.playerBase.level, 0);
	}
}
