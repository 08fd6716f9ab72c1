/*
 * Describes tasks read by XmlSerializer from Data/Define/Task. Each task has a type, a total
 * schedule count, an icon, one refresh controller and any number of reward controllers taken from
 * repeated RewardController elements.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

[XmlRoot("TaskList")]
public class TaskList : List<InfoTask> {}

[XmlType("Task")]
public class InfoTask
{
	[XmlAttribute]
	public string name;

	[XmlAttribute]
	public TaskType taskType;

	[XmlAttribute]
	public int scheduleTotal;

	[XmlAttribute]
	public string icon;


	[XmlElement("RefreshController")]
	public InfoControllerParam infoRefreshController;

	[XmlElement("RewardController")]
	public InfoControllerParam[] infoRewardControllers;

	[XmlIgnore]
	public static TaskList taskList;


	//==========================================================

	public static void Init()
	{
		// Loads only once; later calls keep the loaded list.
		if(taskList != null)
			return;

		taskList = CibaResourceManager.instance.LoadXmlData<TaskList>("Data/Define", "Task", true);	
	}
}
