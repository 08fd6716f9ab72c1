/*
 * Loads research entries for generic units, skills and turrets from the GenericUnitResearch
 * definition and builds weighted random pools from them. Init fills researchDict, then rebuilds
 * seven static CibaWeightEvent pools keyed by research name and weighted by prob. One pool holds
 * everything, three split by generic type and three split by rarity. Get, Has and the text helpers
 * look entries up by name and need a successful Init first.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using UnityEngine;
using UnitName = System.String;

[XmlType("Research")]
public class InfoGenericUnitResearch
{
    [XmlIgnore]
    public static InfoGenericUnitResearchList researchDict = null;

    [XmlAttribute]
    public string name;

    [XmlAttribute]
    public int id;

    [XmlAttribute]
    public GenericType genericType;

    [XmlAttribute]
    public int unlockCount;

    [XmlAttribute]
    public int cost;

    /// <summary>
    /// Defaults to 1 when the attribute is absent.
    /// </summary>
    [XmlAttribute]
    public float levelCostFactor = 1f;

    [XmlAttribute]
    public float prob;

    [XmlAttribute]
    public float sort;

    [XmlAttribute]
    public UnitRarity rarity;

    [XmlIgnore]
    public static CibaWeightEvent<string> weAllRandom = new CibaWeightEvent<string>();
    public static CibaWeightEvent<string> weUnitRandom = new CibaWeightEvent<string>();
    public static CibaWeightEvent<string> weSkillRandom = new CibaWeightEvent<string>();
    public static CibaWeightEvent<string> weTurretRanom = new CibaWeightEvent<string>();
    public static CibaWeightEvent<string> weNormalRandom = new CibaWeightEvent<string>();
    public static CibaWeightEvent<string> weRadiantRandom = new CibaWeightEvent<string>();
    public static CibaWeightEvent<string> weEliteRandom = new CibaWeightEvent<string>();

    
    static public bool Init()
    {
        try
        {
            researchDict = CibaResourceManager.instance.LoadXmlData<InfoGenericUnitResearchList>("Data/Define", "GenericUnitResearch", true);
        }
        catch (Exception ex)
        {
            CibaLog.Error("InfoGenericUnitResearch Init fail: " + ex.Message, ex.StackTrace);
            return false;
        }
        if (researchDict == null)
        {
            CibaLog.Error("InfoGenericUnitResearch Init fail(null)");
            return false;
        }
        // Pools are cleared only after a successful load. A failed Init leaves the previous pools
        // in place, and a repeated successful Init does not double the weights.
        weAllRandom.Clear();
        weUnitRandom.Clear();
        weSkillRandom.Clear();
        weTurretRanom.Clear();
        weNormalRandom.Clear();
        weRadiantRandom.Clear();
        weEliteRandom.Clear();
        // Each entry goes into weAllRandom plus at most one type pool and at most one rarity pool.
        // For example, a Turret with rarity Elite and prob 3 adds weight 3 to weAllRandom,
        // weTurretRanom and weEliteRandom. A type or rarity outside the listed cases just skips
        // that group of pools.
        foreach (InfoGenericUnitResearch research in researchDict.Values)
        {
            weAllRandom.AddEvent(research.name, research.prob);
            switch(research.genericType)
            {
                case GenericType.Unit:
                    weUnitRandom.AddEvent(research.name, research.prob);
                    break;
                case GenericType.BaseSkill:
                    weSkillRandom.AddEvent(research.name, research.prob);
                    break;
                case GenericType.Turret:
                    weTurretRanom.AddEvent(research.name, research.prob);
                    break;
                default:
                    break;
            }
            switch (research.rarity)
            {
                case UnitRarity.Normal:
                    weNormalRandom.AddEvent(research.name, research.prob);
                    break;
                case UnitRarity.Radiant:
                    weRadiantRandom.AddEvent(research.name, research.prob);
                    break;
                case UnitRarity.Elite:
                    weEliteRandom.AddEvent(research.name, research.prob);
                    break;
                default:
                    break;
            }

        }
        return true;

    }

   /// <summary>
   /// Passing showDebug as false makes a miss silent; a miss returns null either way.
   /// </summary>
   static public InfoGenericUnitResearch Get(string name, bool showDebug = true)
    {
        InfoGenericUnitResearch info;
        if (researchDict.TryGetValue(name, out info))
        {
            return info;
        }
        if (showDebug)
        {
            UnityEngine.Debug.LogError("Get InfoGenericUnitResearch fail: " + name);
        }
        return null;
    }

    static public bool Has(string name)
    {
        return researchDict.ContainsKey(name);
    }

    static public string GetNameText(string name)
    {
        // A name that is not found makes Get return null, and the switch below then throws
        // NullReferenceException.
        var info = Get(name);

        // The localisation table depends on type: Unit reads UnitAgent, BaseSkill reads Skill and
        // Turret reads Unit. Any other type gives an empty string.
        switch (info.genericType)
        {
            case GenericType.Unit:
                return CibaLocalization.GetCore("UnitAgent", name);
            case GenericType.BaseSkill:
                return CibaLocalization.GetCore("Skill", name);
            case GenericType.Turret:
                return CibaLocalization.GetCore("Unit", name);
            default:
                return string.Empty;
        }
    }
    static public string GetInfoDesc(string name)
    {
        var info = Get(name);

        // All three known types read the UnitDesc table. Other types give an empty string, and an
        // unknown name fails as in GetNameText.
        switch (info.genericType)
        {
            case GenericType.Unit:
                return CibaLocalization.GetCore("UnitDesc", name);
            case GenericType.BaseSkill:
                return CibaLocalization.GetCore("UnitDesc", name);
            case GenericType.Turret:
                return CibaLocalization.GetCore("UnitDesc", name);
            default:
                return string.Empty;
        }
    }

}

/// <summary>
/// Root element type for the GenericUnitResearch XML; all its behaviour comes from the base class.
/// </summary>
[XmlRoot("GenericUnitResearchList")]
public class InfoGenericUnitResearchList : CibaXmlDictionary_Item<InfoGenericUnitResearch>
{

}
