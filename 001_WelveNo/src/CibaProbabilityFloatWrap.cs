/*
 * Exposes CibaProbabilityFloat to Lua through ToLua as a plain object class. Register maps Test
 * and each static helper to a callback that reads its arguments from the Lua stack, calls the C#
 * method and pushes the result. Callbacks for methods with optional parameters branch on the stack
 * size from lua_gettop and supply the C# defaults themselves, raising a Lua error for any other
 * count. Every exception is turned into a Lua error.
 */
using System;
using LuaInterface;

public class CibaProbabilityFloatWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(CibaProbabilityFloat), typeof(object), null);
		L.RegFunction("New", New);
		L.RegFunction("Create", Create);
		L.RegFunction("Test", Test);
		L.RegFunction("FastNew", FastNew);
		L.RegFunction("FastTest", FastTest);
		L.RegFunction("FastNewAndTest", FastNewAndTest);
		// The constructor callback is registered under the name New as well as the factory
		// callback above.
		L.RegFunction("New", _CreateCibaProbabilityFloat);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateCibaProbabilityFloat(IntPtr L)
	{
		try
		{
			// With no arguments this uses the plain constructor, which leaves the probability at
			// 0, while New with no arguments sets it to 1.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				CibaProbabilityFloat obj = new CibaProbabilityFloat();
				ToLua.PushObject(L, obj);
				return 1;
			}

			// Any arguments are passed on unchanged to the New callback, which checks how many
			// there are.
			return New(L);
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int New(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// No arguments gives probability 1, matching the C# default; a single number is used
			// as given.
			if (count == 0)
			{
				CibaProbabilityFloat result = CibaProbabilityFloat.New(1f);
				ToLua.PushObject(L, result);
				return 1;
			}
			else if (count == 1)
			{
				float value = (float)LuaDLL.luaL_checknumber(L, 1);
				CibaProbabilityFloat result = CibaProbabilityFloat.New(value);
				ToLua.PushObject(L, result);
				return 1;
			}

			// Two or more arguments end here as a Lua error.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: CibaProbabilityFloat.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Create(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				// Handles arguments the same way as New; only the C# factory that is called
				// differs.
				CibaProbabilityFloat result = CibaProbabilityFloat.Create(1f);
				ToLua.PushObject(L, result);
				return 1;
			}
			else if (count == 1)
			{
				float value = (float)LuaDLL.luaL_checknumber(L, 1);
				CibaProbabilityFloat result = CibaProbabilityFloat.Create(value);
				ToLua.PushObject(L, result);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: CibaProbabilityFloat.Create");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Test(IntPtr L)
	{
		try
		{
			// The object comes first, as from a colon call, and the draw to compare comes second.
			ToLua.CheckArgsCount(L, 2);
			CibaProbabilityFloat obj = (CibaProbabilityFloat)ToLua.CheckObject<CibaProbabilityFloat>(L, 1);
			float randomV = (float)LuaDLL.luaL_checknumber(L, 2);
			bool result = obj.Test(randomV);
			LuaDLL.lua_pushboolean(L, result);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int FastNew(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				// Handles arguments the same way as New, with 1 as the default probability.
				CibaProbabilityFloat result = CibaProbabilityFloat.FastNew(1f);
				ToLua.PushObject(L, result);
				return 1;
			}
			else if (count == 1)
			{
				float value = (float)LuaDLL.luaL_checknumber(L, 1);
				CibaProbabilityFloat result = CibaProbabilityFloat.FastNew(value);
				ToLua.PushObject(L, result);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: CibaProbabilityFloat.FastNew");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int FastTest(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// Exactly one number is needed; the draw is made on the C# side.
			float value = (float)LuaDLL.luaL_checknumber(L, 1);
			bool result = CibaProbabilityFloat.FastTest(value);
			LuaDLL.lua_pushboolean(L, result);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int FastNewAndTest(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// One argument tests against a draw in [0, 1) by passing baser 1. A second argument
			// sets baser, so (30, 100) passes when the scaled draw is below 30.
			if (count == 1)
			{
				float value = (float)LuaDLL.luaL_checknumber(L, 1);
				bool result = CibaProbabilityFloat.FastNewAndTest(value, 1f);
				LuaDLL.lua_pushboolean(L, result);
				return 1;
			}
			else if (count == 2)
			{
				float value = (float)LuaDLL.luaL_checknumber(L, 1);
				float baser = (float)LuaDLL.luaL_checknumber(L, 2);
				bool result = CibaProbabilityFloat.FastNewAndTest(value, baser);
				LuaDLL.lua_pushboolean(L, result);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: CibaProbabilityFloat.FastNewAndTest");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
