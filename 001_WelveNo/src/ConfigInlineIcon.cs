/*
 * Maps icon names to inline text taken from the InlineIcon XML, loaded into the shared instance _.
 * Lookups return an empty string for a missing name.
 */
using System.Xml.Serialization;
using UnityEngine;
using System;

[XmlRoot("InlineIcon")]
public class ConfigInlineIcon : CibaXmlDictionary_ItemValue, ICibaConfigInlineIcon
{
    public static ConfigInlineIcon _;
    public static bool Init()
    {
        try
        {
            _ = CibaResourceManager.instance.LoadXmlData<ConfigInlineIcon>("Data/Config", "InlineIcon", true);
        }
        catch (Exception e)
        {
            CibaLog.Error("ConfigInlineIcon Init fail: " + e.Message, e.StackTrace, null);
            return false;
        }
        if (_ == null)
        {
            CibaLog.Error("ConfigInlineIcon Init fail(null)", null);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Reads the shared instance, so Init must have succeeded first.
    /// </summary>
    public static string Get(string name)
    {
        string s = string.Empty;
        if (_.TryGetValue(name, out s)) return s;
        return string.Empty;
    }
    /// <summary>
    /// Instance form of Get used through ICibaConfigInlineIcon; it searches this dictionary, not
    /// the shared one.
    /// </summary>
    public string GetIconText(string name)
    {
        string s = string.Empty;
        if (this.TryGetValue(name, out s)) return s;
        return string.Empty;
    }
}
