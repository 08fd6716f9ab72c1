/*
 * Loads several XML configuration tables (part quality, part random rolls, prices, quests, top-up)
 * into static instances held in each class's `_` field, and offers static lookups that index those
 * tables by quality, part sub-type or level. Each Init must succeed before its getters run,
 * because the getters read `_` without a null check. The reward classes draw a category and then
 * an item by weight, filtered by MF level and character level, and the item builds a reward
 * object. DataAccount keeps four currency balances in wrapped int fields, fills them from a server
 * response, and applies costs and additions locally while recording each change into the outgoing
 * request JSON.
 */
using UnityEngine;
using System.Xml;
using System;
using System.Xml.Serialization ;

#region PartQuality
/// <summary>
/// Deserialized from Data/Config/PartQuality; Color holds one hex string per quality, and
/// AffixCount is indexed first by PartSub and then by quality.
/// </summary>
[XmlRoot("PartQuality")]
public class ConfigPartQuality
{
    /// <summary>
    /// Raw hex strings. Init converts them into `color`, so both arrays have the same length and
    /// index i is quality i in each.
    /// </summary>
    [XmlArrayItem("Quality")]
    public CibaXmlField<string>[] Color;
    [XmlArray("AffixCount"), XmlArrayItem("PartSub")]
    public SPartSubAffixCount[] AffixCount;
    /// <summary>
    /// Not read from XML; filled only by Init, so it stays null until Init gets past the null
    /// check.
    /// </summary>
    [XmlIgnore]
    public Color[] color;
    /// <summary>
    /// Shared instance. If loading throws, it is not reassigned and keeps whatever it held before.
    /// </summary>
    public static ConfigPartQuality _;
    public static bool Init()
    {
        try
        {
            _ = CibaResourceManager.instance.LoadXmlData<ConfigPartQuality>("Data/Config", "PartQuality", true);
        }
        catch (System.Exception e)
        {
            CibaLog.Error("ConfigPartQuality Init fail: " + e.Message, e.StackTrace);
            return false;
        }

        // Covers a loader that returns null instead of throwing.
        if (_ == null)
        {
            CibaLog.Error("ConfigPartQuality Init fail(null)");
            return false;
        }

        _.color = new Color[_.Color.Length];
        for (int i = 0; i < _.color.Length; i++)
        {
            // The ref local writes the converted colour straight into the array slot, with no
            // temporary copy.
            ref var g = ref _.color[i];
            g = CibaColor.HexStrToColor(_.Color[i]);
        }

        return true;
    }
    /// <summary>
    /// Indexes by the PartSub enum's integer value and then by quality through the
    /// SPartSubAffixCount indexer, so the XML PartSub entries must follow enum order and each must
    /// list every quality. For example, a sub with value 2 and quality 3 reads
    /// AffixCount[2].q[3].pre. Out-of-range values throw IndexOutOfRangeException.
    /// </summary>
    public static int Get_AffixCountPre(PartSub sub, int quality)
    {
        return _.AffixCount[(int)sub][quality].pre;
    }
    public static int Get_AffixCountPost(PartSub sub, int quality)
    {
        return _.AffixCount[(int)sub][quality].post;
    }
    public static int Get_AffixCountRandom(PartSub sub, int quality)
    {
        return _.AffixCount[(int)sub][quality].random;
    }
    /// <summary>
    /// The quality is used directly as the array index, so quality 0 maps to the first Quality
    /// entry in the XML.
    /// </summary>
    public static Color Get_Color(int quality)
    {
        return _.color[quality];
    }

    /// <summary>
    /// One per PartSub; the indexer forwards to the Quality elements in q.
    /// </summary>
    public struct SPartSubAffixCount
    {
        [XmlElement("Quality")]
        public SAffixCount[] q;
        public SAffixCount this[int index]
        {
            get { return q[index]; }
        }
    }
    public struct SAffixCount
    {
        [XmlAttribute]
        public int pre;
        [XmlAttribute]
        public int post;
        [XmlAttribute]
        public int random;
    }
}
#endregion
#region PartRandom
/// <summary>
/// Deserialized from Data/Config/PartRandom. Protential is a single range for every quality, while
/// Ilvl holds one range per quality, indexed by quality.
/// </summary>
[XmlRoot("PartRandom")]
public class ConfigPartRandom
{
    public const int MaxILvl = 100;
    [XmlElement("Protential")]
    public SRange Protential;
    [XmlArray("Ilvl"), XmlArrayItem("Quality")]
    public SRange[] Ilvl;
    [XmlArray("ProbRType"), XmlArrayItem("RType")]
    public SProbRType[] ProbRType;
    [XmlElement("AffixRandom")]
    public SAffixRandom AffixRandom;

    public static ConfigPartRandom _;
    public static bool Init()
    {
        try
        {
            _ = CibaResourceManager.instance.LoadXmlData<ConfigPartRandom>("Data/Config", "PartRandom", true);
        }
        catch (System.Exception e)
        {
            CibaLog.Error("ConfigPartRandom Init fail: " + e.Message, e.StackTrace);
            return false;
        }

        if (_ == null)
        {
            CibaLog.Error("ConfigPartRandom Init fail(null)");
            return false;
        }

        return true;
    }


    /// <summary>
    /// Rolls from the range of the given quality; see SRange.Get for how cLevel shifts the bounds.
    /// </summary>
    public static int RandomGet_Ilvl(int quality, float cLevel)
    {
        return _.Ilvl[quality].Get(cLevel);
    }
    public static int RandomGet_Protential(float cLevel)
    {
        return _.Protential.Get(cLevel);
    }
    /// <summary>
    /// A single static instance reused by every call. It is cleared at the start of each draw, so
    /// only the current quality's candidates take part.
    /// </summary>
    static CibaWeightEvent<PartRType> _weRType = new CibaWeightEvent<PartRType>();
    /// <summary>
    /// The position of each ProbRType entry becomes the PartRType value, and entries whose
    /// qualityRequire is above the given quality are left out. For example, with weights 3 and 1,
    /// requirements 0 and 2, and quality 1, only type 0 can be drawn.
    /// </summary>
    public static PartRType RandomGet_RType(int quality)
    {
        _weRType.Clear();
        for (int i = 0; i < _.ProbRType.Length; i++)
        {
            if (quality >= _.ProbRType[i].qualityRequire)
            {
                _weRType.AddEvent((PartRType)i, _.ProbRType[i].weight);
            }
        }
        return _weRType.Get();
    }
    /// <summary>
    /// Returns the upper bound of the quality's range at cLevel 100, without rolling.
    /// </summary>
    public static int IlvlStandard(int quality)
    {
        return _.Ilvl[quality].clMax;
    }
    public static int ProtentialStandard()
    {
        return 0;
    }


    /// <summary>
    /// min and max are the bounds at cLevel 0, and clMin and clMax are the bounds at cLevel 100.
    /// Levels up to 200 extrapolate past them, and stMax caps the final roll.
    /// </summary>
    public struct SRange
    {
        [XmlAttribute]
        public int min;
        [XmlAttribute]
        public int max;
        [XmlAttribute]
        public int clMin;
        [XmlAttribute]
        public int clMax;
        [XmlAttribute]
        public int stMax;

        /// <summary>
        /// Trace: min 1, clMin 11, max 5, clMax 25, clevel 150 gives t 1.5. Then _min = 1 + 10*1.5
        /// = 16 and _max = 5 + 20*1.5 = 35, both truncated toward zero by the int casts. Range
        /// receives 16 and 36, and the result is clamped to 0..stMax.
        /// </summary>
        public int Get(float clevel)
        {
            clevel = Mathf.Clamp(clevel, 0, 200);
            float t = clevel / 100f;
            int _min = (int)Mathf.LerpUnclamped(min, clMin, t);
            int _max = (int)Mathf.LerpUnclamped(max, clMax, t);
            int result = CibaRandom.Range(_min, _max + 1);
            result = Mathf.Clamp(result, 0, stMax);
            return result;
        }
    }
    public struct SAffixRandom
    {
        [XmlAttribute]
        public float weightReduceD2;
        [XmlAttribute]
        public float weightReduceD1;
        [XmlAttribute]
        public float weightReduceH;
    }
    /// <summary>
    /// The array position of each entry selects the PartRType; the entry is eligible only when
    /// quality &gt;= qualityRequire.
    /// </summary>
    public struct SProbRType
    {
        [XmlAttribute]
        public float weight;
        [XmlAttribute]
        public int qualityRequire;
    }
}
#endregion
#region Price
/// <summary>
/// Deserialized from Data/Config/Price; the getters turn these growth tables and factors into money
/// amounts.
/// </summary>
[XmlRoot("Price")]
public class ConfigPrice
{
    public CibaXmlValueGrowthInt UnitLevelUpMoneyCost;
    public CibaXmlValueGrowthInt SkillLevelUpMoneyCost;
    public CibaXmlValueGrowthInt TurretLevelUpMoneyCost;
    public CibaXmlField<float> PartLevelUpMoneyCost_BaseValueBaseFactor;
    public CibaXmlField<float> PartLevelUpMoneyCost_BaseValueLevelFactor;
    public CibaXmlField<float> PartSellPrice_BaseValueBaseFactor;
    public CibaXmlField<float> PartSellPrice_BaseValueLevelFactor;
    public AmountChange TalentTechResetCost;
    public AmountChange CustomUnitStatPointResetCost;

    public static ConfigPrice _;
    public static bool Init()
    {
        try
        {
            _ = CibaResourceManager.instance.LoadXmlData<ConfigPrice>("Data/Config", "Price", true);
        }
        catch (System.Exception e)
        {
            CibaLog.Error("ConfigPrice Init fail: " + e.Message, e.StackTrace);
            return false;
        }

        if (_ == null)
        {
            CibaLog.Error("ConfigPrice Init fail(null)");
            return false;
        }

        return true;
    }
    /// <summary>
    /// level is 1-based and is passed to the growth table as level-1 with 0 as the second argument.
    /// The result is scaled by factor and truncated, so a table value of 200 with factor 1.5 gives
    /// 300.
    /// </summary>
    public static int GetUnitLevelUpMoneyCost(int level, float factor)
    {
        return (int)(_.UnitLevelUpMoneyCost.Get(level - 1, 0) * factor);
    }
    public static int GetSkillLevelUpMoneyCost(int level)
    {
        return _.SkillLevelUpMoneyCost.Get(level - 1, 0);
    }
    public static int GetTurretLevelUpMoneyCost(int level)
    {
        return _.TurretLevelUpMoneyCost.Get(level - 1, 0);
    }
    /// <summary>
    /// A level of zero or below falls back to the part's current level. Cost = round(baseValue *
    /// (baseFactor + (level-1) * levelFactor)). For example, baseValue 100, baseFactor 0.5,
    /// levelFactor 0.2 and level 3 give 100 * 0.9 = 90.
    /// </summary>
    public static int GetPartLevelUpMoneyCost(DataPart partData, int level = -1)
    {
        if (level <= 0) { level = partData.level; }
        int baseValue = partData.baseValue;
        float factor = level - 1;
        return Mathf.RoundToInt(baseValue *((float)_.PartLevelUpMoneyCost_BaseValueBaseFactor + factor * (float)_.PartLevelUpMoneyCost_BaseValueLevelFactor));
    }
    public static int GetPartSellMoney(DataPart partData)
    {
        int baseValue = PartDefine.GetBaseValue(partData.name);
        int sellBaseValue = partData.baseValue;
        // Each star counts as starUpAddFactor extra levels. For example, level 4, 2 stars and a
        // factor of 1.5 give 3 + 3 = 6.
        float lvFactor = (partData.level - 1) + partData.star * ConfigPartGrowth.starUpAddFactor;

        return Mathf.RoundToInt(sellBaseValue * ((float)_.PartSellPrice_BaseValueBaseFactor + lvFactor * (float)_.PartSellPrice_BaseValueLevelFactor));
    }
}
#endregion
#region Quest
/// <summary>
/// Deserialized from Data/Config/Quest; the two probability arrays become weight events during
/// Init.
/// </summary>
[XmlRoot("Quest")]
public class ConfigQuest
{
    public CibaXmlField<int> RandomQuestCount;
    public CibaXmlValueGrowthRangeInt RandomQuestPlayerBaseExpReward;
    public CibaXmlValueGrowthRangeInt RandomQuestMoneyReward;
    [XmlArray("RandomQuestBlueprintRewardQualityProb"), XmlArrayItem("Quality")]
    public CibaXmlProb<int>[] RandomQuestBlueprintRewardQualityProb;
    [XmlArray("RandomQuestPartRewardQualityProb"), XmlArrayItem("Quality")]
    public CibaXmlProb<int>[] RandomQuestPartRewardQualityProb;
    /// <summary>
    /// Built by Init rather than read from XML; the RandomGet methods draw from them.
    /// </summary>
    [XmlIgnore]
    public CibaWeightEvent<int> weRandomPartRewardQuality;
    [XmlIgnore]
    public CibaWeightEvent<int> weRandomBlueprintRewardQuality;


    public static ConfigQuest _;
    /// <summary>
    /// Read-only alias for `_`.
    /// </summary>
    public static ConfigQuest inst { get { return _; } }
    public static bool Init()
    {
        try
        {
            _ = CibaResourceManager.instance.LoadXmlData<ConfigQuest>("Data/Config", "Quest", true);
        }
        catch (System.Exception e)
        {
            CibaLog.Error("ConfigQuest Init fail: " + e.Message, e.StackTrace);
            return false;
        }

        if (_ == null)
        {
            CibaLog.Error("ConfigQuest Init fail(null)");
            return false;
        }

        // The weight events are built once per load, so changes to the probability arrays after
        // Init are not reflected in later draws.
        _.weRandomPartRewardQuality = CibaXmlProb<int>.CreateWeightEvent(_.RandomQuestPartRewardQualityProb);
        _.weRandomBlueprintRewardQuality = CibaXmlProb<int>.CreateWeightEvent(_.RandomQuestBlueprintRewardQualityProb);

        return true;
    }
    public static int RandomGet_PartDropQuality()
    {
        return _.weRandomPartRewardQuality.Get();
    }
    public static int RandomGet_BlueprintDropQuality()
    {
        return _.weRandomBlueprintRewardQuality.Get();
    }
}
#endregion
#region Reward
/// <summary>
/// Reward item read from XML attributes. Each numeric attribute passes through its property into a
/// wrapped field, and TP_Check checks every wrapper.
/// </summary>
public class ConfigRewardRandomItem : ICibaTPCheckable
{
    [XmlAttribute]
    public UnitRarity rarity;

    /// <summary>
    /// The serializer sets the property, which writes through to the _prob wrapper.
    /// </summary>
    [XmlAttribute]
    public float prob { get { return _prob.value; } set { _prob.value=value; } }
    [XmlAttribute]
    public int quality { get { return _quality.value; } set { _quality.value=value; } }
    [XmlAttribute]
    public float min { get { return _min.value; } set { _min.value=value; } }
    [XmlAttribute]
    public float max { get { return _max.value; } set { _max.value=value; } }
    [XmlAttribute]
    public float probMFExp { get { return _probMFExp.value; } set { _probMFExp.value = value; } }
    [XmlAttribute]
    public int MFReq { get { return _MFReq.value; } set { _MFReq.value = value; } }
    [XmlAttribute]
    public int CLevelReq { get { return _CLevelReq.value; } set { _CLevelReq.value = value; } }

    CibaTPFloat _prob = new CibaTPFloat();
    CibaTPInt _quality = new CibaTPInt(1);
    CibaTPFloat _min = new CibaTPFloat();
    CibaTPFloat _max = new CibaTPFloat();
    /// <summary>
    /// Defaults to -1, which GetProb treats as no MF scaling.
    /// </summary>
    CibaTPFloat _probMFExp = new CibaTPFloat(-1f);
    CibaTPInt _MFReq = new CibaTPInt(0);
    CibaTPInt _CLevelReq = new CibaTPInt(0);
    public void TP_Check()
    {
        _prob.TP_Check();
        _quality.TP_Check();
        _min.TP_Check();
        _max.TP_Check();
        _probMFExp.TP_Check();
        _MFReq.TP_Check();
        _CLevelReq.TP_Check();
    }
    /// <summary>
    /// A negative prob, or a negative probMFExp, returns prob unchanged. Otherwise MFLevel is
    /// clamped to 0..200 and used as a factor of level/100 in an unclamped lerp. For example, prob
    /// 10, probMFExp 30 and MF 150 give 10 + 20*1.5 = 40.
    /// </summary>
    public float GetProb(int MFLevel)
    {
        if(prob<0f) { return prob; }

        if (probMFExp<0) { return prob; }
        MFLevel = Mathf.Clamp(MFLevel, 0, 200);
        float lerp = MFLevel / 100f;
        return Mathf.LerpUnclamped(prob, probMFExp, lerp);
    }
    /// <summary>
    /// The catagory string selects which reward type is built. An unknown string logs an error and
    /// returns null.
    /// </summary>
    public IReward Create(string catagory,int cLevel,int moneyRewardBase)
    {
        if(catagory == "Part")
        {
            string partName = PartRandom.Pick(quality, cLevel);
            RewardPart reward = new RewardPart();
            // Passes PartRType._Error as the type argument.
            reward.Init_Random(quality, partName, cLevel, PartRType._Error);
            return reward;
        }
        else if(catagory == "Blueprint")
        { 
            int count = 0;
            // If either bound is zero or below, the count comes from the default roll for the
            // quality and cLevel; otherwise min and max are truncated and used as bounds.
            if (min <= 0 || max <= 0) { count = ConfigBlueprintRandom.RandomGet_RewardCount(quality, cLevel); }
            else { count = ConfigBlueprintRandom.RandomGet_RewardCount(quality, cLevel, (int)min, (int)max); }
            RewardBlueprint reward = new RewardBlueprint();
            reward.InitRandom(count,1);
            return reward;
        }
        else if (catagory == "Bill")
        {
            RewardAccount reward = new RewardAccount();
            // The upper argument is max+1, and the item quality is passed with the amount.
            reward.Init(AccountType.Bill, CibaRandom.Range((int)min,(int)max + 1),quality);
            return reward;
        }
        else if (catagory == "FastFightToken")
        {
            var reward = new RewardPlayerItem();
            reward.Init("FastFightToken", CibaRandom.Range((int)min, (int)max + 1), quality);
            return reward;
        }
        else if(catagory == "Money")
        { 
            // A base of zero or below is replaced by 500. Here min and max act as multipliers of
            // the base: min 0.5, max 2 and base 1000 give Range(500, 2000), with no +1 on the
            // upper argument.
            if(moneyRewardBase<=0) { moneyRewardBase = 500; }
            RewardAccount reward = new RewardAccount();
            int amount = CibaRandom.Range((int)(min * moneyRewardBase), (int)(max * moneyRewardBase));
            reward.Init(AccountType.Money, amount, quality);
            return reward;
        }
        else{ Debug.LogError("ConfigRewardRandomItem.Create"); return null; }
    }
}
/// <summary>
/// A category of reward items. When the attribute is absent, maxDrop defaults to 99999 and
/// probMFExp to -1.
/// </summary>
public class ConfigRewardRandomCatagory : ICibaTPCheckable
{
    [XmlAttribute]
    public string catagory;
    [XmlAttribute]
    public float prob;
    [XmlAttribute]
    public int maxDrop = 99999;
    [XmlAttribute]
    public float probMFExp = -1f;
    [XmlAttribute]
    public int MFReq;
    [XmlAttribute]
    public int CLevelReq;
    [XmlElement("Item")]
    public ConfigRewardRandomItem[] items;

    CibaTPFloat _prob = new CibaTPFloat();
    CibaTPFloat _maxDrop = new CibaTPFloat();
    CibaTPFloat _probMFExp = new CibaTPFloat(-1f);
    CibaTPInt _MFReq = new CibaTPInt(0);
    CibaTPInt _CLevelReq = new CibaTPInt(0);
    public void TP_Check()
    {
        _prob.TP_Check();
        _maxDrop.TP_Check();
        _probMFExp.TP_Check();
        _MFReq.TP_Check();
        _CLevelReq.TP_Check();

        // Array.ForEach throws ArgumentNullException if items is null.
        Array.ForEach(items, i => i.TP_Check());
    }
    /// <summary>
    /// Uses the same scaling as ConfigRewardRandomItem.GetProb: a negative prob or probMFExp
    /// returns prob, otherwise it lerps by MFLevel/100 with MFLevel clamped to 0..200.
    /// </summary>
    public float GetProb(int MFLevel)
    {
        if (prob < 0)
        {
            return prob;
        }
        if (probMFExp<0) { return prob; }
        MFLevel = Mathf.Clamp(MFLevel, 0, 200);
        float lerp = MFLevel / 100f;
        return Mathf.LerpUnclamped(prob, probMFExp, lerp);
    }
}
/// <summary>
/// A two-step draw: GetCatagory picks a category name, GetInCatagory picks an item within it, and
/// the caller then uses the item's Create.
/// </summary>
public class ConfigRewardRandom : ICibaTPCheckable
{
    [XmlElement("Catagory")]
    public ConfigRewardRandomCatagory[] CatagoryList;

    /// <summary>
    /// Both events are reused across calls and cleared before each draw.
    /// </summary>
    CibaWeightEvent<string> _weCata = new CibaWeightEvent<string>();
    CibaWeightEvent<ConfigRewardRandomItem> _weItem = new CibaWeightEvent<ConfigRewardRandomItem>();
    public void TP_Check()
    {
        Array.ForEach(CatagoryList, i => i.TP_Check());
    }
    /// <summary>
    /// Only categories whose MFReq and CLevelReq are both met are added, each weighted by its
    /// MF-scaled probability.
    /// </summary>
    public string GetCatagory(int MFLevel,int CLevel)
    {
        _weCata.Clear();
        for (int i=0; i<CatagoryList.Length; i++)
        {
            if (MFLevel >= CatagoryList[i].MFReq&&CLevel >= CatagoryList[i].CLevelReq)
            {
                _weCata.AddEvent(CatagoryList[i].catagory, CatagoryList[i].GetProb(MFLevel));
            }
        }
        return _weCata.Get();
    }
    /// <summary>
    /// Searches for the first category with a matching name. If none of its items are eligible, the
    /// error is logged and Get is still called on the empty event. An unknown name returns null.
    /// </summary>
    public ConfigRewardRandomItem GetInCatagory (string catagory,int MFLevel, int CLevel)
    {
        for(int i=0;i<CatagoryList.Length; i++)
        {
            if(CatagoryList[i].catagory == catagory)
            {
                _weItem.Clear();
                for (int j=0;j<CatagoryList[i].items.Length; j++)
                {
                    if (MFLevel >= CatagoryList[i].items[j].MFReq && CLevel >= CatagoryList[i].items[j].CLevelReq)
                    {
                        _weItem.AddEvent(CatagoryList[i].items[j], CatagoryList[i].items[j].GetProb(MFLevel));
                    }
                }
                if (_weItem.Count == 0) { CibaLog.Error("ConfigRewardRandom.GetInCatagory: catagory has no valid item: " + catagory+":"+MFLevel); }
                return _weItem.Get();
            }
        }
        CibaLog.Error("ConfigRewardRandom.GetInCatagory: catagory is no found: " + catagory);
        return null;
    }
    /// <summary>
    /// Returns maxDrop of the first category with that name, or 0 if none matches.
    /// </summary>
    public int GetDropMax(string catagory)
    {
        for(int i=0;i<CatagoryList.Length; i++)
        {
            if (CatagoryList[i].catagory == catagory) { return CatagoryList[i].maxDrop; }
        }
        return 0;
    }
}

#endregion
#region TopUp
/// <summary>
/// Deserialized from Data/Config/TopUp, with one VipLevelRequire entry per Level element.
/// </summary>
[XmlRoot("TopUp")]
public class ConfigTopUp
{
    public CibaXmlField<int> ContractExtensionAdvanceDay;
    public CibaXmlField<int> Contract1PointRequire;
    public CibaXmlField<int> Contract2PointRequire;
    [XmlArray("VipLevelRequire"),XmlArrayItem("Level")]
    public CibaXmlField<int>[] VipLevelRequire;
    public static ConfigTopUp _;
    public static bool Init()
    {
        try
        {
            _ = CibaResourceManager.instance.LoadXmlData<ConfigTopUp>("Data/Config", "TopUp", true);
        }
        catch (System.Exception e)
        {
            CibaLog.Error("ConfigTopUp Init fail: " + e.Message, e.StackTrace);
            return false;
        }

        if (_ == null)
        {
            CibaLog.Error("ConfigTopUp Init fail(null)");
            return false;
        }

        return true;
    }
}
#endregion


/// <summary>
/// A currency type with an amount. Any amount of zero or below counts as none, which both AS_Cost
/// and AS_Add skip.
/// </summary>
public struct AccountChange
{
    public AccountType type;
    public int amount;

    public bool isNone { get { return amount <= 0; } }
    public static AccountChange None= new AccountChange(AccountType.Money,0);

    public AccountChange(AccountType type,int amount)
    {
        this.type = type;
        this.amount = amount;
    }
}
/// <summary>
/// Holds the four balances. The setters are private, so changes go through FillDataFromRsp, AS_Cost
/// or AS_Add.
/// </summary>
public class DataAccount : ICibaTPCheckable
{
    /// <summary>
    /// Set to true only after all four balances have parsed.
    /// </summary>
    bool init = false;
    CibaTPInt _money = new CibaTPInt(0);
    public int money { get { return _money.value; } private set { _money.value = value; } }
    CibaTPInt _bill = new CibaTPInt(0);
    public int bill { get { return _bill.value; } private set { _bill.value = value; } }
    CibaTPInt _crystal = new CibaTPInt(0);
    public int crystal { get { return _crystal.value; } private set { _crystal.value = value; } }
    CibaTPInt _productPoint= new CibaTPInt(0);
    public int productPoint { get { return _productPoint.value; } private set { _productPoint.value = value; } }

    public void TP_Check()
    {
        _money.TP_Check();
        _bill.TP_Check();
        _crystal.TP_Check();
        _productPoint.TP_Check();
    }

    /// <summary>
    /// Maps an AccountType to its key in the request JSON; an unlisted type falls back to "money".
    /// </summary>
    public static string GetJsonType(AccountType type)
    {
        switch (type)
        {
            case AccountType.Money: return "money";
            case AccountType.Bill: return "bill";
            case AccountType.ProductPoint: return "productPoint";
            case AccountType.Crystal: return "crystal";
        }
        return "money";
    }
    /// <summary>
    /// Read-only lookup by type; an unlisted type reads as 0.
    /// </summary>
    public int this[AccountType type]
    {
        get
        {
            switch (type)
            {
                case AccountType.Money: return money;
                case AccountType.Bill: return bill;
                case AccountType.ProductPoint: return productPoint;
                case AccountType.Crystal: return crystal;
            }
            return 0;
        }
    }

    /// <summary>
    /// Builds the "account.pull" request with GameClient's generated body and FillDataFromRsp as
    /// the response handler.
    /// </summary>
    public WelveNo.CibaRequestTask TaskPull()
    {
        return new WelveNo.CibaRequestTask("account.pull", () => GameClient.GenReqJson(), FillDataFromRsp);
    }
    public void FillDataFromRsp(WelveNo.CibaRequest require)
    {
        try
        { 
            // A response without an account field leaves every balance unchanged.
            if (!require.dataRsp.HasField("account")) { return; }
            // Balances arrive as strings and are parsed with Int32.Parse. If a parse fails
            // partway, the earlier balances are already updated, init stays false, and the error
            // is reported through SetRspDataParseError.
            money = Int32.Parse(require.dataRsp["account"]["moneyStr"].str);
            bill = Int32.Parse(require.dataRsp["account"]["billStr"].str);
            crystal = Int32.Parse(require.dataRsp["account"]["crystalStr"].str);
            productPoint = Int32.Parse(require.dataRsp["account"]["productPointStr"].str);
            init = true;
        }
        catch(System.Exception e)
        {
            GameClient.SetRspDataParseError("DataAccount.FillDataFromRsp", require,e.Message,e.StackTrace);
        }
    }

    /// <summary>
    /// An amount of zero or below succeeds without touching a balance or the JSON. An insufficient
    /// balance or an unlisted type logs an error, returns false and changes nothing.
    /// </summary>
    public bool AS_Cost(AccountChange cost,JSONObject reqData)
    {
        if(cost.amount<=0) { return true; }
        bool succ = false;
        switch (cost.type)
        {
            case AccountType.Money:
                // The wrapper is checked before the balance is compared and reduced.
                _money.TP_Check();
                if (cost.amount <= money)
                {
                    money -= cost.amount;
                    succ = true;
                }
                break;
            case AccountType.Bill:
                _bill.TP_Check();
                if (cost.amount <= bill)
                {
                    bill -= cost.amount;
                    succ = true;
                }
                break;
            case AccountType.ProductPoint:
                _productPoint.TP_Check();
                if (cost.amount <= productPoint)
                {
                    productPoint -= cost.amount;
                    succ = true;
                }
                break;
            case AccountType.Crystal:
                _crystal.TP_Check();
                if (cost.amount <= crystal)
                {
                    crystal -= cost.amount;
                    succ = true;
                }
                break;
        }
        if (succ)
        {
            // Reports the spend with the enum name of the type.
            VSWorldData.OnAccountUse(cost.type.ToString(), cost.amount);
            JSONObject json = JSONObject.obj;
            json.AddField("type", DataAccount.GetJsonType(cost.type));
            json.AddField("amount", cost.amount);
            // Creates accountCosts on the first cost of this request. Every cost is appended as
            // its own entry, unlike AS_Add, which merges entries.
            var jArray = reqData.GetField("accountCosts");
            if (jArray == null) { jArray = JSONObject.arr; reqData.AddField("accountCosts", jArray); }
            jArray.Add(json);
            return true;
        }
        else
        {
            Debug.LogError("DataAccount.Cost: Exception to data control");
            return false;
        }
    }
    /// <summary>
    /// Ignores an amount of zero or below. Otherwise it adds to the balance, checks the wrapper,
    /// and merges the amount into the accountAdds entry of the same type.
    /// </summary>
    public void AS_Add(AccountChange add,JSONObject reqData)
    {
        if (add.amount <= 0) { return; }
        switch (add.type)
        {
            case AccountType.Money:
                money += add.amount;
                _money.TP_Check();
                break;
            case AccountType.Bill:
                bill += add.amount;
                _bill.TP_Check();
                break;
            case AccountType.ProductPoint:
                productPoint += add.amount;
                _productPoint.TP_Check();
                break;
            case AccountType.Crystal:
                crystal += add.amount;
                _crystal.TP_Check();
                break;
        }

        // Merges by JSON type: two Money adds of 100 and 50 into the same reqData produce one
        // entry with amount 150.
        var jArray = reqData.GetField("accountAdds");
        if (jArray == null) { jArray = JSONObject.arr; reqData.AddField("accountAdds", jArray); }
        string jsonType = GetJsonType(add.type);
        bool findGroup = false;
        for (int i = 0; i < jArray.Count; i++)
        {
            if (jArray[i].GetField("type").str == jsonType)
            {
                // The stored amount is read back as a JSON number and cast to int before adding.
                int preValue = (int)jArray[i].GetField("amount").n;
                jArray[i].SetField("amount", preValue + add.amount);
                findGroup = true;
            }
        }
        if (!findGroup)
        {
            JSONObject json = JSONObject.obj;
            json.AddField("type", DataAccount.GetJsonType(add.type));
            json.AddField("amount", add.amount);
            jArray.Add(json);
        }
    }
    /// <summary>
    /// Returns whether n is at most the balance. An unlisted type returns false, and unlike AS_Cost
    /// it does not call TP_Check first.
    /// </summary>
    public bool CheckBalance(AccountType type,int n)
    {
        bool enough = false;
        switch (type)
        {
            case AccountType.Money:
                if (n <= money) { enough = true; }
                break;
            case AccountType.Bill:
                if (n <= bill) { enough = true; }
                break;
            case AccountType.ProductPoint:
                if (n <= productPoint) { enough = true; }
                break;
            case AccountType.Crystal:
                if (n <= crystal) { enough = true; }
                break;
        }
        return enough;
    }
}
