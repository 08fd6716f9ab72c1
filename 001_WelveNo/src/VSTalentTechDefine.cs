/*
 * Deserializes talent technology definitions from the "TalentTech" XML into a static instance.
 * Each <Tech> element becomes an InfoTalentTech whose fields come from its attributes. Init also
 * rebuilds VSTechFunc's table. RunTechCharFunc looks a tech up by type and hands it to VSTechFunc
 * with the level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

public class InfoTalentTech
{
    [XmlAttribute]
    public VSTalentTechType type;

    [XmlAttribute]
    public int id;

    [XmlAttribute]
    public VSTalentTechClassify classify;

    [XmlAttribute]
    public int maxLevel;

    [XmlAttribute]
    public float value;

    [XmlAttribute]
    public float value2;

    [XmlAttribute]
    public int frontParam;

    [XmlAttribute]
    public string front = string.Empty;
}

[XmlRoot("VSTalentTechDefine")]
public class VSTalentTechDefine
{
    public static VSTalentTechDefine inst;

    [XmlElement("Tech")]
    public List<InfoTalentTech> techs = new List<InfoTalentTech>();

    public static bool Init()
    {
        try
        {
            inst = CibaResourceManager.instance.LoadXmlData<VSTalentTechDefine>("Data/Define", "TalentTech");
        }
        catch(Exception ex)
        {
            CibaLog.Error("VSTalentTechDefine Init fail: " + ex.Message, ex.StackTrace);
            return false;
        }

        if(inst == null)
        {
            CibaLog.Error("VSTalentTechDefine Init fail(null)");
            return false;
        }

        VSTechFunc.Init();

        return true;
    }

    public static InfoTalentTech Get(VSTalentTechType techType)
    {
        // A linear search; when several entries share a type, the first one wins, and no match
        // returns null.
        return inst.techs.Find(x => x.type == techType);
    }
    public static InfoTalentTech Get(int id)
    {
        return inst.techs.Find(x => x.id == id);
    }

    /// <summary>
    /// The characteristics are added to the given chars object, so it is changed in place.
    /// </summary>
    public static void RunTechCharFunc(VSTalentTechType techType, int techLevel, PlayerGlobalChars chars)
    {
        InfoTalentTech infoTech = Get(techType);
        VSTechFunc.RunTechCharFunc(infoTech, techLevel, chars);
    }
}
