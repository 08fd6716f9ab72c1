/*
 * Loads two lists of major quests from separate XML files, one of mission quests and one of
 * base-level quests, and finds entries in them by linear scan. Init must succeed before TP_Check
 * or the lookups, which read the static lists directly.
 */
using UnityEngine;

using System;
using System.Xml.Serialization;


[XmlRootAttribute("MajorQuestList")]
public class InfoMajorQuestList : System.Collections.Generic.List<InfoQuest>
{
    static InfoMajorQuestList _mission;
    static InfoMajorQuestList _baseLevel;

    public static bool Init()
    {
        try
        {
            _mission = CibaResourceManager.instance.LoadXmlData<InfoMajorQuestList>("Data/Define", "MajorQuestMission");
            _baseLevel = CibaResourceManager.instance.LoadXmlData<InfoMajorQuestList>("Data/Define", "MajorQuestBaseLevel");
        }
        catch (Exception e)
        {
            CibaLog.Error("InfoMajorQuestList Init fail: " + e.Message, e.StackTrace); return false;
        }
        // Empty lists pass; only null results fail.
        if ((_mission == null) || (_baseLevel == null))
        {
            CibaLog.Error("InfoMajorQuestList Init fail(null)"); return false;
        }
        return true;
    }

    public static void TP_Check()
    {
        _mission.ForEach(m => m.TP_Check());
        _baseLevel.ForEach(m => m.TP_Check());
    }

    /// <summary>
    /// Returns the first Mission-type entry with this difficulty and mission id, or null.
    /// </summary>
    public static InfoQuest GetMission(int diffcult, int missionId)
    {
        for(int i = 0; i < _mission.Count; i++)
        {
            if (_mission[i].quest == QuestType.Mission
                && _mission[i].diffcult == diffcult && _mission[i].missionId == missionId)
            {
                return _mission[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first PlayerBaseLevel entry whose paramInt equals baseLevel, or null.
    /// </summary>
    public static InfoQuest GetBaseLevel(int baseLevel)
    {
        for (int i = 0; i < _baseLevel.Count; i++)
        {
            if (_baseLevel[i].quest == QuestType.PlayerBaseLevel
                && _baseLevel[i].paramInt == baseLevel)
            {
                return _baseLevel[i];
            }
        }
        return null;
    }
}
