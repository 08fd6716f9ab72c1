/*
 * Binds a single fleet unit entry to Lua. Scripts get a zero-argument constructor, a __tostring
 * hook and getter/setter pairs for two string fields and three integer fields. Getters read the
 * object at stack index 1 and push one value. Setters read the new value at index 2, assign it and
 * push nothing. Every exception is caught and passed to toluaL_exception, so no .NET exception
 * crosses into Lua.
 */
using System;
using LuaInterface;
using UnityEngine;

public class VSCruiseFleetPVEUnitItemInfoWrap
{
	/// <summary>
	/// These fields cache the delegates so that each is built once, on the first Register, and
	/// stays referenced for as long as Lua may call it.
	/// </summary>
	static LuaCSFunction newFunction;
	static LuaCSFunction toStringFunction;
	static LuaCSFunction getUnitFunction;
	static LuaCSFunction setUnitFunction;
	static LuaCSFunction getPrefabUnitFunction;
	static LuaCSFunction setPrefabUnitFunction;
	static LuaCSFunction getCountFunction;
	static LuaCSFunction setCountFunction;
	static LuaCSFunction getLevelFunction;
	static LuaCSFunction setLevelFunction;
	static LuaCSFunction getStarFunction;
	static LuaCSFunction setStarFunction;

	public VSCruiseFleetPVEUnitItemInfoWrap()
	{
	}

	/// <summary>
	/// BeginClass names object as the base, so Lua sees no inherited members beyond what is
	/// registered between BeginClass and EndClass.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(VSCruiseFleetPVEUnitItemInfo), typeof(object), null);
		L.RegFunction("New", newFunction ?? (newFunction = _CreateVSCruiseFleetPVEUnitItemInfo));
		L.RegFunction("__tostring", toStringFunction ?? (toStringFunction = ToLua.op_ToString));
		// Reading entry.unit from Lua runs get_unit and assigning it runs set_unit; the other four
		// RegVar lines follow the same pattern.
		L.RegVar("unit", getUnitFunction ?? (getUnitFunction = get_unit), setUnitFunction ?? (setUnitFunction = set_unit));
		L.RegVar("prefabUnit", getPrefabUnitFunction ?? (getPrefabUnitFunction = get_prefabUnit), setPrefabUnitFunction ?? (setPrefabUnitFunction = set_prefabUnit));
		L.RegVar("count", getCountFunction ?? (getCountFunction = get_count), setCountFunction ?? (setCountFunction = set_count));
		L.RegVar("level", getLevelFunction ?? (getLevelFunction = get_level), setLevelFunction ?? (setLevelFunction = set_level));
		L.RegVar("star", getStarFunction ?? (getStarFunction = get_star), setStarFunction ?? (setStarFunction = set_star));
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateVSCruiseFleetPVEUnitItemInfo(IntPtr L)
	{
		try
		{
			// Any argument at all, including the class table passed by colon syntax, makes the
			// count nonzero and triggers the constructor error.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				VSCruiseFleetPVEUnitItemInfo obj = new VSCruiseFleetPVEUnitItemInfo();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: VSCruiseFleetPVEUnitItemInfo.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_unit(IntPtr L)
	{
		// Kept outside try so the catch still knows whether self was nil when the failure
		// happened.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// A non-entry value at index 1 fails this cast, and a nil one fails on the field read;
			// either way control goes to the catch.
			VSCruiseFleetPVEUnitItemInfo obj = (VSCruiseFleetPVEUnitItemInfo)o;
			string ret = obj.unit;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index unit on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_prefabUnit(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSCruiseFleetPVEUnitItemInfo obj = (VSCruiseFleetPVEUnitItemInfo)o;
			string ret = obj.prefabUnit;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index prefabUnit on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_count(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSCruiseFleetPVEUnitItemInfo obj = (VSCruiseFleetPVEUnitItemInfo)o;
			// count, level and star are ints and go to Lua as integers, one value each, hence
			// return 1.
			int ret = obj.count;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index count on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_level(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSCruiseFleetPVEUnitItemInfo obj = (VSCruiseFleetPVEUnitItemInfo)o;
			int ret = obj.level;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index level on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_star(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSCruiseFleetPVEUnitItemInfo obj = (VSCruiseFleetPVEUnitItemInfo)o;
			int ret = obj.star;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index star on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_unit(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSCruiseFleetPVEUnitItemInfo obj = (VSCruiseFleetPVEUnitItemInfo)o;
			// CheckString requires a string at index 2; the entry's previous value is overwritten
			// with no check against other entries.
			string arg0 = ToLua.CheckString(L, 2);
			obj.unit = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index unit on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_prefabUnit(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSCruiseFleetPVEUnitItemInfo obj = (VSCruiseFleetPVEUnitItemInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.prefabUnit = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index prefabUnit on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_count(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSCruiseFleetPVEUnitItemInfo obj = (VSCruiseFleetPVEUnitItemInfo)o;
			// The number is read as a double and cast, so a fractional count such as 3.7 is stored
			// as 3 and a negative one such as -0.5 as 0; no range check follows.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.count = arg0;
			// Returning 0 tells Lua the assignment produced no values.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index count on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_level(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSCruiseFleetPVEUnitItemInfo obj = (VSCruiseFleetPVEUnitItemInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.level = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index level on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_star(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSCruiseFleetPVEUnitItemInfo obj = (VSCruiseFleetPVEUnitItemInfo)o;
			// The star setter truncates the same way as count and level, and stores any integer,
			// including zero or a negative value.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.star = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index star on a nil value");
		}
	}
}
