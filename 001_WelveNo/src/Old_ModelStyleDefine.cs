/*
 * Maps names to a model, scale, skin and tint per race style, read from the XML files under
 * Data/Define/ModelStyle. Init fills a Human and an Alien dictionary plus a default one, keyed by
 * each entry's source attribute. Get looks in the style dictionary, then the default one, then
 * falls back to the model of the same name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

public class ModelStyle
{
	public InfoModel infoModel;
	public Color color = new Color(0f, 0f, 0f, 0f);
	/// <summary>
	/// Entries without scale, skin or color attributes keep these values.
	/// </summary>
	public float scale = 1f;
	public string skin = string.Empty;
}

public class DefineModelStyle
{
	private static Dictionary<string, ModelStyle>[] m_Dict;
	private static Dictionary<string, ModelStyle> m_DictDefault;

	public static ModelStyle Get(Style style, string name)
	{
		ModelStyle modelStyle;
		if(m_Dict[(int)style].TryGetValue(name, out modelStyle))
			return modelStyle;
		if(m_DictDefault.TryGetValue(name, out modelStyle))
			return modelStyle;
		InfoModel template = InfoModel.GetIfHas(name);
		if(template == null)
		{
			Debug.LogError(String.Format("<{0}><{1}> modelStyle no found", style.ToString(), name));
		}
		modelStyle = new ModelStyle() {infoModel = template};
		// The fallback is cached in the default dictionary even when no model was found. The error
		// is therefore logged once per name, and later calls return a style with a null infoModel.
		m_DictDefault.Add(name, modelStyle);
		return modelStyle;
	}

	
	public static bool Init()
	{
		try{
		// Dictionaries are created only on the first call and are not cleared here.
		if(m_Dict == null)
		{
			m_Dict = new Dictionary<string, ModelStyle>[2];
			m_Dict[(int)Style.Human] = new Dictionary<string, ModelStyle>();
			m_Dict[(int)Style.Alien] = new Dictionary<string, ModelStyle>();
			m_DictDefault = new Dictionary<string, ModelStyle>();
		}


			Dictionary<string, XmlDocument> docDict = CibaResourceManager.instance.LoadAllXmlDoc("Data/Define/ModelStyle", true);
			foreach (var element in docDict)
			{
				Dictionary<string, ModelStyle> modelStyleDict = null;
				switch (element.Key.ToLower())
				{
				case "default":
					modelStyleDict = m_DictDefault;
					break;
				case "human":
					modelStyleDict = m_Dict[(int)Style.Human];
					break;
				case "alien":
					modelStyleDict = m_Dict[(int)Style.Alien];
					break;
				default:break;
				}
				if(modelStyleDict == null)
					continue;
				XmlElement root = (XmlElement)element.Value.SelectSingleNode("/ModelStyle");
				// Each child of the ModelStyle root must be an element, since the loop casts every
				// node. A comment node or a source repeated in one dictionary throws, and Init
				// returns false.
				foreach(XmlElement item in root.ChildNodes)
				{
					string source = item.GetAttribute("source");
					InfoModel infoModel = InfoModel.Get(item.GetAttribute("model"));
					if(infoModel != null)
					{
						var o = new ModelStyle()
						{
							infoModel = infoModel
						};

						if (item.HasAttribute("scale"))
						{
							o.scale = CibaXmlUtils.ReadAttrFloat(item, "scale");
						}
						if(item.HasAttribute("skin"))
						{
							o.skin = item.GetAttribute("skin");
						}
						if(item.HasAttribute("color"))
						{
							o.color = CibaColor.HexStrToColor(item.GetAttribute("color"));
						}

						modelStyleDict.Add(source, o);
					}
					else
					{
						Debug.LogError(string.Format("ModelStyle <{0}><{1}><{2}> get infoModel fail", element.Key, source, item.GetAttribute("model")));
					}
				}
			}
		} catch (Exception ex) {
			CibaLog.Error ("DefineModelStyle Init fail: " + ex.Message, ex.StackTrace);
			return false;
		}

		return true;
	}
}
