/*
 * Caches every simple unit XML document by name and provides readers over a fixed /SimpleUnit
 * layout. Callers fetch a document with GetUnitDoc and pass it to the readers, each of which
 * queries one path under it. ReadModelRef is also used by PartDefine for part model references.
 */
using System.Collections.Generic;
using System;
using System.Xml;
using UnityEngine;

public class SimpleUnitDefine
{
    #region 数据固定初始化

    /// <summary>
    /// If loading throws, m_DocDict keeps its previous contents, which start as the empty
    /// dictionary from its initializer.
    /// </summary>
    public static bool Init()
    {
        try
        {
            m_DocDict = CibaResourceManager.instance.LoadAllXmlDoc("Data/Define/SimpleUnit", true);
        }
        catch (Exception e)
        {
            CibaLog.Error("SimpleUnitDefine Init fail: " + e.Message, e.StackTrace);
            return false;
        }
        if (m_DocDict == null)
        {
            CibaLog.Error("SimpleUnitDefine Init fail(null)");
            return false;
        }
        return true;
    }

    #endregion


    #region 公开接口

    /* 获取全部单位定义 */
    public static Dictionary<string, XmlDocument> GetAllUnitDoc()
    {
        // Returns the cached dictionary itself, so every caller shares the live collection.
        return m_DocDict;
    }

    public static XmlDocument GetUnitDoc(string name)
    {
        XmlDocument doc;
        // Unknown names are logged as errors and yield null, which the document readers below do
        // not accept.
        if (m_DocDict.TryGetValue(name, out doc))
        {
            return doc;
        }
        CibaLog.Error("SimpleUnitDefine.GetUnitDoc fail,name=" + name);
        return null;
    }

    // 模型引用及其缩放、颜色; 未指定颜色时alpha为0, 没有引用时为空串(使用同名模型)
    public static void GetModelRef(XmlDocument doc, out string modelRef, out float modelScale, out Color modelColor)
    {
        ReadModelRef(doc == null ? null : (XmlElement)doc.SelectSingleNode("/SimpleUnit/ModelRef"), out modelRef, out modelScale, out modelColor);
    }

    // ModelRef节点的名字、缩放、颜色; 没有节点时为空串、0、alpha为0的颜色
    public static void ReadModelRef(XmlElement node, out string modelRef, out float modelScale, out Color modelColor)
    {
        // Every out parameter is assigned before the null check, so all paths leave them set; when
        // the node exists, each missing attribute keeps its own default.
        modelRef = string.Empty;
        modelScale = 0;
        modelColor = new Color(0, 0, 0, 0);
        if (node == null)
        {
            return;
        }
        modelRef = node.ReadAttrStr("name", string.Empty);
        modelScale = node.ReadAttrFloat("scale", 0);
        string color = node.ReadAttrStr("color", string.Empty);
        if (color != string.Empty)
        {
            modelColor = CibaColor.HexStrToColor(color);
        }
    }

    public static XmlElement GetUnitInfo(XmlDocument doc)
    {
        string xpath = "/SimpleUnit/Info";
        return (XmlElement)doc.SelectSingleNode(xpath);
    }

    /// <summary>
    /// Defence type comes from the MainFrame node and damage type from the Weapon node; both nodes
    /// must exist, and Light or Normal only fill in a missing attribute.
    /// </summary>
    public static DefenceType GetDefenceType(XmlDocument doc)
    {
        string xpath = "/SimpleUnit/MainFrame";
        XmlElement modelRef = (XmlElement)doc.SelectSingleNode(xpath);
        return modelRef.ReadAttrEnum<DefenceType>("defenceType", DefenceType.Light);
    }

    public static float GetPathSize(XmlDocument doc)
    {
        string xpath = "/SimpleUnit/MainFrame";
        XmlElement modelRef = (XmlElement)doc.SelectSingleNode(xpath);
        return modelRef.ReadAttrFloat("pathSize", 0);
    }

    public static DamageType GetDamageType(XmlDocument doc)
    {
        string xpath = "/SimpleUnit/Weapon";
        XmlElement modelRef = (XmlElement)doc.SelectSingleNode(xpath);
        return modelRef.ReadAttrEnum<DamageType>("damageType", DamageType.Normal);
    }

    public static XmlElement GetWeaponInfo(XmlDocument doc)
    {
        string xpath = "/SimpleUnit/Weapon";
        return (XmlElement)doc.SelectSingleNode(xpath);
    }

    public static XmlElement GetEngineInfo(XmlDocument doc)
    {
        string xpath = "/SimpleUnit/MainFrame/Engine";
        return (XmlElement)doc.SelectSingleNode(xpath);
    }

    public static XmlElement GetBaseAttrInfo(XmlDocument doc, PartType partType)
    {
        // The enum's name becomes the path step, e.g. PartType.MainFrame gives
        // /SimpleUnit/MainFrame/AttrBase, so node names must match PartType names.
        string xpath = "/SimpleUnit/" + partType.ToString() + "/AttrBase";
        return (XmlElement)doc.SelectSingleNode(xpath);
    }

    public static XmlElement GetPartInfo(XmlDocument doc, PartType partType)
    {
        string xpath = "/SimpleUnit/" + partType.ToString();
        return (XmlElement)doc.SelectSingleNode(xpath);
    }

    public static XmlElement GetLevelUpAdd(XmlDocument doc, PartType partType)
    {
        string xpath = "/SimpleUnit/" + partType.ToString() + "/AttrLevelUp";
        return (XmlElement)doc.SelectSingleNode(xpath);
    }

    public static XmlElement GetFixSkillListNode(XmlDocument doc)
    {
        string xpath = "/SimpleUnit/FixSkillList";
        return (XmlElement)doc.SelectSingleNode(xpath);
    }

    public static XmlElement GetAllowDriverInfo(XmlDocument doc)
    {
        string xpath = "/SimpleUnit/AllowDrivers";
        return (XmlElement)doc.SelectSingleNode(xpath);
    }

    #endregion

    #region 数据成员
    /// <summary>
    /// Starts empty rather than null, so lookups made before Init log an error and return null
    /// instead of throwing.
    /// </summary>
    private static Dictionary<string, XmlDocument> m_DocDict = new Dictionary<string, XmlDocument>();
    #endregion


}
