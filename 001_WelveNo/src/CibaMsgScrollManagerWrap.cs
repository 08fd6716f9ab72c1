/*
 * Exposes CibaMsgScrollManager to Lua through ToLua. Register declares the class as a
 * MonoBehaviour subclass and maps its three methods, equality, string conversion and the
 * showDuration field to the static callbacks below. Each callback checks its Lua arguments, calls
 * the C# member, pushes any result and returns how many values it pushed. Exceptions are turned
 * into Lua errors instead of leaving the callback.
 */
using System;
using LuaInterface;

public class CibaMsgScrollManagerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(CibaMsgScrollManager), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("ShowSceneMsgWithKey", ShowSceneMsgWithKey);
		L.RegFunction("ShowMsg", ShowMsg);
		L.RegFunction("Show", Show);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("showDuration", get_showDuration, set_showDuration);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ShowSceneMsgWithKey(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string key = ToLua.CheckString(L, 1);
			CibaMsgScrollManager.ShowSceneMsgWithKey(key);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ShowMsg(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string text = ToLua.CheckString(L, 1);
			CibaMsgScrollManager.ShowMsg(text);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Show(IntPtr L)
	{
		try
		{
			// Takes two arguments because Show is an instance method: the manager comes first, as
			// from a colon call in Lua, and the text second.
			ToLua.CheckArgsCount(L, 2);
			CibaMsgScrollManager obj = (CibaMsgScrollManager)ToLua.CheckObject<CibaMsgScrollManager>(L, 1);
			string text = ToLua.CheckString(L, 2);
			obj.Show(text);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object left = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object right = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Uses UnityEngine.Object equality, so a destroyed object compares equal to nil.
			bool result = left == right;
			LuaDLL.lua_pushboolean(L, result);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_showDuration(IntPtr L)
	{
		object o = null;

		try
		{
			// Index 1 is the object being read. If it is nil, obj is null, and the exception that
			// follows is reported with the nil-access message below.
			o = ToLua.ToObject(L, 1);
			CibaMsgScrollManager obj = (CibaMsgScrollManager)o;
			float value = obj.showDuration;
			LuaDLL.lua_pushnumber(L, value);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index showDuration on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_showDuration(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CibaMsgScrollManager obj = (CibaMsgScrollManager)o;
			// A value at index 2 that is not a number is rejected by luaL_checknumber, so the
			// field is left unchanged.
			float value = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.showDuration = value;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index showDuration on a nil value");
		}
	}
}
