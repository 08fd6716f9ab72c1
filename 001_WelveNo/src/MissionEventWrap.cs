/*
 * Exposes MissionEvent to Lua as a class whose script-visible base is plain object. Register binds
 * four instance methods and tostring to the static callbacks below. Each callback checks its
 * argument count, takes the MissionEvent from stack index 1, calls through and pushes any result.
 * QuestCompleteTest takes its goal as a MissionQuestType value, the form in which
 * MissionQuestTypeWrap's table hands those values to scripts.
 */
using System;
using LuaInterface;

public class MissionEventWrap
{
	static LuaCSFunction _m0;
	static LuaCSFunction _m1;
	static LuaCSFunction _m2;
	static LuaCSFunction _m3;
	static LuaCSFunction op_ToString0;

	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(MissionEvent), typeof(System.Object));
		_m0 = OnStart;
		_m1 = OnUpdate;
		_m2 = QuestCompleteTest;
		_m3 = GetBossCount;
		op_ToString0 = LuaInterface.ToLua.op_ToString;
		L.RegFunction("OnStart", _m0);
		L.RegFunction("OnUpdate", _m1);
		L.RegFunction("QuestCompleteTest", _m2);
		L.RegFunction("GetBossCount", _m3);
		L.RegFunction("__tostring", op_ToString0);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnStart(IntPtr L)
	{
		try
		{
			// Exactly three slots are expected: the MissionEvent, a VSMissionData.Mission and a
			// string, in that order; any other count raises a Lua error.
			ToLua.CheckArgsCount(L, 3);
			MissionEvent obj = (MissionEvent)ToLua.CheckObject(L, 1, typeof(MissionEvent));
			VSMissionData.Mission arg0 = (VSMissionData.Mission)ToLua.CheckObject(L, 2, typeof(VSMissionData.Mission));
			string arg1 = ToLua.CheckString(L, 3);
			obj.OnStart(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnUpdate(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MissionEvent obj = (MissionEvent)ToLua.CheckObject(L, 1, typeof(MissionEvent));
			obj.OnUpdate();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int QuestCompleteTest(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			MissionEvent obj = (MissionEvent)ToLua.CheckObject(L, 1, typeof(MissionEvent));
			// The goal is checked as a MissionQuestType object, so it is taken from the enum
			// table, such as MissionQuestType.WinInTime.
			MissionQuestType arg0 = (MissionQuestType)ToLua.CheckObject(L, 2, typeof(MissionQuestType));
			// The count is truncated toward zero, so 4.8 becomes 4.
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			bool o = obj.QuestCompleteTest(arg0, arg1);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetBossCount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MissionEvent obj = (MissionEvent)ToLua.CheckObject(L, 1, typeof(MissionEvent));
			int o = obj.GetBossCount();
			// Pushed as a Lua integer, giving one result.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
