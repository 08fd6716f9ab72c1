/*
 * Describes one animation entry read from XML, and a name-keyed collection of them that reads its
 * own XML element by element.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using UnityEngine;
using clipName = System.String;

[XmlRoot("Anim")]
public class InfoAnim
{
  [XmlAttribute]
  public AnimType type;

  [XmlAttribute]
  public string name = string.Empty;

  [XmlAttribute]
  public bool isSpriteAnim = false;

  [XmlAttribute]
  public string animator = string.Empty;

  [XmlAttribute]
  public Single execTimePoint = 0.5f;

  [XmlAttribute]
  public string parameter = string.Empty;

  [XmlAttribute]
  public Single duration = 1f;
}

[Serializable]
[XmlRoot("AnimList")]
public class InfoAnimList : Dictionary<string, InfoAnim>, IXmlSerializable
{
    
    
    public InfoAnim Get(string name)
    {
        InfoAnim ret;
        if(this.TryGetValue(name, out ret))
        {
            return ret;
        }
        return null;
    }

    public XmlSchema GetSchema() {
        return null;
    }

    public void ReadXml(XmlReader reader)
    {
        // Reads like the effect list. After stepping into AnimList, each child with a non-empty
        // name attribute is deserialized whole and added under that name. Unnamed elements are
        // stepped into, and the loop stops on the list's end element without consuming it.
        reader.Read();
        while (true)
        {
            
            if (reader.NodeType == XmlNodeType.Element)
            {
                string name = reader["name"];
                if (name != null && name != string.Empty)
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(InfoAnim));
                    InfoAnim anim = (InfoAnim)serializer.Deserialize(reader);
                    if (anim != null)
                    {
                        // A repeated name makes Add throw, which ends the read.
                        Add(name, anim);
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
    /// Writes nothing, so serializing an AnimList yields an empty element.
    /// </summary>
    public void WriteXml(XmlWriter writer)
    {
        
    }
}
