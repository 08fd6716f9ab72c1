/*
 * Holds visual effect prototypes per race style, loaded from the XML files under
 * Data/Define/EffectStyle. Init fills one dictionary per Style plus a shared default one, first
 * from the basic_* files. When high-quality effects are on, it then reads the high_* files, which
 * replace or add entries by element name. Get looks in the style dictionary first and falls back
 * to the default one, and the look helpers test for suffixed keys in the style dictionary. Init
 * must run before any lookup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

public class EffectStyle
{
	public GameObject protoType;
	/// <summary>
	/// Stays fully transparent black unless the entry has a color attribute, and scale stays 0
	/// without a scale attribute.
	/// </summary>
	public Color color = new Color(0f, 0f, 0f, 0f);
	public float scale;
}

public class DefineEffectStyle
{
	/// <summary>
	/// Records the quality setting the dictionaries were last filled with, so Init can tell when it
	/// must reload.
	/// </summary>
	private static bool useHighQuality = true;

	/// <summary>
	/// Indexed by (int)Style, with room for two entries filled at Style.Human and Style.Alien.
	/// </summary>
	private static Dictionary<string, EffectStyle>[] m_Dict;
	private static Dictionary<string, EffectStyle> m_DictDefault;
	public static EffectStyle Get(Style style, string name)
	{
		EffectStyle effect;
		// An entry whose value was NONE or empty is found here as a style with a null protoType,
		// not as null.
		if(m_Dict[(int)style].TryGetValue(name, out effect))
			return effect;

		if(m_DictDefault.TryGetValue(name, out effect))
			return effect;

		Debug.LogError(String.Format("<{0}><{1}> style no found", style.ToString(), name));
		return null;
	}
	public static string HasProtoLook(Style style, string name, int look)
	{
		// Builds the key from the name, _LOOK and the number, e.g. Tank and 2 give Tank_LOOK2; an
		// empty string means no such look.
		if(m_Dict[(int)style].ContainsKey(name + "_LOOK" + look))
		{
			return name + "_LOOK" + look;
		}
		return string.Empty;
	}
	public static string HasProtoLookFlyer(Style style, string name, int look)
	{
		if(m_Dict[(int)style].ContainsKey("Flyer_" + name + "_LOOK" + look))
		{
			return name + "_LOOK" + look;
		}
		return string.Empty;
	}

	public static bool Init()
	{
		// Three cases: the first call creates the dictionaries, a changed quality setting clears
		// them for a reload, and otherwise Init returns true without reading any files.
		if(m_Dict == null)
		{
			useHighQuality = VSOption.highQualityFx;
			m_Dict = new Dictionary<string, EffectStyle>[2];
			m_Dict[(int)Style.Human] = new Dictionary<string, EffectStyle>();
			m_Dict[(int)Style.Alien] = new Dictionary<string, EffectStyle>();
			m_DictDefault = new Dictionary<string, EffectStyle>();
		}
		else if (useHighQuality != VSOption.highQualityFx)
		{
			m_Dict[(int)Style.Human].Clear();
			m_Dict[(int)Style.Alien].Clear();
			m_DictDefault.Clear();
			useHighQuality = VSOption.highQualityFx;
		}
		else return true;

		try{
			Dictionary<string, XmlDocument> docDict = CibaResourceManager.instance.LoadAllXmlDoc("Data/Define/EffectStyle", true);
			foreach (var element in docDict)
			{
				Dictionary<string, EffectStyle> effectStyleDict = null;
				// File keys are matched case-insensitively; files with other names are ignored in
				// this pass.
				switch (element.Key.ToLower())
				{
				case "basic_default":
					effectStyleDict = m_DictDefault;
					break;
				case "basic_human":
					effectStyleDict = m_Dict[(int)Style.Human];
					break;
				case "basic_alien":
					effectStyleDict = m_Dict[(int)Style.Alien];
					break;
				default:break;
				}
				if(effectStyleDict == null)
					continue;
				XmlElement root = (XmlElement)element.Value.SelectSingleNode("/Style");
				foreach(XmlNode node in root.ChildNodes)
				{
					if(node.NodeType != XmlNodeType.Element)
						continue;
					
					XmlElement item = (XmlElement)node;
					EffectStyle o = new EffectStyle();
					string path = item.GetAttribute("value");
					if("NONE" == path || string.Empty == path)
					{
						// Basic entries use Add, so a name repeated within one dictionary throws
						// and Init returns false.
						effectStyleDict.Add(item.Name, o);
						continue;
					}
					o.protoType = InfoModel.LoadModelType(path);

					if (item.HasAttribute("scale"))
					{
						o.scale = CibaXmlUtils.ReadAttrFloat(item, "scale");
					}
					if(item.HasAttribute("color"))
					{
						o.color = CibaColor.HexStrToColor(item.GetAttribute("color"));
					}
					if (o.protoType != null)
					{
						effectStyleDict.Add(item.Name, o);
					}
					else
					{
						Debug.LogError(string.Format("Style <{0}><{1}><{2}> create fail", element.Key, item.Name, item.GetAttribute("value")));
					}
				}
			}
			// Runs after the basic pass so high_* entries override basic ones of the same name. A
			// high entry whose model fails to load keeps the basic entry.
			if(useHighQuality)
			foreach (var element in docDict)
			{
				Dictionary<string, EffectStyle> effectStyleDict = null;
				switch (element.Key.ToLower())
				{
				case "high_default":
					effectStyleDict = m_DictDefault;
					break;
				case "high_human":
					effectStyleDict = m_Dict[(int)Style.Human];
					break;
				case "high_alien":
					effectStyleDict = m_Dict[(int)Style.Alien];
					break;
				default:break;
				}
				if(effectStyleDict == null)
					continue;
				XmlElement root = (XmlElement)element.Value.SelectSingleNode("/Style");
				foreach(XmlNode node in root.ChildNodes)
				{
					if(node.NodeType != XmlNodeType.Element)
						continue;
					
					XmlElement item = (XmlElement)node;
					EffectStyle o = new EffectStyle();
					string path = item.GetAttribute("value");
					if("NONE" == path || string.Empty == path)
					{
						// Here a NONE or empty value replaces any basic entry with an empty
						// placeholder.
						effectStyleDict[item.Name] = o;
						continue;
					}
					o.protoType = InfoModel.LoadModelType(path);

					if (item.HasAttribute("scale"))
					{
						o.scale = CibaXmlUtils.ReadAttrFloat(item, "scale");
					}
					if(item.HasAttribute("color"))
					{
						o.color = CibaColor.HexStrToColor(item.GetAttribute("color"));
					}
					if (o.protoType == null)
					{
						Debug.LogError(string.Format("Style <{0}><{1}><{2}> create fail", element.Key, item.Name, item.GetAttribute("value")));
					}
					else if (effectStyleDict.ContainsKey(item.Name))
					{
						effectStyleDict[item.Name] = o;
					}
					else
					{
						effectStyleDict.Add(item.Name, o);
					}
				}
			}
		} catch (Exception ex) {
			CibaLog.Error ("DefineEffectStyle Init fail: " + ex.Message, ex.StackTrace);
			return false;
		}

		return true;
	}

}
