/*
 * Holds a named controller reference read from XML, plus an empty controller-parameter type.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

[XmlRoot("Controller")]
public class InfoController
{
  [XmlAttribute]
  public string name = string.Empty;


}


[XmlRoot("ControllerParam")]
public class InfoControllerParam : CibaTPXmlParam
{

}
