/*
 * Bridges Lua scripts to the InfoFaction record type through ToLua. Register is called once with a
 * LuaState and binds a constructor, a static Init that returns a boolean, a __tostring handler and
 * one getter/setter pair per field, including the static factions dictionary. Every callback
 * follows the same stack contract: the receiver arrives in slot 1, a new value in slot 2, and the
 * return value is the count of results pushed back. Any .NET exception raised while reading,
 * casting or assigning is caught and turned into a Lua error rather than escaping into native
 * code.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Holds no state; every member is a static callback that exists only to be registered with a
/// LuaState.
/// </summary>
public class InfoFactionWrap
{
	/// <summary>
	/// Must run before any script touches InfoFaction: BeginClass opens the class table, the
	/// RegFunction and RegVar calls fill it, and EndClass closes it, so every registration has to
	/// sit between the two.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Registers InfoFaction with System.Object as its base, so Lua sees no wrapped parent
		// class whose members it would inherit.
		L.BeginClass(typeof(InfoFaction), typeof(System.Object));
		L.RegFunction("Init", Init);
		L.RegFunction("New", _CreateInfoFaction);
		// Reuses ToLua's generic string conversion, so tostring(faction) in Lua yields whatever
		// InfoFaction's ToString returns.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Each RegVar pairs a getter and a setter under one key, so faction.name reads through
		// get_name and faction.name = x writes through set_name.
		L.RegVar("name", get_name, set_name);
		L.RegVar("faction", get_faction, set_faction);
		L.RegVar("capitalPlanetId", get_capitalPlanetId, set_capitalPlanetId);
		L.RegVar("mainColorStr", get_mainColorStr, set_mainColorStr);
		L.RegVar("defaultPartLooks", get_defaultPartLooks, set_defaultPartLooks);
		L.RegVar("style", get_style, set_style);
		L.RegVar("highlightColorStr", get_highlightColorStr, set_highlightColorStr);
		L.RegVar("lightColorStr", get_lightColorStr, set_lightColorStr);
		L.RegVar("focusColorStr", get_focusColorStr, set_focusColorStr);
		L.RegVar("focusLightColorStr", get_focusLightColorStr, set_focusLightColorStr);
		L.RegVar("focusHighlightColorStr", get_focusHighlightColorStr, set_focusHighlightColorStr);
		L.RegVar("secondColorStr", get_secondColorStr, set_secondColorStr);
		L.RegVar("mainColor", get_mainColor, set_mainColor);
		L.RegVar("highlightColor", get_highlightColor, set_highlightColor);
		L.RegVar("lightColor", get_lightColor, set_lightColor);
		L.RegVar("secondColor", get_secondColor, set_secondColor);
		L.RegVar("focusColor", get_focusColor, set_focusColor);
		L.RegVar("focusHighlightColor", get_focusHighlightColor, set_focusHighlightColor);
		L.RegVar("focusLightColor", get_focusLightColor, set_focusLightColor);
		// Registered like the instance fields, but its getter and setter ignore slot 1 and work on
		// the static InfoFaction.factions instead.
		L.RegVar("factions", get_factions, set_factions);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets this static method be handed to native Lua as a LuaCSFunction under
	/// ahead-of-time compilation, where native code must call back into managed code.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int _CreateInfoFaction(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of values on the stack, which for a freshly called
			// function equals the number of arguments passed.
			int count = LuaDLL.lua_gettop(L);

			
			// Only the argument-free form is supported: InfoFaction.New() creates an object, while
			// InfoFaction.New(1) or any other call with arguments reaches the error branch.
			if(count == 0)
			{
				InfoFaction obj = new InfoFaction();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// luaL_throw raises a Lua error, so this return exists only to satisfy the int
				// signature.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: InfoFaction.New");
			}
		}
		catch(Exception e)
		{
			// Converts a .NET failure inside the constructor into a Lua error instead of letting
			// it unwind through native code.
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int Init(IntPtr L)
	{
		try
		{
			// Demands exactly zero arguments; calling InfoFaction:Init() with a colon passes the
			// class table as an argument and fails this check.
			ToLua.CheckArgsCount(L, 0);
			// Forwards to the static InfoFaction.Init and hands its boolean outcome back to the
			// script as a Lua boolean.
			System.Boolean o = InfoFaction.Init();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_name(IntPtr L)
	{
		// Declared outside the try so the catch block can hand the receiver, or null if none was
		// found, to toluaL_exception along with a message naming the field.
		object o = null;

		try
		{
			// Slot 1 holds the receiver, the value on which the script wrote faction.name.
			o = ToLua.ToObject(L, 1);
			// If slot 1 held nil, obj is null and reading obj.name throws, which the catch below
			// reports; a receiver of another type makes this cast throw instead.
			InfoFaction obj = (InfoFaction)o;
			System.String ret = obj.name;
			// Returning 1 tells Lua that one value, the name string, was pushed as the result.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			// The same message pattern repeats in every accessor, each naming its own field so a
			// script error points at the field it tried to use.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index name on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_faction(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			System.Int32 ret = obj.faction;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index faction on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_capitalPlanetId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			System.UInt64 ret = obj.capitalPlanetId;
			// Pushed as a ToLua 64-bit integer rather than a plain Lua number, because a double
			// cannot hold every UInt64 exactly; 9007199254740993, which is 2^53 plus 1, would come
			// back as 9007199254740992.
			LuaDLL.tolua_pushuint64(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index capitalPlanetId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_mainColorStr(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			System.String ret = obj.mainColorStr;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mainColorStr on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_defaultPartLooks(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			System.Int32 ret = obj.defaultPartLooks;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defaultPartLooks on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_style(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			Style ret = obj.style;
			// The Style value goes through ToLua's generic Push, which picks a Lua representation
			// from the value's runtime type instead of a primitive push.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index style on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_highlightColorStr(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			System.String ret = obj.highlightColorStr;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index highlightColorStr on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_lightColorStr(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			System.String ret = obj.lightColorStr;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lightColorStr on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_focusColorStr(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			System.String ret = obj.focusColorStr;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index focusColorStr on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_focusLightColorStr(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			System.String ret = obj.focusLightColorStr;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index focusLightColorStr on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_focusHighlightColorStr(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			System.String ret = obj.focusHighlightColorStr;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index focusHighlightColorStr on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_secondColorStr(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			System.String ret = obj.secondColorStr;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index secondColorStr on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_mainColor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			UnityEngine.Color ret = obj.mainColor;
			// Colours are pushed through ToLua's Color overload, so scripts receive a Color value;
			// mainColor and mainColorStr are read independently here and nothing in this getter
			// converts one into the other.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mainColor on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_highlightColor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			UnityEngine.Color ret = obj.highlightColor;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index highlightColor on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_lightColor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			UnityEngine.Color ret = obj.lightColor;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lightColor on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_secondColor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			UnityEngine.Color ret = obj.secondColor;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index secondColor on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_focusColor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			UnityEngine.Color ret = obj.focusColor;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index focusColor on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_focusHighlightColor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			UnityEngine.Color ret = obj.focusHighlightColor;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index focusHighlightColor on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_focusLightColor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			UnityEngine.Color ret = obj.focusLightColor;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index focusLightColor on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_factions(IntPtr L)
	{
		try
		{
			// Pushes the shared dictionary object itself, not a copy, so scripts that add or
			// remove entries through the returned value change InfoFaction.factions directly.
			ToLua.PushSealed(L, InfoFaction.factions);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_name(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			// CheckString reads slot 2 and raises a Lua error when it is not a usable string;
			// setters push nothing, which is why they return 0.
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.name = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index name on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_faction(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			// Lua numbers are doubles, so the cast truncates toward zero: 3.7 becomes 3 and -2.9
			// becomes -2. Values beyond the Int32 range give an unspecified result under C#'s
			// default unchecked conversion.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.faction = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index faction on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_capitalPlanetId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			// Read through ToLua's 64-bit check so values above 2^53 keep every digit; the cast
			// makes the UInt64 type explicit.
			System.UInt64 arg0 = (System.UInt64)LuaDLL.tolua_checkuint64(L, 2);
			obj.capitalPlanetId = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index capitalPlanetId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_mainColorStr(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.mainColorStr = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mainColorStr on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_defaultPartLooks(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			// Truncated the same way as faction: 4.9 stores 4.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.defaultPartLooks = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defaultPartLooks on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_style(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			// CheckObject verifies slot 2 against the Style type before the cast; a value of
			// another type raises a Lua error before the field is changed.
			Style arg0 = (Style)ToLua.CheckObject(L, 2, typeof(Style));
			obj.style = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index style on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_highlightColorStr(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.highlightColorStr = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index highlightColorStr on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_lightColorStr(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			// Assigning a colour string changes only this field; the matching Color field, here
			// lightColor, is not touched by this wrapper.
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.lightColorStr = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lightColorStr on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_focusColorStr(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.focusColorStr = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index focusColorStr on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_focusLightColorStr(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.focusLightColorStr = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index focusLightColorStr on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_focusHighlightColorStr(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.focusHighlightColorStr = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index focusHighlightColorStr on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_secondColorStr(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.secondColorStr = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index secondColorStr on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_mainColor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			// ToColor converts slot 2 to a UnityEngine.Color; as with the string setters, only
			// this one field is assigned and mainColorStr is left as it was.
			UnityEngine.Color arg0 = ToLua.ToColor(L, 2);
			obj.mainColor = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mainColor on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_highlightColor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			UnityEngine.Color arg0 = ToLua.ToColor(L, 2);
			obj.highlightColor = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index highlightColor on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_lightColor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			UnityEngine.Color arg0 = ToLua.ToColor(L, 2);
			obj.lightColor = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lightColor on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_secondColor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			UnityEngine.Color arg0 = ToLua.ToColor(L, 2);
			obj.secondColor = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index secondColor on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_focusColor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			UnityEngine.Color arg0 = ToLua.ToColor(L, 2);
			obj.focusColor = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index focusColor on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_focusHighlightColor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			UnityEngine.Color arg0 = ToLua.ToColor(L, 2);
			obj.focusHighlightColor = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index focusHighlightColor on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_focusLightColor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoFaction obj = (InfoFaction)o;
			UnityEngine.Color arg0 = ToLua.ToColor(L, 2);
			obj.focusLightColor = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index focusLightColor on a nil value");
		}
	}

	/// <summary>
	/// Replaces the whole static dictionary rather than merging entries; Lua references obtained
	/// earlier through get_factions keep pointing at the previous dictionary.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_factions(IntPtr L)
	{
		try
		{
			// Slot 2 carries the new value even for this static field; CheckObject rejects
			// anything that is not a Dictionary<int,InfoFaction> before the assignment.
			Dictionary<int,InfoFaction> arg0 = (Dictionary<int,InfoFaction>)ToLua.CheckObject(L, 2, typeof(Dictionary<int,InfoFaction>));
			InfoFaction.factions = arg0;
			return 0;
		}
		catch(Exception e)
		{
			// There is no receiver to report here, so the plain exception overload is used, as in
			// get_factions.
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
