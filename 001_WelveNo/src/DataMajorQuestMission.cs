
/// <summary>
/// Holds the mission major quest, a DataQuestBase marked major with a DtrlMajorQuestMission
/// controller. LoadFromState splits the MajorQuestMission state as two ids, progress and claimed,
/// fetches the info by both ids, and returns false after an exception or when that info is null.
/// </summary>
public class DataMajorQuestMission : DataQuestBase
{
	public DataMajorQuestMission()
	{
		this.isMajor = true;
		this.dtrl = new DtrlMajorQuestMission(this);
	}

	public const string stateMajorQuest = "MajorQuestMission";
	public bool LoadFromState()
	{
		try{
			DataPlayerState state = WorldData.states.Get(stateMajorQuest);
			string[] args = state.valueStr.Split(',');
			int id1 = CibaStrReader.ReadInt(args[0], 0);
			int id2 = CibaStrReader.ReadInt(args[1], 0);
			this.progress = CibaStrReader.ReadInt(args[2], 0);
			this.claimed = CibaStrReader.ReadBool(args[3], false);
			this.info = InfoMajorQuestList.GetMission(id1, id2);
		}catch(System.Exception e)
		{
			CibaLog.Error("DataMajorQuestMission.LoadFromState" + e.Message, e.StackTrace);
			return false;
		}
		if(info == null)
		{
			CibaLog.Error("DataMajorQuestMission.LoadFromState: info == null");
			return false;
		}
		return true;
	}
	
}
