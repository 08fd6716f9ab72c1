/*
 * Describes one effect entry read from XML, and a name-keyed collection of them that reads its own
 * XML. InfoEffectList is filled by ReadXml. Copy and Merge combine lists, and Merge lets the
 * incoming entries win.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;


[XmlRoot("Effect")]
public class InfoEffect
{
  [XmlAttribute]
  public string name;

  [XmlAttribute]
  public EffectPlayMode playMode;

  [XmlAttribute]
  public string effectType = string.Empty;

  [XmlAttribute]
  public string effectName = string.Empty;

  [XmlAttribute]
  public string key = string.Empty;

  [XmlAttribute]
  public Single execTimePoint = 1f;

  [XmlAttribute]
  public string pointOn = string.Empty;

  [XmlAttribute]
  public bool attachOn = true;

  [XmlAttribute]
  public Single duration = 1f;

}


[Serializable]
[XmlRoot("EffectList")]
public class InfoEffectList : Dictionary<string, InfoEffect>, IXmlSerializable
{
    public InfoEffectList()
    {
        
    }
    public XmlSchema GetSchema()
    {
        return null;
    }
    public InfoEffect Get(string name)
    {
        InfoEffect ret;
        if (this.TryGetValue(name, out ret))
        {
            return ret;
        }
        return null;
    }

    public void ReadXml(XmlReader reader)
    {
        // Steps off the list's start element to its first child. The loop then walks the siblings
        // until the list's end element and stops there without reading past it.
        reader.Read();
        while (true)
        {

            if (reader.NodeType == XmlNodeType.Element)
            {
                string name = reader["name"];
                if (name != null && name != string.Empty)
                {
                    // Deserialize consumes the whole child element, so this branch needs no extra
                    // Read. Add throws on a second entry with the same name.
                    XmlSerializer serializer = new XmlSerializer(typeof(InfoEffect));
                    InfoEffect info = (InfoEffect)serializer.Deserialize(reader);
                    if (info != null)
                    {
                        Add(name, info);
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

    public void WriteXml(XmlWriter writer)
    {
        
    }


    public void Copy(InfoEffectList other)
    {
        foreach (KeyValuePair<string, InfoEffect> item in other)
        {
            // Add throws when a key already exists here, so Copy suits an empty target; Merge is
            // the overwriting form.
            Add(item.Key, item.Value);
        }
    }

    public void Merge(InfoEffectList other)
    {
        if (other == null)
        {
            return;
        }
        // Incoming values replace existing ones: {a:A1} merged with {a:A2, b:B} gives {a:A2, b:B}.
        foreach (KeyValuePair<string, InfoEffect> item in other)
        {
            if (this.ContainsKey(item.Key))
            {
                this[item.Key] = item.Value;
            }
            else
            {
                Add(item.Key, item.Value);
            }
        }
    }
}
