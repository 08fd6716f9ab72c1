/*
 * Loads every part definition XML under Data/Define/Part into a static cache keyed by name, then
 * serves typed reads of each part's attributes and child nodes. While loading, each part with
 * enough weight and a non-Error type is registered in four weighted pools: by type, by sub, by
 * fragment type and one for all parts. Parts of quality below 5 go into a shared random set, and
 * qualities 5 to 9 go into one of five special sets. After every part is cached, parts that name a
 * Parent copy their missing child nodes from it. Every accessor reads m_Dict, which stays null
 * until _Init runs.
 */
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System;
using System.Reflection;
using UnityEngine;

public class PartDefine
{
    /// <summary>
    /// Every loaded part document keyed by part name; accessors signal an unknown name through
    /// their fallback values.
    /// </summary>
    private static Dictionary<string, XmlDocument> m_Dict;

    /// <summary>
    /// Pools for parts of quality below 5, keyed by type, sub and fragment type; weAllRandom holds
    /// every such part in one pool.
    /// </summary>
    private static Dictionary<PartType, CibaConditionalWeightEvent<string, float>> weTypeRandom;
    private static Dictionary<PartSub, CibaConditionalWeightEvent<string, float>> weSubRandom;
    private static Dictionary<PartRType, CibaConditionalWeightEvent<string, float>> weRTypeRandom;
    private static CibaConditionalWeightEvent<string, float> weAllRandom;

    /// <summary>
    /// One container per special quality, indexed by quality minus 5, so the five slots cover
    /// qualities 5 through 9.
    /// </summary>
    private static Dictionary<PartType, CibaConditionalWeightEvent<string, float>>[] weTypeSpecial;
    private static Dictionary<PartSub, CibaConditionalWeightEvent<string, float>>[] weSubSpecial;
    private static Dictionary<PartRType, CibaConditionalWeightEvent<string, float>>[] weRTypeSpecial;
    private static CibaConditionalWeightEvent<string, float>[] weAllSpecial;

    /// <summary>
    /// Picks the pool set for a quality: below 5 returns the shared random set and 5 or more
    /// indexes the special array, e.g. q=7 gives weTypeSpecial[2]; a q above 9 lies outside the
    /// five slots and throws.
    /// </summary>
    public static Dictionary<PartType, CibaConditionalWeightEvent<string, float>> GetWEType(int q)
    {
        if (q >= 5)
            return weTypeSpecial[q - 5];
        else
            return weTypeRandom;
    }
    /// <summary>
    /// Same quality split as GetWEType, for pools keyed by sub.
    /// </summary>
    public static Dictionary<PartSub, CibaConditionalWeightEvent<string, float>> GetWESub(int q)
    {
        if (q >= 5)
            return weSubSpecial[q - 5];
        else
            return weSubRandom;
    }
    public static Dictionary<PartRType, CibaConditionalWeightEvent<string, float>> GetWERType(int q)
    {
        if (q >= 5)
            return weRTypeSpecial[q - 5];
        else
            return weRTypeRandom;
    }
    public static CibaConditionalWeightEvent<string, float> GetWEAll(int q)
    {
        if (q >= 5)
            return weAllSpecial[q - 5];
        else
            return weAllRandom;
    }

    /// <summary>
    /// Any exception that escapes _Init is logged with its stack trace and reported as false;
    /// failures of a single part are caught inside _Init and never reach here.
    /// </summary>
    public static bool Init()
    {
        try
        {
            _Init();
        }
        catch (Exception e)
        {
            CibaLog.Error("PartDefine Init fail: " + e.Message, e.StackTrace);
            return false;
        }
        return true;
    }

    public static void _Init()
    {
        // Each call rebuilds the cache and all pools from scratch, so a repeated Init replaces
        // earlier registrations instead of adding duplicates.
        m_Dict = new Dictionary<string, XmlDocument>();
        weTypeRandom = new Dictionary<PartType, CibaConditionalWeightEvent<string, float>>();
        weSubRandom = new Dictionary<PartSub, CibaConditionalWeightEvent<string, float>>();
        weRTypeRandom = new Dictionary<PartRType, CibaConditionalWeightEvent<string, float>>();
        weAllRandom = new CibaConditionalWeightEvent<string, float>();

        weTypeSpecial = new Dictionary<PartType, CibaConditionalWeightEvent<string, float>>[5];
        weSubSpecial = new Dictionary<PartSub, CibaConditionalWeightEvent<string, float>>[5];
        weRTypeSpecial = new Dictionary<PartRType, CibaConditionalWeightEvent<string, float>>[5];
        weAllSpecial = new CibaConditionalWeightEvent<string, float>[5];
        // Each special slot gets empty containers up front, so the GetWE accessors never return
        // null for qualities 5 to 9.
        for (int i = 0; i < 5; i++)
        {
            weTypeSpecial[i] = new Dictionary<PartType, CibaConditionalWeightEvent<string, float>>();
            weSubSpecial[i] = new Dictionary<PartSub, CibaConditionalWeightEvent<string, float>>();
            weRTypeSpecial[i] = new Dictionary<PartRType, CibaConditionalWeightEvent<string, float>>();
            weAllSpecial[i] = new CibaConditionalWeightEvent<string, float>();
        }

        // Keys of the returned dictionary become the part names used by every accessor and by
        // Parent references.
        Dictionary<string, XmlDocument> partDict = CibaResourceManager.instance.LoadAllXmlDoc("Data/Define/Part", true);
        foreach (KeyValuePair<string, XmlDocument> pair in partDict) {
            XmlDocument doc = pair.Value;
            string name = pair.Key;
            // Cached before parsing, so a part whose attributes fail to parse can still be found
            // by name and serve as a parent, but it joins no weighted pool.
            m_Dict.Add(name, doc);
            try
            {
                XmlElement root = (XmlElement)doc.SelectSingleNode("/Part");
                // Missing attributes fall back to weight 1, type MainFrame, sub _Error and quality
                // 0, so a bare Part element still joins the random pools.
                float weight = root.ReadAttrFloat("weight", 1);
                PartType type = root.ReadAttrEnum<PartType>("type", PartType.MainFrame);
                PartSub sub = root.ReadAttrEnum<PartSub>("sub", PartSub._Error);
                // The fragment type is derived from sub, not read from the XML.
                PartRType rt = PartRTypeHelper.SubToFragmentType(sub);
                int q = root.ReadAttrInt("quality", 0);

                // Defaults to -1 when absent; it is passed to every pool together with the name
                // and weight.
                int clevelReq = root.ReadAttrInt("cLevelRequire", -1);

                // A weight of at most 1e-5 or an explicit Error type keeps the part cached but out
                // of every pool; these root attributes are read before inheritance runs, so a
                // parent never supplies them.
                if (weight > 1e-5 && type != PartType.Error)
                {
                    Dictionary<PartType, CibaConditionalWeightEvent<string, float>> curtWeType;
                    Dictionary<PartSub, CibaConditionalWeightEvent<string, float>> curtWeSub;
                    Dictionary<PartRType, CibaConditionalWeightEvent<string, float>> curtWeRType;
                    CibaConditionalWeightEvent<string, float> curtAll;
                    curtWeType = GetWEType(q);
                    curtWeSub = GetWESub(q);
                    curtWeRType = GetWERType(q);
                    curtAll = GetWEAll(q);

                    CibaConditionalWeightEvent<string, float> curtFrag;
                    // Each sub-pool is created the first time a part needs it, so the dictionaries
                    // only hold keys that some part carries; curtFrag is reused for all three
                    // lookups.
                    if (!curtWeType.TryGetValue(type, out curtFrag))
                    {
                        curtFrag = new CibaConditionalWeightEvent<string, float>();
                        curtWeType.Add(type, curtFrag);
                    }
                    curtFrag.AddEvent(name, clevelReq, weight);

                    if (!curtWeSub.TryGetValue(sub, out curtFrag))
                    {
                        curtFrag = new CibaConditionalWeightEvent<string, float>();
                        curtWeSub.Add(sub, curtFrag);
                    }
                    curtFrag.AddEvent(name, clevelReq, weight);

                    if (!curtWeRType.TryGetValue(rt, out curtFrag))
                    {
                        curtFrag = new CibaConditionalWeightEvent<string, float>();
                        curtWeRType.Add(rt, curtFrag);
                    }
                    curtFrag.AddEvent(name, clevelReq, weight);
                    
                    // One name lands in four pools; e.g. a quality 6 part goes into
                    // weTypeSpecial[1], weSubSpecial[1], weRTypeSpecial[1] and weAllSpecial[1].
                    curtAll.AddEvent(name, clevelReq, weight);

                }
				
            }
            catch (System.Exception e)
            {
                // Logs the failure and moves on, so one bad file does not stop the remaining parts
                // from loading.
                Debug.LogError("Load " + name + " failed" + e.Message);
            }
        }

		//专门为继承Part进行初始化，一定需要放到最后
		bool appended = true;
		// Passes repeat until one appends nothing, which resolves chains: if C inherits from B, B
		// inherits from A, and C is visited before B, pass 0 copies A's nodes into B and pass 1
		// carries them on into C. A node is only copied when it is absent, so the loop ends once
		// no part can gain more.
		for (int pass = 0; appended; pass++) {
		appended = false;
		foreach (KeyValuePair<string, XmlDocument> pair in m_Dict) {
				// The path is relative to the document node, so only a Parent directly under the
				// root Part element counts.
				XmlElement parent = (XmlElement)pair.Value.SelectSingleNode("Part/Parent");
				if (parent == null) {
						continue;
				}
				string parentName = CibaXmlUtils.ReadAttrStr(parent, "name", string.Empty);
				if (parentName == string.Empty || !PartDefine.Exists(parentName)) {
						// Reported only on the first pass, because later passes would meet the
						// same missing parent again.
						if (pass == 0) Debug.LogError("Part.Load: part has parentPart,but cannot found it: " + pair.Key + ", parent=" + parentName);
						continue;
				}
				XmlNode curPart = pair.Value.SelectSingleNode("Part");
				XmlElement parentPart = PartDefine.GetPartNode(parentName);
				// Only the child nodes listed in nodeDerive are inherited, and a part's own node
				// of a given name always wins over the parent's; attributes on the root Part are
				// never copied.
				for (int i = 0; i < nodeDerive.Length; i++) {
						XmlNode curNode = curPart.SelectSingleNode(nodeDerive[i]);
						if (curNode == null) {
								XmlElement parentNode = (XmlElement)parentPart.SelectSingleNode(nodeDerive[i]);
								if (parentNode != null) {
										// ImportNode deep-copies the parent's node into this
										// part's document first, because XmlDocument rejects
										// appending a node that belongs to another document.
										curPart.AppendChild(pair.Value.ImportNode(parentNode, true));
										appended = true;
								}
						}
				}
		}
		}
    }

    private static string[] partPaths = {
        "Armor",
        "Module",
        "MainFrame",
        "Weapon",
        "ShieldGen"
    };

    /// <summary>
    /// Names of the child nodes that a part lacking its own copy takes from its Parent.
    /// </summary>
    private static string[] nodeDerive = {
      "ModelRef",
      "Info",
      "FixCharList",
      "FixSkillList",
      "QualityCharList",
      "QualitySkillList",
      "Generic",
    };

    public static bool Exists(string name)
    {
        return m_Dict.ContainsKey(name);
    }

    /// <summary>
    /// Unknown part names and missing attributes both yield 0, so callers cannot tell the two cases
    /// apart.
    /// </summary>
    public static int GetDefaultQuality(string partName)
    {
        string xpath = "/Part";
        XmlDocument doc;
        if (m_Dict.TryGetValue(partName, out doc))
        {
            XmlElement root = (XmlElement)doc.SelectSingleNode(xpath);
            return root.ReadAttrInt("quality", 0);
        }
        else
            return 0;
    }

    public static int GetDefaultPotential(string partName)
    {
        string xpath = "/Part";
        XmlDocument doc;
        if (m_Dict.TryGetValue(partName, out doc))
        {
            XmlElement root = (XmlElement)doc.SelectSingleNode(xpath);
            return root.ReadAttrInt("potential", 0);
        }
        else
            return 0;
    }

    public static int GetDefaultIlvl(string partName)
    {
        string xpath = "/Part";
        XmlDocument doc;
        if (m_Dict.TryGetValue(partName, out doc))
        {
            XmlElement root = (XmlElement)doc.SelectSingleNode(xpath);
            return root.ReadAttrInt("ilvl", 0);
        }
        else
            return 0;
    }

    /// <summary>
    /// An unknown name gives Error, while a known part without a type attribute gives MainFrame,
    /// the same default used when the pools are built.
    /// </summary>
    public static PartType GetType(string partName)
    {
        string xpath = "/Part";
        XmlDocument doc;
        if (m_Dict.TryGetValue(partName, out doc))
        {
            XmlElement Part = (XmlElement)doc.SelectSingleNode(xpath);
            return Part.ReadAttrEnum<PartType>("type", PartType.MainFrame);
        }
        return PartType.Error;
    }

    /// <summary>
    /// Expects a known part to have a ModelRef node, its own or an inherited one; returns that
    /// node's name attribute, or empty for an unknown part.
    /// </summary>
    public static string GetModelRef(string partName)
    {
        string xpath = "/Part/ModelRef";
        XmlDocument doc;
        if (m_Dict.TryGetValue(partName, out doc))
        {
            XmlElement modelRef = (XmlElement)doc.SelectSingleNode(xpath);
            return modelRef.ReadAttrStr("name", string.Empty);
        }
        return string.Empty;
    }

    // 模型引用及其缩放、颜色; 未指定颜色时alpha为0
    public static void GetModelRef(string partName, out string modelRef, out float modelScale, out Color modelColor)
    {
        // TryGetValue leaves doc null for an unknown name, and ReadModelRef turns that into its
        // empty defaults instead of throwing.
        XmlDocument doc;
        m_Dict.TryGetValue(partName, out doc);
        SimpleUnitDefine.ReadModelRef(doc == null ? null : (XmlElement)doc.SelectSingleNode("/Part/ModelRef"), out modelRef, out modelScale, out modelColor);
    }

    /// <summary>
    /// Falls back in steps: with no ModelRef it returns the part name, with a ModelRef that has no
    /// icon it returns the file name of the model path (name "Models/Hull01" yields "Hull01"), and
    /// for an unknown part it returns empty.
    /// </summary>
    public static string GetIcon(string partName)
    {
        string xpath = "/Part/ModelRef";
        XmlDocument doc;
        if (m_Dict.TryGetValue(partName, out doc))
        {
            XmlElement modelRef = (XmlElement)doc.SelectSingleNode(xpath);
            if (modelRef == null) {
                return partName;
            }
            string icon = modelRef.ReadAttrStr("icon", string.Empty);
            if (icon == string.Empty) {
                return Path.GetFileName(modelRef.ReadAttrStr("name", string.Empty));
            }
            return icon;
        }
        return string.Empty;
    }

    public static PartSub GetSub(string partName)
    {
        string xpath = "/Part";
        XmlDocument doc;
        if (m_Dict.TryGetValue(partName, out doc))
        {
            XmlElement root = (XmlElement)doc.SelectSingleNode(xpath);
            return root.ReadAttrEnum<PartSub>("sub", PartSub._Error);
        }
        return PartSub._Error;
    }

    /// <summary>
    /// Reads the category attribute as a PartSub, independent of sub; unknown parts and a missing
    /// attribute both give _Error.
    /// </summary>
    public static PartSub GetCategory(string partName)
    {
        string xpath = "/Part";
        XmlDocument doc;
        if (m_Dict.TryGetValue(partName, out doc))
        {
            XmlElement root = (XmlElement)doc.SelectSingleNode(xpath);
            return root.ReadAttrEnum<PartSub>("category", PartSub._Error);
        }
        return PartSub._Error;
    }

    /// <summary>
    /// Uses the same defaults as GetType and GetSub, but needs only one lookup.
    /// </summary>
    public static void GetPartTypeInfo(string partName, out PartType type, out PartSub sub)
    {
        string xpath = "/Part";
        XmlDocument doc;
        if (m_Dict.TryGetValue(partName, out doc))
        {
            XmlElement root = (XmlElement)doc.SelectSingleNode(xpath);
            type = root.ReadAttrEnum<PartType>("type", PartType.MainFrame);
            sub = root.ReadAttrEnum<PartSub>("sub", PartSub._Error);
        }
        else
        {
            type = PartType.Error;
            sub = PartSub._Error;
        }
    }

    /// <summary>
    /// Reads from the Info node, which may be inherited, and a known part must have one; an unknown
    /// part or a missing defenceType attribute gives Light.
    /// </summary>
    public static DefenceType GetDefenceType(string partName)
    {
        string xpath = "/Part/Info";
        XmlDocument doc;
        if (m_Dict.TryGetValue(partName, out doc))
        {
            var node = (XmlElement)doc.SelectSingleNode(xpath);
            return node.ReadAttrEnum<DefenceType>("defenceType", DefenceType.Light);
        }
        return DefenceType.Light;
    }

    public static string GetInfoUnitName(string partName)
    {
        string xpath = "/Part/Info";
        XmlDocument doc;
        if (m_Dict.TryGetValue(partName, out doc))
        {
            var node = (XmlElement)doc.SelectSingleNode(xpath);
            return node.ReadAttrStr("unitName", string.Empty);
        }
        return string.Empty;
    }

    public static DamageType GetDamageType(string partName)
    {
        string xpath = "/Part/Info";
        XmlDocument doc;
        if (m_Dict.TryGetValue(partName, out doc))
        {
            var node = (XmlElement)doc.SelectSingleNode(xpath);
            return node.ReadAttrEnum<DamageType>("damageType", DamageType.Normal);
        }
        return DamageType.Normal;
    }

    /// <summary>
    /// Node accessors return the live element of the cached document, so edits made by callers
    /// persist for later readers; they return null for unknown parts or absent nodes.
    /// </summary>
    public static XmlElement GetInfoEngine(string partName)
    {
        string xpath = "/Part/Info/Engine";
        XmlDocument doc;
        if (m_Dict.TryGetValue(partName, out doc))
        {
            return (XmlElement)doc.SelectSingleNode(xpath);
        }
        return null;
    }

    public static XmlElement GetInfoBaseAttr(string partName)
    {
        string xpath = "/Part/Info/AttrBase";
        XmlDocument doc;
        if (m_Dict.TryGetValue(partName, out doc))
        {
            return (XmlElement)doc.SelectSingleNode(xpath);
        }
        return null;
    }

    public static XmlElement GetInfoLevelUpAdd(string partName)
    {
        string xpath = "/Part/Info/AttrLevelUp";
        XmlDocument doc;
        if (m_Dict.TryGetValue(partName, out doc))
        {
            return (XmlElement)doc.SelectSingleNode(xpath);
        }
        return null;
    }

    public static XmlElement GetInfo(string partName)
    {
        string xpath = "/Part/Info";
        XmlDocument doc;
        if (m_Dict.TryGetValue(partName, out doc))
        {
            return (XmlElement)doc.SelectSingleNode(xpath);
        }
        return null;
    }

    public static XmlElement GetStatePoint(string partName)
    {
        // StatPoint is not in nodeDerive, so this only finds a node the part declares itself.
        string xpath = "/Part/StatPoint";
        XmlDocument doc;
        if (m_Dict.TryGetValue(partName, out doc))
        {
            return (XmlElement)doc.SelectSingleNode(xpath);
        }
        return null;
    }

    public static XmlElement GetGeneric(string partName)
    {
        string xpath = "/Part/Generic";
        XmlDocument doc;
        if (m_Dict.TryGetValue(partName, out doc))
        {
            return (XmlElement)doc.SelectSingleNode(xpath);
        }
        return null;
    }

    /// <summary>
    /// A known part must have a Generic node, its own or an inherited one; baseValue defaults to 0.
    /// </summary>
    public static int GetBaseValue(string partName)
    {
        string xpath = "/Part/Generic";
        XmlDocument doc;
        if (m_Dict.TryGetValue(partName, out doc))
        {
            XmlElement generic = (XmlElement)doc.SelectSingleNode(xpath);
            return generic.ReadAttrInt("baseValue", 0);
        }
        return 0;
    }

    public static int GetPowerCost(string partName)
    {
        string xpath = "/Part/Generic";
        XmlDocument doc;
        if (m_Dict.TryGetValue(partName, out doc))
        {
            XmlElement generic = (XmlElement)doc.SelectSingleNode(xpath);
            return generic.ReadAttrInt("powerCost", 0);
        }
        return 0;
    }

    public static XmlElement GetPartNode(string partName)
    {
        string xpath = "/Part";
        XmlDocument doc;
        if (m_Dict.TryGetValue(partName, out doc))
        {
            return (XmlElement)doc.SelectSingleNode(xpath);
        }
        return null;
    }

    /// <summary>
    /// charNodeName is inserted into the XPath as given, so nested paths such as "Info/AttrBase"
    /// also work, and names from nodeDerive may resolve to inherited copies.
    /// </summary>
    public static XmlElement GetNode(string partName, string charNodeName)
    {
        string xpath = "/Part/" + charNodeName;
        XmlDocument doc;
        if (m_Dict.TryGetValue(partName, out doc))
        {
            return (XmlElement)doc.SelectSingleNode(xpath);
        }
        return null;
    }

}
