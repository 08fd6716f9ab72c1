/*
 * Per-task XML record: a name and two integer counters stored as attributes, plus a nested Fields
 * element.
 */
using System.Xml.Serialization;

[XmlRoot("TaskRecord")]
public class DataTaskRecord
{
	[XmlAttribute]
    public string name = string.Empty;

	[XmlAttribute]
	public int schedule;

	[XmlAttribute]
	public int finishCount;
	
	[XmlElement("Fields")]
    public DataFields dataFields = new DataFields();

    public DataTaskRecord()
	{
	}

	public DataTaskRecord(string name)
	{
		this.name = name;
	}
}
