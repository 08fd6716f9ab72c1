/*
 * Holds two integer AI settings that XmlSerializer reads and writes as attributes.
 */
using System.Xml;
using System.Xml.Serialization;

public class AIPreference
{
    [XmlAttribute]
    public int cheatLevel;
    [XmlAttribute]
    public int rushLevel;
}
