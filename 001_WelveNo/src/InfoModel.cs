/*
 * Loads model definitions into a table keyed as folder/name, reading one XML folder per entry of
 * pathes. Each definition combines basic prefab info, animations, skins, effects and parameters.
 * LoadModelType turns a two-part prefab path into an asset load, and Get and GetIfHas read the
 * table that Init builds.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("Model")]
public class InfoModel
{
    [XmlElement("ModelBasic")]
    public InfoModelBasic infoBasic = new InfoModelBasic();

    [XmlElement("AnimList")]
    public InfoAnimList infoAnimList = new InfoAnimList();

    [XmlElement("SkinList")]
    public infoSkinList infoSkinList = new infoSkinList();

    [XmlElement("EffectList")]
    public InfoEffectList infoEffectList = new InfoEffectList();

    [XmlElement("Param")]
    public Param param = new Param();

    [XmlIgnore]
    public string name;

    static Dictionary<string, InfoModel> _dict;
    public static List<string> types;
    public static GameObject LoadModelType(string modelPath)
    {
        // The path must have exactly two parts. Bullet/Rocket loads asset Rocket from
        // Model/Bullet, while Rocket or a/b/c logs an error and returns null.
        string[] sa = modelPath.Split('/');
        if(sa.Length != 2)
        {
            CibaLog.Error("model path is invalid:" + modelPath);
            return null;
        }
        string baseName = sa[0];
        string name = sa[1];
        return CibaResourceManager.instance.LoadAsset<GameObject>("Model/" + baseName, name);
    }

    public static bool Init()
    {
        var pathes = new[] { "Bullet" };
        _dict = new Dictionary<string, InfoModel>();
        try
        {
            types = new List<string>();
            for (int i = 0; i < pathes.Length; ++i)
            {
                // Copying i gives each delegate its own folder index, which stays correct even if
                // the callback runs after the loop has moved on.
                int index = i;
                CibaResourceManager.instance.LoadAllXmlData<InfoModel>("Data/Info/Model/" + pathes[i], delegate (string name, InfoModel info) {
                    try
                    {

                        // Keys carry the folder prefix, so a file Rocket under Bullet is stored
                        // and looked up as Bullet/Rocket.
                        var key = pathes[index] + "/" + name;
                        info.name = key;
                        types.Add(key);
                        _dict.Add(key, info);
                    }
                    catch (Exception)
                    {
                        UnityEngine.Debug.LogError("Info/Model/" + pathes[index] + "/" + name + " has some error");
                    }
                }, true);
            }
        }
        catch(Exception ex)
        {
            CibaLog.Error("InfoModel Init fail: " + ex.Message, ex.StackTrace);
            return false;
        }
        return true;
    }

    public static InfoModel Get(string name)
    {
        InfoModel info;
        if(_dict.TryGetValue(name, out info))
        {
            return info;
        }
        UnityEngine.Debug.LogError("Get info fail: " + name);
        return null;
    }

    /// <summary>
    /// Same lookup as Get, but a miss is silent.
    /// </summary>
    public static InfoModel GetIfHas(string name)
    {
        InfoModel info;
        if (_dict.TryGetValue(name, out info))
        {
            return info;
        }
        return null;
    }
}
