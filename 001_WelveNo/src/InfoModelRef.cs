/*
 * Two XML attribute holders that point at a model or a model style by name, with colour, skin and
 * scale. An unset scale defaults to 0 in one and -1 in the other.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;


[XmlRoot("ModelRef")]
public class InfoModelRef
{
  [XmlAttribute]
  public string name = string.Empty;

  [XmlAttribute]
  public string color = string.Empty;

  [XmlAttribute]
  public string skin = string.Empty;

  [XmlAttribute]
  public float scale = 0f;
}



[XmlRoot("ModelStyleRef")]
public class InfoModelStyleRef
{
    [XmlAttribute]
    public string name = string.Empty;
    
    [XmlAttribute]
    public float scale = -1f;

    [XmlAttribute]
    public string color = string.Empty;

    [XmlAttribute]
    public string skin = string.Empty;
}
