/*
 * Loads the mission drop table, where each row ties a mission id and difficulty to one reward. It
 * checks the rows once at load and answers reward lookups with a linear scan.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;



[XmlRoot("MissionDropList")]
public class InfoMissionDropList : List<InfoMissionDrop>
{

}

[XmlType("Drop")]
public class InfoMissionDrop
{
    [XmlAttribute]
    public int missionId;

    [XmlAttribute]
    public int diffcult;

    [XmlElement("Reward")]
    public InfoReward reward;

    static private InfoMissionDropList _list = null;

    static public bool Init()
    {
        try
        {
            _list = CibaResourceManager.instance.LoadXmlData<InfoMissionDropList>("Data/Define", "MissionDrop", true);
        }
        catch (Exception ex)
        {
            CibaLog.Error("InfoMissionDrop Init fail: " + ex.Message, ex.StackTrace);
            return false;
        }
        if (_list == null)
        {
            CibaLog.Error("InfoMissionDrop Init fail(null)");
            return false;
        }
        // Problems are only logged. Rows without a reward, or with a class other than Part,
        // Blueprint or PlayerItem, stay in the list, and Init still returns true.
        for(int i = 0; i < _list.Count; ++i)
        {
            if(_list[i].reward == null)
            {
                CibaLog.Error("MissionDrop: 未配置Reward");
                continue;
            }
            if(_list[i].reward.clazz != RewardClazz.Part && _list[i].reward.clazz != RewardClazz.Blueprint && _list[i].reward.clazz != RewardClazz.PlayerItem)
            {
                CibaLog.Error("MissionDrop: Drop类型只能为Part,Blueprint或Item");
            }
        }
        return true;
    }

    static public InfoReward GetReward(int diffcult, int missionId)
    {
        // The first row matching both values wins. No match, or a matching row without a reward,
        // returns null.
        for(int i = 0; i < _list.Count; ++i)
        {
            if(_list[i].diffcult == diffcult && _list[i].missionId == missionId)
            {
                return _list[i].reward;
            }
        }
        return null;
    }
}
