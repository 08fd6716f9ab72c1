
/// <summary>
/// Holds the base level major quest, a DataQuestBase marked major with a DtrlMajorQuestBaseLevel
/// controller. LoadFromState splits the MajorQuestBaseLevel state as id, progress and claimed,
/// looks up the info by id, and returns false after an exception or when no info matches.
/// </summary>
public class DataMajorQuestBaseLevel : DataQuestBase
{
	public DataMajorQuestBaseLevel()
	{
		this.isMajor = true;
		this.dtrl = new DtrlMajorQuestBaseLevel(this);
	}


	public const string stateMajorQuest = "MajorQuestBaseLevel";
	public bool LoadFromState()
	{
		try{
			DataPlayerState state = WorldData.states.Get(stateMajorQuest);
			string[] args = state.valueStr.Split(',');
			int id = CibaStrReader.ReadInt(args[0], 0);
			this.progress = CibaStrReader.ReadInt(args[1], 0);
			this.claimed = CibaStrReader.ReadBool(args[2], false);
			this.info = InfoMajorQuestList.GetBaseLevel(id);
		}catch(System.Exception e)
		{
			CibaLog.Error("DataMajorQuestBaseLevel.LoadFromState" + e.Message, e.StackTrace);
			return false;
		}
		if(info == null)
		{
			CibaLog.Error("DataMajorQuestBaseLevel.LoadFromState: info == null");
			return false;
		}
		return true;
	}
	
}
