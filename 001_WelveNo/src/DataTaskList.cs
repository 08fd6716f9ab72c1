/*
 * XML-serializable list of task records, looked up by name with create-on-miss.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRoot("TaskRecordList")]
public class DataTaskList
{
    public const string filename = "TaskRecord";

    [XmlElement("TaskRecord")]
	public List<DataTaskRecord> taskList = new List<DataTaskRecord>();

	public DataTaskList()
	{
	}

	public DataTaskRecord Get(string name)
	{
		DataTaskRecord record = taskList.Find((DataTaskRecord x) => x.name == name);
		// A miss appends a new record, so repeated calls with one name share one object.
		if (record == null)
		{
			record = new DataTaskRecord(name);
			taskList.Add(record);
		}
		return record;
	}

	public void Check()
	{
	}
}
