/*
 * Hands the mission event hooks to a Lua script. The constructor loads MissionEvent/<clazz>.lua,
 * creates a Lua object for that class, and looks up its four hook functions. Each override calls
 * the matching function with the table as its first argument.
 */
using UnityEngine;

public class MELua : MissionEvent
{
	public MELua(string clazz)
    {
        luaMgr = CibaLua.CibaLuaManager.instance;

		luaMgr.DoFile("MissionEvent/"+clazz+".lua");

        this.clazz = clazz;
        this.tableObject = CibaLua.CibaLuaManager.instance.CreateLuaObject(clazz);

        // If the Lua object is not created, all four function fields stay null, so every hook
        // falls back to its default.
        if (tableObject != null)
        {
            funcOnStart = tableObject.GetLuaFunction("OnStart");
            funcOnUpdate = tableObject.GetLuaFunction("OnUpdate");
            funcQuestCompleteTest = tableObject.GetLuaFunction("QuestCompleteTest");
            funcGetBossCount = tableObject.GetLuaFunction("GetBossCount");
        }
    }

    public override void OnStart(VSMissionData.Mission mission, string paramStr)
    {
        if (funcOnStart != null)
        {
            funcOnStart.Call(tableObject, mission, paramStr);
        }
    }

    public override void OnUpdate()
    {
        if (funcOnUpdate != null)
        {
            funcOnUpdate.Call(tableObject);
        }
    }

    public override bool QuestCompleteTest(MissionQuestType questType, int param)
    {
        // The short-circuit stops a missing script function from being invoked, and the result is
        // then false.
        return funcQuestCompleteTest != null && funcQuestCompleteTest.Invoke<LuaInterface.LuaTable, MissionQuestType, int, bool>(tableObject, questType, param);
    }

    public override int GetBossCount()
    {
        if (funcGetBossCount != null)
        {
            return funcGetBossCount.Invoke<LuaInterface.LuaTable, int>(tableObject);
        }
        // Zero is returned when the script defines no GetBossCount.
        return 0;
    }

    string clazz = string.Empty;

    CibaLua.CibaLuaManager luaMgr;
    LuaInterface.LuaTable tableObject;
    LuaInterface.LuaFunction funcOnStart;
    LuaInterface.LuaFunction funcOnUpdate;
    LuaInterface.LuaFunction funcQuestCompleteTest;
    LuaInterface.LuaFunction funcGetBossCount;
}
