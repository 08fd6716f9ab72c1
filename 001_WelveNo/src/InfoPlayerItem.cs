/*
 * Names known player items and loads the player item table from XML into a static dictionary
 * looked up by item name. Init must succeed before Get, which returns null for names the table
 * lacks.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;


/// <summary>
/// String constants for item names, usable as lookup keys for InfoPlayerItem.Get.
/// </summary>
public class PlayerItemName
{
    public const string EpicBlueprintChestKey = "EpicBlueprintChestKey";
    public const string EpicPartChestKey = "EpicPartChestKey";
    public const string DriverSlotKey = "DriverSlotKey";

    public const string FastFightToken = "FastFightToken";
    public const string FuelBox = "FuelBox";
    public const string MoneyToken = "MoneyToken";

    public const string BlueprintChest = "BlueprintChest";
    public const string PartChest = "PartChest";
    
    public const string CruiseWinPoint = "CruiseWinPoint";
}


[XmlRootAttribute("PlayerItemList")]
public class InfoPlayerItemList : CibaXmlDictionary_Item<InfoPlayerItem>
{

}


[XmlTypeAttribute("PlayerItem")]
public class InfoPlayerItem
{
	[XmlAttributeAttribute]
    public string name;
	[XmlAttributeAttribute]
    public int id = 0;
	[XmlAttributeAttribute]
    public int quality = 0;
    [XmlAttributeAttribute]
    public float sort = 0f;
    [XmlAttributeAttribute]
    public bool autoHide = false;
    [XmlAttributeAttribute]
    public bool useEnable = true;
    [XmlAttributeAttribute]
    public bool luaUse = false;


    /// <summary>
    /// Static and shared by all items; XmlIgnore keeps it out of each serialized item.
    /// </summary>
    [XmlIgnoreAttribute]
    public static InfoPlayerItemList itemDict;

    public static bool Init()
	{
		try
		{
			itemDict = CibaResourceManager.instance.LoadXmlData<InfoPlayerItemList>("Data/Define", "PlayerItem");
		}
		catch (Exception e)
		{
			CibaLog.Error("InfoPlayerItem Init fail: " + e.Message, e.StackTrace); return false;
		}
		// Only a null result fails; an empty table is accepted.
		if (itemDict == null)
		{
			CibaLog.Error("InfoPlayerItem Init fail(null)"); return false;
		}
		return true;
	}

    public static InfoPlayerItem Get(string name)
	{
        InfoPlayerItem myInfo = null;
        // TryGetValue leaves myInfo null on a miss, so both branches could return it; the else
        // only makes the null explicit.
        if (itemDict.TryGetValue(name, out myInfo))
		{
            return myInfo;
		}
		else return null;
	}

}
