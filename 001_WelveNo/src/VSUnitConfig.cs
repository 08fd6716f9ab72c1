/*
 * Loads per-unit build settings from the "VSUnitConfigDefine" XML into a dictionary and looks
 * entries up by name string. Each <Item> element becomes a VSUnitConfig. Attributes missing from
 * the XML keep the field defaults, such as AI "VSUnitAI" and strength 1. Init must succeed before
 * Get or Has, which read the static dictionary.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[XmlType("Item")]
public class VSUnitConfig
{
    [XmlAttribute]
    public string name;

    [XmlAttribute]
    public int buildPoint;

    [XmlAttribute]
    public int buildSkillPoint;

    [XmlAttribute]
    public bool isBoss;

    [XmlAttribute]
    public string ai = "VSUnitAI";

    [XmlAttribute]
    public float strength = 1;

    [XmlAttribute]
    public VSUnitPosition position;

    [XmlAttribute]
    public VSUnitPosition position2;

    [XmlAttribute]
    public int limitCount;
}

public class VSUnitConfigDefine
{
    public const int PositionCount = 6;
    private static CibaXmlDictionary_Item<VSUnitConfig> vsUnitConfigs;
    public static bool Init()
    {
        try
        {
            vsUnitConfigs = CibaResourceManager.instance.LoadXmlData<CibaXmlDictionary_Item<VSUnitConfig>>("Data/Define", "VSUnitConfigDefine");
        }
        catch (Exception ex)
        {
            CibaLog.Error("VSUnitConfigDefine Init fail: " + ex.Message, ex.StackTrace);
            return false;
        }

        // A load that returns no object is logged and treated as failure, the same as an
        // exception.
        if (vsUnitConfigs == null)
        {
            CibaLog.Error("VSUnitConfigDefine Init fail(null)");
            return false;
        }

        return true;
    }

    public static VSUnitConfig Get(string name)
    {
        VSUnitConfig ret;
        // An unknown name returns null instead of throwing; Has answers the same question without
        // returning the entry.
        if (vsUnitConfigs.TryGetValue(name, out ret))
        {
            return ret;
        }

        return null;
    }

    public static bool Has(string name)
    {
        return vsUnitConfigs.ContainsKey(name);
    }
}
