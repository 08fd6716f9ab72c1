/*
 * Base for mission events. By default no hook does anything, no quest test passes and the boss
 * count is zero.
 */
using UnityEngine;

public abstract class MissionEvent
{
    protected MissionEvent() { }

    public virtual void OnStart(VSMissionData.Mission mission, string paramStr)
    {
    }

    public virtual void OnUpdate()
    {
    }

    public virtual bool QuestCompleteTest(MissionQuestType questType, int param)
    {
        return false;
    }

    public virtual int GetBossCount()
    {
        return 0;
    }
}
