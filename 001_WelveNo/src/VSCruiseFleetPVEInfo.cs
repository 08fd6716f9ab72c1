/*
 * Serializable description of a PVE cruise fleet and its units, shaped for both XmlSerializer
 * (attributes and Unit elements) and LitJson. Load maps a JSONObject through its string form into
 * an instance, and ToJSONObject goes the other way. Both serializers fill the public fields and
 * use the parameterless constructors.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

using LitJson;

public class VSCruiseFleetPVEInfo
{
	public VSCruiseFleetPVEInfo()
	{
	}

	[XmlAttribute]
	public string nameKey = null;
	[XmlAttribute]
	public int faction = 0;
	[XmlAttribute]
	public int MFLevel = 0;
	[XmlElement("Unit")]
	public List<VSCruiseFleetPVEUnitItemInfo> unitItems = new List<VSCruiseFleetPVEUnitItemInfo>();

	public static VSCruiseFleetPVEInfo Load(JSONObject data)
	{
		// Any mapping error is reported to GameClient with the raw data, message and stack trace,
		// and the caller gets null instead of an exception.
		try
		{
			string json = data.ToString();
			return JsonMapper.ToObject<VSCruiseFleetPVEInfo>(json);
		}
		catch (Exception e)
		{
			GameClient.SetRspDataParseError("VSCruiseFleetPVEInfo.Load:", data.ToString(), e.Message, e.StackTrace);
			return null;
		}
	}

	public JSONObject ToJSONObject()
	{
		return JSONObject.Create(JsonMapper.ToJson(this));
	}
}

public class VSCruiseFleetPVEUnitItemInfo
{
	[XmlAttribute]
	public int count = 0;
	[XmlAttribute]
	public int star = 0;
	[XmlAttribute]
	public string unit = string.Empty;
	[XmlAttribute]
	public string prefabUnit = string.Empty;
	[XmlAttribute]
	public int level = 1;

	public VSCruiseFleetPVEUnitItemInfo()
	{
	}
}
