/*
 * Binds the fleet config type to Lua. Register builds the class table and attaches a creator, a
 * JSON loader and saver, a __tostring hook and a getter/setter pair for each of four fields. Every
 * callback follows the native Lua calling convention: it reads arguments by stack index and
 * returns how many values it pushed. Instance callbacks expect the object itself at index 1, so
 * scripts reach them with colon syntax or as property access. No exception leaves a callback,
 * because each one catches everything and returns the result of toluaL_exception.
 */
using System;
using LuaInterface;
using UnityEngine;

public class VSCruiseFleetPVEInfoWrap
{
	/// <summary>
	/// Each delegate is created on the first Register call and reused afterwards, and the static
	/// field keeps it referenced for as long as Lua may call it.
	/// </summary>
	static LuaCSFunction loadFunction;
	static LuaCSFunction toJSONObjectFunction;
	static LuaCSFunction newFunction;
	static LuaCSFunction toStringFunction;
	static LuaCSFunction getUnitItemsFunction;
	static LuaCSFunction setUnitItemsFunction;
	static LuaCSFunction getNameKeyFunction;
	static LuaCSFunction setNameKeyFunction;
	static LuaCSFunction getFactionFunction;
	static LuaCSFunction setFactionFunction;
	static LuaCSFunction getMFLevelFunction;
	static LuaCSFunction setMFLevelFunction;

	public VSCruiseFleetPVEInfoWrap()
	{
	}

	/// <summary>
	/// Because of the ?? pattern, a later Register, for example on a fresh LuaState, reuses the
	/// delegates cached in the fields above instead of allocating new ones.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(VSCruiseFleetPVEInfo), typeof(object), null);
		L.RegFunction("Load", loadFunction ?? (loadFunction = Load));
		L.RegFunction("ToJSONObject", toJSONObjectFunction ?? (toJSONObjectFunction = ToJSONObject));
		L.RegFunction("New", newFunction ?? (newFunction = _CreateVSCruiseFleetPVEInfo));
		// __tostring is the Lua metamethod used by tostring and print; here it goes to ToLua's
		// shared op_ToString.
		L.RegFunction("__tostring", toStringFunction ?? (toStringFunction = ToLua.op_ToString));
		// Each RegVar pairs a getter and a setter under the field name, so reading fleet.unitItems
		// in Lua runs get_unitItems and assigning it runs set_unitItems.
		L.RegVar("unitItems", getUnitItemsFunction ?? (getUnitItemsFunction = get_unitItems), setUnitItemsFunction ?? (setUnitItemsFunction = set_unitItems));
		L.RegVar("nameKey", getNameKeyFunction ?? (getNameKeyFunction = get_nameKey), setNameKeyFunction ?? (setNameKeyFunction = set_nameKey));
		L.RegVar("faction", getFactionFunction ?? (getFactionFunction = get_faction), setFactionFunction ?? (setFactionFunction = set_faction));
		L.RegVar("MFLevel", getMFLevelFunction ?? (getMFLevelFunction = get_MFLevel), setMFLevelFunction ?? (setMFLevelFunction = set_MFLevel));
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateVSCruiseFleetPVEInfo(IntPtr L)
	{
		try
		{
			// lua_gettop gives the argument count, and only a bare New() with zero arguments
			// succeeds; calling it as a method passes the class table as an argument, so count
			// becomes 1 and the error branch runs.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				VSCruiseFleetPVEInfo obj = new VSCruiseFleetPVEInfo();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: VSCruiseFleetPVEInfo.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Load(IntPtr L)
	{
		try
		{
			// Exactly one argument is needed; CheckObject rejects anything that is not a
			// JSONObject before the static Load runs.
			ToLua.CheckArgsCount(L, 1);
			JSONObject arg0 = (JSONObject)ToLua.CheckObject<JSONObject>(L, 1);
			VSCruiseFleetPVEInfo o = VSCruiseFleetPVEInfo.Load(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ToJSONObject(IntPtr L)
	{
		try
		{
			// Index 1 is the instance, so fleet:ToJSONObject() passes with one argument, while a
			// call with no self fails the count check.
			ToLua.CheckArgsCount(L, 1);
			VSCruiseFleetPVEInfo obj = (VSCruiseFleetPVEInfo)ToLua.CheckObject<VSCruiseFleetPVEInfo>(L, 1);
			JSONObject o = obj.ToJSONObject();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_unitItems(IntPtr L)
	{
		// o is declared before try so the catch can pass on whatever was read from index 1, which
		// is null when self was nil, together with the nil-index message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// A value of another type at index 1 makes this cast throw, and a nil there makes the
			// field read below throw; both paths end in the catch.
			VSCruiseFleetPVEInfo obj = (VSCruiseFleetPVEInfo)o;
			System.Collections.Generic.List<VSCruiseFleetPVEUnitItemInfo> ret = obj.unitItems;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index unitItems on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_nameKey(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSCruiseFleetPVEInfo obj = (VSCruiseFleetPVEInfo)o;
			string ret = obj.nameKey;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index nameKey on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_faction(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSCruiseFleetPVEInfo obj = (VSCruiseFleetPVEInfo)o;
			int ret = obj.faction;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index faction on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_MFLevel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSCruiseFleetPVEInfo obj = (VSCruiseFleetPVEInfo)o;
			int ret = obj.MFLevel;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index MFLevel on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_unitItems(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSCruiseFleetPVEInfo obj = (VSCruiseFleetPVEInfo)o;
			// The value must be a List of unit entries; the setter stores the reference it is
			// given, replacing the whole previous list, not merging into it.
			System.Collections.Generic.List<VSCruiseFleetPVEUnitItemInfo> arg0 = (System.Collections.Generic.List<VSCruiseFleetPVEUnitItemInfo>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<VSCruiseFleetPVEUnitItemInfo>));
			obj.unitItems = arg0;
			// Setters leave nothing on the stack, so they return 0.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index unitItems on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_nameKey(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSCruiseFleetPVEInfo obj = (VSCruiseFleetPVEInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.nameKey = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index nameKey on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_faction(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSCruiseFleetPVEInfo obj = (VSCruiseFleetPVEInfo)o;
			// luaL_checknumber raises an error for a non-number and otherwise yields a double; the
			// int cast drops any fraction toward zero, so 2.9 becomes 2 and -1.5 becomes -1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.faction = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index faction on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_MFLevel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSCruiseFleetPVEInfo obj = (VSCruiseFleetPVEInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.MFLevel = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index MFLevel on a nil value");
		}
	}
}
