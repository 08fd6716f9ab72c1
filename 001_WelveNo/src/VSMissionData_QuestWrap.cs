/*
 * Lets Lua scripts build a VSMissionData.Quest and read or write its fields through ToLua.
 * Register declares the class to the Lua state, binding New to a constructor callback and each
 * field name to a getter and setter pair, and it must run before any script touches the type.
 * Every callback reads the Quest from Lua stack slot 1, and setters also read the new value from
 * slot 2. Each callback returns how many values it left on the stack, and any exception becomes a
 * Lua error instead of escaping into native code.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds no state of its own; every member is static and works only on the Lua stack it is given.
/// </summary>
public class VSMissionData_QuestWrap
{
	/// <summary>
	/// The registration calls must stay between BeginClass and EndClass, because each entry is
	/// attached to the class that BeginClass opened.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(VSMissionData.Quest), typeof(System.Object), null);
		// Scripts construct a record with Quest.New(); passing any argument makes the constructor
		// callback raise an error.
		L.RegFunction("New", _CreateVSMissionData_Quest);
		// Uses ToLua's shared converter, so tostring() on a Quest in Lua gives the object's C#
		// string form.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar binds a field name to its getter and setter, so reading q.quest1 in Lua runs
		// get_quest1 and writing it runs set_quest1; a field added here needs both callbacks
		// below.
		L.RegVar("quest1", get_quest1, set_quest1);
		L.RegVar("quest2", get_quest2, set_quest2);
		L.RegVar("quest3", get_quest3, set_quest3);
		L.RegVar("questParam1", get_questParam1, set_questParam1);
		L.RegVar("questParam2", get_questParam2, set_questParam2);
		L.RegVar("questParam3", get_questParam3, set_questParam3);
		L.RegVar("missionMode", get_missionMode, set_missionMode);
		L.RegVar("time", get_time, set_time);
		L.RegVar("loseQuest1", get_loseQuest1, set_loseQuest1);
		L.RegVar("loseQuest2", get_loseQuest2, set_loseQuest2);
		L.RegVar("loseQuestParam1", get_loseQuestParam1, set_loseQuestParam1);
		L.RegVar("loseQuestParam2", get_loseQuestParam2, set_loseQuestParam2);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets native Lua code call this static method back under ahead-of-time
	/// compilation; every callback in this class carries it for that reason.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateVSMissionData_Quest(IntPtr L)
	{
		try
		{
			// Quest.New() leaves count at 0, while Quest:New() passes the class table as an
			// argument, which makes count 1 and takes the error branch.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				VSMissionData.Quest obj = new VSMissionData.Quest();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: VSMissionData.Quest.New");
			}
		}
		catch(Exception e)
		{
			// Any exception thrown during construction becomes a Lua error instead of crossing
			// into native code.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_quest1(IntPtr L)
	{
		// Declared outside the try so the catch can pass whatever was read from slot 1 to the
		// error reporter with the nil-value message; it is still null if reading failed.
		object o = null;

		try
		{
			// Slot 1 holds the Quest being indexed, both for reads like q.quest1 and for writes
			// like q.quest1 = v.
			o = ToLua.ToObject(L, 1);
			// A nil receiver gives a null obj, so the field access throws; a value of another type
			// fails the cast; both cases end in the catch.
			VSMissionData.Quest obj = (VSMissionData.Quest)o;
			MissionQuestType ret = obj.quest1;
			// The enum value goes through ToLua's generic Push, so Lua receives an enum value and
			// not a bare number.
			ToLua.Push(L, ret);
			// Returning 1 tells Lua that exactly one value, the field, is on the stack as the
			// result.
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index quest1 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_quest2(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSMissionData.Quest obj = (VSMissionData.Quest)o;
			MissionQuestType ret = obj.quest2;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index quest2 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_quest3(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSMissionData.Quest obj = (VSMissionData.Quest)o;
			MissionQuestType ret = obj.quest3;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index quest3 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_questParam1(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSMissionData.Quest obj = (VSMissionData.Quest)o;
			int ret = obj.questParam1;
			// The int is pushed as a Lua integer, so a stored 5 reads back as 5.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index questParam1 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_questParam2(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSMissionData.Quest obj = (VSMissionData.Quest)o;
			int ret = obj.questParam2;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index questParam2 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_questParam3(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSMissionData.Quest obj = (VSMissionData.Quest)o;
			int ret = obj.questParam3;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index questParam3 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_missionMode(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSMissionData.Quest obj = (VSMissionData.Quest)o;
			// Unlike the numeric and enum fields, missionMode is a string and reaches Lua as a Lua
			// string.
			string ret = obj.missionMode;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index missionMode on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_time(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSMissionData.Quest obj = (VSMissionData.Quest)o;
			int ret = obj.time;
			// time is held as an int, so scripts only ever read whole values back from it.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index time on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_loseQuest1(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSMissionData.Quest obj = (VSMissionData.Quest)o;
			// Lose conditions use their own enum, MissionLoseQuestType, separate from the type
			// used by the win goals.
			MissionLoseQuestType ret = obj.loseQuest1;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index loseQuest1 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_loseQuest2(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSMissionData.Quest obj = (VSMissionData.Quest)o;
			MissionLoseQuestType ret = obj.loseQuest2;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index loseQuest2 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_loseQuestParam1(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSMissionData.Quest obj = (VSMissionData.Quest)o;
			int ret = obj.loseQuestParam1;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index loseQuestParam1 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_loseQuestParam2(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSMissionData.Quest obj = (VSMissionData.Quest)o;
			int ret = obj.loseQuestParam2;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index loseQuestParam2 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_quest1(IntPtr L)
	{
		object o = null;

		try
		{
			// For a field write Lua passes the Quest in slot 1 and the new value in slot 2.
			o = ToLua.ToObject(L, 1);
			VSMissionData.Quest obj = (VSMissionData.Quest)o;
			// CheckObject requires slot 2 to hold a MissionQuestType and raises an error
			// otherwise, before the field is touched.
			MissionQuestType arg0 = (MissionQuestType)ToLua.CheckObject(L, 2, typeof(MissionQuestType));
			obj.quest1 = arg0;
			// Returning 0 tells Lua the assignment leaves no results on the stack.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index quest1 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_quest2(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSMissionData.Quest obj = (VSMissionData.Quest)o;
			MissionQuestType arg0 = (MissionQuestType)ToLua.CheckObject(L, 2, typeof(MissionQuestType));
			obj.quest2 = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index quest2 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_quest3(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSMissionData.Quest obj = (VSMissionData.Quest)o;
			MissionQuestType arg0 = (MissionQuestType)ToLua.CheckObject(L, 2, typeof(MissionQuestType));
			obj.quest3 = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index quest3 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_questParam1(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSMissionData.Quest obj = (VSMissionData.Quest)o;
			// luaL_checknumber raises a Lua error unless slot 2 is a number or a numeric string
			// such as "7"; the double is then cast to int, which truncates toward zero, so 3.9
			// stores 3 and -2.5 stores -2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.questParam1 = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index questParam1 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_questParam2(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSMissionData.Quest obj = (VSMissionData.Quest)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.questParam2 = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index questParam2 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_questParam3(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSMissionData.Quest obj = (VSMissionData.Quest)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.questParam3 = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index questParam3 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_missionMode(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSMissionData.Quest obj = (VSMissionData.Quest)o;
			// CheckString validates slot 2 before missionMode is assigned, so a rejected value
			// leaves the old mode in place.
			string arg0 = ToLua.CheckString(L, 2);
			obj.missionMode = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index missionMode on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_time(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSMissionData.Quest obj = (VSMissionData.Quest)o;
			// Same truncation as the quest parameters: assigning 90.5 stores a time of 90.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.time = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index time on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_loseQuest1(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSMissionData.Quest obj = (VSMissionData.Quest)o;
			// The check is against MissionLoseQuestType, the lose condition enum, and not the
			// MissionQuestType used by the win goals.
			MissionLoseQuestType arg0 = (MissionLoseQuestType)ToLua.CheckObject(L, 2, typeof(MissionLoseQuestType));
			obj.loseQuest1 = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index loseQuest1 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_loseQuest2(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSMissionData.Quest obj = (VSMissionData.Quest)o;
			MissionLoseQuestType arg0 = (MissionLoseQuestType)ToLua.CheckObject(L, 2, typeof(MissionLoseQuestType));
			obj.loseQuest2 = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index loseQuest2 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_loseQuestParam1(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSMissionData.Quest obj = (VSMissionData.Quest)o;
			// Lose parameters are truncated the same way, so 1.99 stores 1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.loseQuestParam1 = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index loseQuestParam1 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_loseQuestParam2(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSMissionData.Quest obj = (VSMissionData.Quest)o;
			// As in every setter, a failed check leaves the field unchanged, because the
			// assignment comes only after the check.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.loseQuestParam2 = arg0;
			return 0;
		}
		catch(Exception e)
		{
			// The message names the field, so the script error shows which member failed.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index loseQuestParam2 on a nil value");
		}
	}
}
