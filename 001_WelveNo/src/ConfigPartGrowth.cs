/*
 * Loads part growth factors from the PartGrowth XML into `_` and turns them into part attribute,
 * trait, skill and level values. Init copies four of the factors into static floats, and the
 * helper methods read those copies rather than `_`. Before Init they stay 0, so every potential
 * factor is 1 and star bonuses add nothing.
 */
using System;
using System.Xml.Serialization;

[XmlRoot("PartGrowth")]
public class ConfigPartGrowth {
	public CibaXmlField<float> PotentialAttrBaseFactor;			//潜力对基础属性的影响
	public CibaXmlField<float> PotentialAttrLevelUpFactor;		//潜力对等级成长属性的影响
	public CibaXmlField<float> PotentiaCharBaseFactor;			//潜力对基础特性（触发几率概率什么的）的影响
	public CibaXmlField<float> PotentiaCharLevelUpFactor;		//潜力对等级成长特性（触发几率概率什么的）的影响
	public CibaXmlField<float> StarUpAddFactor;					//星级对属性提升的影响
	public CibaXmlField<float> SkillAttrAddPercentByPowerLeft;	//武器血量对技能效率的系数
	public CibaXmlField<float> BaseValueSpecialQualityFactor;	//载具品质对基础分特殊品质的影响值 20160722
	public CibaXmlField<float> BaseValueRandomQualityFactor;	//载具品质对基础分随机品质的影响值 20160722
	[XmlArrayItem("PartSub")] public CibaXmlField<float>[] BaseValuePartSubFactor;					//载具基因对载具基础分的影响
	public CibaXmlField<float> ScoreBaseValueFactor;			//载具基础分对评分的影响
	public CibaXmlField<float> ScoreLevelAddRate;				//载具等级对评分的影响
	public CibaXmlField<float> ScoreIlvlAddRate;				//载具星级对评分的影响

	public static ConfigPartGrowth _;
	static public float starUpAddFactor;
	static public float potentialAttrLevelUpFactor;
	static public float potentiaCharLevelUpFactor;
	static public float potentiaCharBaseFactor;

	public static bool Init() {
		try {
			_ = CibaResourceManager.instance.LoadXmlData<ConfigPartGrowth>("Data/Config", "PartGrowth");
		}
		catch (Exception e) {
			CibaLog.Error("ConfigPartGrowth Init fail: " + e.Message, e.StackTrace); return false;
		}
		if (_ == null) { CibaLog.Error("ConfigPartGrowth Init fail(null)"); return false; }
		starUpAddFactor = _.StarUpAddFactor;
		potentialAttrLevelUpFactor = _.PotentialAttrLevelUpFactor;
		potentiaCharLevelUpFactor = _.PotentiaCharLevelUpFactor;
		potentiaCharBaseFactor = _.PotentiaCharBaseFactor;
		return true;
	}

	public static float GetPotentiaAttrLevelUpFactor(int pretential) {
		// Example: potential 3 with a factor of 0.1 gives 1.3.
		return 1 + pretential * potentialAttrLevelUpFactor;
	}
	public static float GetPotentiaCharLevelUpFactor(int pretential) {
		return 1 + pretential * potentiaCharLevelUpFactor;
	}
	public static float GetPotentiaCharBaseFactor(int pretential) {
		return 1 + pretential * potentiaCharBaseFactor;
	}

	/// <summary>
	/// 取载具数值提升信息
	/// </summary>
	public static void GetUp(out int levelUp, out int starUp, Part part, int base1, int levelUp1) {
		// Level 1 adds nothing, so growth counts from level - 1. Example: level 5, star 2,
		// potential factor 1.3, levelUp1 10 and starUpAddFactor 0.5 give levelUp from 10*4*1.3 =
		// 52 and starUp from 2*0.5*10*1.3 = 13, both passed through AttributeValueFmt.I.
		float potentiaFactor = ConfigPartGrowth.GetPotentiaAttrLevelUpFactor(part.potential);
		var level = part.level - 1;	//Start at (Lv.1) when unbuild
		var star = part.star;
		levelUp = AttributeValueFmt.I(levelUp1 * level * potentiaFactor);
		starUp = AttributeValueFmt.I(star * starUpAddFactor * levelUp1 * potentiaFactor);
	}

	/// <summary>
	/// 取载具数值提升信息
	/// </summary>
	public static void GetUp(out float levelUp, out float starUp, Part part, float base1, float levelUp1) {
		// Float counterpart of the int GetUp, using the same formula passed through
		// AttributeValueFmt.F.
		float potentiaFactor = ConfigPartGrowth.GetPotentiaAttrLevelUpFactor(part.potential);
		var level = part.level - 1;	//Start at (Lv.1) when unbuild
		var star = part.star;
		levelUp = AttributeValueFmt.F(levelUp1 * level * potentiaFactor);
		starUp = AttributeValueFmt.F(star * starUpAddFactor * levelUp1 * potentiaFactor);
	}
	

	public static float GetCharFloat(float valueBase, float valueLevelUpAdd, int level, int star, int potential) {
		// Unlike GetUp, level is used as given. Example: base 5, add 0.5, level 3, star 2 and
		// starUpAddFactor 0.5 give a factor of 4, so 5 + 4*0.5 = 7 before formatting.
		float factor = level + starUpAddFactor * star;
		return AttributeValueFmt.F(valueBase + factor * valueLevelUpAdd);
	}

	public static int GetCharInt(float valueBase, float valueLevelUpAdd, int level, int star, int potential) {
		float factor = level + starUpAddFactor * star;
		return AttributeValueFmt.I(valueBase + factor * valueLevelUpAdd);
	}

	public static float GetSkillUp(int level, int star, float levelUp1) {
		// Example: level 4, star 2, levelUp1 10 and starUpAddFactor 0.5 give 30 + 10 = 40.
		var baseLevelX = levelUp1 * (level - 1);	//base lv.1 + (lv.n-1)*addper level
		var starX = star * starUpAddFactor * levelUp1;	//star Factor * star
		return baseLevelX + starX;
	}

	public static float GetGenericLevel(int level, int star) {
		// Multiplying by 100 and casting truncates to two decimals: level 7, star 3 and factor
		// 0.333 give 7.999, then 799, then 7.99.
		var genericLevel = (int)((level + star * (float)starUpAddFactor) * 100);	//截尾
		return genericLevel * 0.01f;
	}
}
