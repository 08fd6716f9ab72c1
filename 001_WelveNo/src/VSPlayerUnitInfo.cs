/*
 * A unit entry with name, level and star as XML attributes; the empty constructor lets
 * XmlSerializer create instances.
 */
using System.Xml.Serialization;

public class VSPlayerUnitInfo
{
    [XmlAttribute]
    public string name = string.Empty;
    [XmlAttribute]
    public int level;
    [XmlAttribute]
    public int star;

    public VSPlayerUnitInfo()
    {
    }

    public VSPlayerUnitInfo(string name, int level = 1, int star = 0)
    {
        this.name = name;
        this.level = level;
        this.star = star;
    }
}
