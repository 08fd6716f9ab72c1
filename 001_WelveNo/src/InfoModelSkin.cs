/*
 * Describes a skin, with its slot and its own effect list, and a name-keyed skin collection that
 * reads its own XML. The collection remembers the first skin it reads as a default.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using UnityEngine;
using skinName = System.String;


[XmlRoot("Skin")]
public class InfoSkin
{
  [XmlAttribute]
  public string name = string.Empty;

  [XmlAttribute]
  public int slot;

  [XmlElement("EffectList")]
  public InfoEffectList infoEffectList = new InfoEffectList();


}

[Serializable]
[XmlRoot("SkinList")]
public class infoSkinList : Dictionary<string, InfoSkin>, IXmlSerializable
{
    /// <summary>
    /// Set only by ReadXml, never written out, and null for a list with no named skins.
    /// </summary>
    public InfoSkin defaultSkin;
    public infoSkinList() : base()
    {

    }

    public XmlSchema GetSchema()
    {
        return null;
    }

    public InfoSkin Get(string name)
    {
        InfoSkin skin;
        if(this.TryGetValue(name, out skin))
        {
            return skin;
        }
        return null;
    }

    public void ReadXml(XmlReader reader)
    {
        reader.Read();
        while (true)
        {
            if (reader.NodeType == XmlNodeType.Element)
            {
                string name = reader["name"];
                if (name != null && name != string.Empty)
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(InfoSkin));
                    InfoSkin skin = (InfoSkin)serializer.Deserialize(reader);
                    // Add throws on a repeated name before defaultSkin is touched.
                    if(skin != null)
                    {
                        Add(name, skin);
                    }
                    // Only the first non-null skin in document order becomes the default, since a
                    // null result leaves defaultSkin null for the next one to fill.
                    if(defaultSkin == null)
                    {
                        defaultSkin = skin;
                    }
                }
                else if (!reader.Read())
                {
                    break;
                }
            }
            else if (reader.NodeType == XmlNodeType.EndElement)
            {
                break;
            }
            else if (!reader.Read())
            {
                break;
            }
        }
    }

    /// <summary>
    /// Writes nothing, so neither defaultSkin nor the skins survive a write followed by a read.
    /// </summary>
    public void WriteXml(XmlWriter writer)
    {
        
    }
}
