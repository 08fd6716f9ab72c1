/*
 * Loads every bullet definition from the Data/Info/Bullet XML set into a static table keyed by
 * name. Each entry combines a controller, an effect list, model references and parameters. An
 * error on one entry is logged and that entry is skipped, while a failure of the load itself makes
 * Init return false. Get reads the table that Init creates, so Init must run first.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using EffectType = System.String;
using SoundType = System.String;


[XmlRoot("Bullet")]
public class InfoBullet
{
    [XmlIgnore]
    public string name;

    [XmlElement("Controller")]
    public InfoController infoController = new InfoController();

    [XmlElement("EffectList")]
    public InfoEffectList infoEffectList = new InfoEffectList();

    [XmlElement("ModelRef")]
    public InfoModelRef modelRef;

    [XmlElement("ModelStyleRef")]
    public InfoModelStyleRef modelStyleRef;

    [XmlElement("Param")]
    public Param param = new Param();

    static Dictionary<string, InfoBullet> _dict;
    public static List<string> types;

    static public bool Init()
    {
        // Init recreates both collections, so a second call discards earlier entries rather than
        // adding to them.
        _dict = new Dictionary<string, InfoBullet>();
        types = new List<string>();
        try
        {
            CibaResourceManager.instance.LoadAllXmlData<InfoBullet>("Data/Info/Bullet", delegate (string name, InfoBullet info) {
                try
                {
                    info.name = name;
                    // The name goes into types before _dict.Add runs. A duplicate name that makes
                    // Add throw still lands in types a second time, while _dict keeps the first
                    // definition.
                    types.Add(name);
                    _dict.Add(name, info);
                }
                catch (Exception)
                {
                    UnityEngine.Debug.LogError("Info/Bullet/" + name + " has some error");
                }
            }, true);
        }
        catch (Exception ex)
        {
            CibaLog.Error("InfoBullet Init fail: " + ex.Message, ex.StackTrace);
            return false;
        }
        return true;
    }

    static public InfoBullet Get(string name)
    {
        InfoBullet info;
        if (_dict.TryGetValue(name, out info))
        {
            return info;
        }
        UnityEngine.Debug.LogError("Get bullet info fail: " + name);
        return null;
    }
}
