/*
 * Loads a list of stat gain definitions from the StatGain file under Data/Define into a static
 * list indexed by stat number. Each entry holds items that pair a gain type with a percent and a
 * fixed amount.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("StatGainList")]
public class InfoStatGainList : List<InfoStatGain>
{
    public InfoStatGainList() : base()
    {
    }
}

[XmlTypeAttribute("StatGain")]
public class InfoStatGain
{
    public class Item
    {
        [XmlAttribute] public StatGainType type;
        [XmlAttribute] public float percent = 0;
        [XmlAttribute] public float fix = 0;
    }

    [XmlElement("Item")] public Item[] items;

    public static InfoStatGainList gainList;
    public static bool Init()
    {
        try
        {
            InfoStatGain.gainList = CibaResourceManager.instance.LoadXmlData<InfoStatGainList>("Data/Define", "StatGain");
        }
        catch (Exception e)
        {
            CibaLog.Error("InfoStatGain Init fail: " + e.Message, e.StackTrace);
            return false;
        }

        if (null == InfoStatGain.gainList)
        {
            CibaLog.Error("InfoStatGain Init fail(null)");
            return false;
        }

        return true;
    }

    /// <summary>
    /// The stat number is a list index, so Init must have succeeded first, and a value outside
    /// 0..Count-1 throws ArgumentOutOfRangeException.
    /// </summary>
    public static InfoStatGain Get(int stat)
    {
        return InfoStatGain.gainList[stat];
    }

}
