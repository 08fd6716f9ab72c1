/*
 * Describes galaxies read by XmlSerializer from Data/Define/InfoGalaxy. Each Galaxy element gives
 * name and frontLevel attributes and repeated Id children.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

[XmlRoot("GalaxyList")]
public class GalaxyList : List<InfoGalaxy>
{
}

[XmlType("Galaxy")]
public class InfoGalaxy
{
	[XmlAttribute]
	public string name;

	[XmlAttribute]
	public string frontLevel;

	[XmlElement("Id")]
	public List<int> id;


	[XmlIgnore]
	public static GalaxyList galaxyList;


	//==========================================================

	public static void Init()
	{
		// Loads only once; a null result leaves galaxyList null, so the next call tries again.
		if(galaxyList != null)
			return;
		
		galaxyList = CibaResourceManager.instance.LoadXmlData<GalaxyList>("Data/Define", "InfoGalaxy", true);	
	}
}
