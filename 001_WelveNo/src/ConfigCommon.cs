/*
 * Holds global limits and tuning values loaded from the Common XML into the static `_`, also
 * exposed as instance. Init logs and returns false on a load exception or a null result, and
 * readers such as ConfigCLevel.GetRandom_RandomQuest need it to have succeeded first.
 */
using System;
using System.Xml.Serialization;

[XmlRoot("Common")]
public class ConfigCommon {
	public CibaXmlField<int> MaxAudioSourceCount;
	public CibaTPFloat SkillPublicCD;
	public CibaTPFloat SkillCooldownPercentReduceMaxLimit;
	public CibaTPInt PlayerBaseMaxLevel;							//玩家Base最高等级
	public CibaTPInt GenericUnitMaxLevel;							//伙伴等级最高等级
	public CibaTPInt PartMaxLevel;										//载具等级最高等级
	public CibaXmlValueGrowthFloat PlayerBaseLevelExpRequire;		//玩家Base升级需要

	public static ConfigCommon _;
	public static ConfigCommon instance { get { return _; } }

	public static bool Init() {
		try {
			_ = CibaResourceManager.instance.LoadXmlData<ConfigCommon>("Data/Config", "Common");
		}
		catch (Exception e) {
			CibaLog.Error("ConfigCommon Init fail: " + e.Message, e.StackTrace); return false;
		}
		if (_ == null) { CibaLog.Error("ConfigCommon Init fail(null)"); return false; }
		return true;
	}
}
