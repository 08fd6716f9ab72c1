/*
 * A unit name, level and star that XmlSerializer handles as attributes.
 */
using System.Xml.Serialization;

public class VSPlayerBaseInfo
{
    [XmlAttribute]
    public string unitName = string.Empty;
    [XmlAttribute]
    public int level;
    [XmlAttribute]
    public int star;
}
