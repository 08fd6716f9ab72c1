/*
 * Loads player state definitions, each with a default int and string, from XML into a static
 * dictionary and returns one by name, or null when absent. Init must succeed first.
 */
using UnityEngine;

using System;
using System.Xml.Serialization;

[XmlRootAttribute("PlayerStateList")]
public class InfoPlayerStateList : CibaXmlDictionary_Item<InfoPlayerState>
{

}

[XmlTypeAttribute("PlayerState")]
public class InfoPlayerState
{
    [XmlAttributeAttribute]
    public string name;
    [XmlAttributeAttribute]
    public int id = 0;
    [XmlAttributeAttribute]
    public int defaultInt = 0;
    [XmlAttributeAttribute]
    public string defaultStr = string.Empty;

    /// <summary>
    /// Shared by all instances; XmlIgnore keeps it out of the serialized data.
    /// </summary>
    [XmlIgnoreAttribute]
    public static InfoPlayerStateList stateDict;

    public static bool Init()
    {
        try
        {
            stateDict = CibaResourceManager.instance.LoadXmlData<InfoPlayerStateList>("Data/Define", "PlayerState");
        }
        catch (Exception e)
        {
            CibaLog.Error("InfoPlayerState Init fail: " + e.Message, e.StackTrace); return false;
        }
        // Only a null result fails; an empty table passes.
        if (stateDict == null)
        {
            CibaLog.Error("InfoPlayerState Init fail(null)"); return false;
        }
        return true;
    }

    public static InfoPlayerState Get(string name)
    {
        InfoPlayerState myInfo = null;
        if (stateDict.TryGetValue(name, out myInfo))
        {
            return myInfo;
        }
        else return null;
    }
}
