/*
 * Keeps named string key/value pairs. WriteXml writes the name and then each pair as attributes,
 * and Set stores value.ToString(), replacing any existing key.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

[Serializable]
[XmlRoot("DataFields")]
public class DataFields : Param
{	
	public DataFields()
	{
	}

	public override void WriteXml(XmlWriter writer)
	{
		writer.WriteAttributeString("name", name);

		foreach (var pair in this)
		{
			writer.WriteAttributeString(pair.Key, pair.Value);
		}
	}

	public void Set(string name, object value)
	{
		if (ContainsKey(name))
		{
			this[name] = value.ToString();
		}
		else
		{
			Add(name, value.ToString());
		}
	}
}
