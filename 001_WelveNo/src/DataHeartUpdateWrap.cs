/*
 * Binds DataHeartUpdate to Lua in the same ToLua pattern: Register declares an OnHeart method, a
 * parameterless New, and read/write integer fields newMailCount and pvpDefenceNoticeCount. Each
 * callback reads from the Lua stack, calls the C# member, pushes at most one integer and routes
 * exceptions to toluaL_exception.
 */
using System;
using LuaInterface;

public class DataHeartUpdateWrap
{
    public static void Register(LuaState L)
	{
		L.BeginClass(typeof(DataHeartUpdate), typeof(System.Object));
		L.RegFunction("OnHeart", new LuaCSFunction(DataHeartUpdateWrap.OnHeart));
		// New accepts only zero arguments; anything else raises the ctor error below.
		L.RegFunction("New", new LuaCSFunction(DataHeartUpdateWrap._CreateDataHeartUpdate));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("newMailCount", new LuaCSFunction(DataHeartUpdateWrap.get_newMailCount), new LuaCSFunction(DataHeartUpdateWrap.set_newMailCount));
		L.RegVar("pvpDefenceNoticeCount", new LuaCSFunction(DataHeartUpdateWrap.get_pvpDefenceNoticeCount), new LuaCSFunction(DataHeartUpdateWrap.set_pvpDefenceNoticeCount));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateDataHeartUpdate(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				DataHeartUpdate obj = new DataHeartUpdate();
				ToLua.PushObject(L, obj);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: DataHeartUpdate.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnHeart(IntPtr L)
	{
		try
		{
			// Exactly two values are expected: the instance and a WelveNo.CibaRequest, each
			// type-checked by CheckObject at its index.
			ToLua.CheckArgsCount(L, 2);
			DataHeartUpdate obj = (DataHeartUpdate)ToLua.CheckObject<DataHeartUpdate>(L, 1);
			WelveNo.CibaRequest arg0 = (WelveNo.CibaRequest)ToLua.CheckObject<WelveNo.CibaRequest>(L, 2);
			obj.OnHeart(arg0);
			// Nothing is pushed, so Lua gets no return value from OnHeart.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_newMailCount(IntPtr L)
	{
		object obj = null;

		try
		{
			// ToObject does no type check; a nil self reaches the field read as null, and the
			// catch reports it with the nil-index message.
			obj = ToLua.ToObject(L, 1);
			DataHeartUpdate o = (DataHeartUpdate)obj;
			System.Int32 ret = o.newMailCount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index newMailCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_pvpDefenceNoticeCount(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			DataHeartUpdate o = (DataHeartUpdate)obj;
			System.Int32 ret = o.pvpDefenceNoticeCount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index pvpDefenceNoticeCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_newMailCount(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			DataHeartUpdate o = (DataHeartUpdate)obj;
			// luaL_checknumber rejects non-numbers; the cast truncates, so 4.9 stores 4.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			o.newMailCount = arg0;
			// Setters push no result and return 0.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index newMailCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_pvpDefenceNoticeCount(IntPtr L)
	{
		object obj = null;

		try
		{
			// Same nil handling as the getters: obj stays available to the catch for the error
			// report.
			obj = ToLua.ToObject(L, 1);
			DataHeartUpdate o = (DataHeartUpdate)obj;
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			o.pvpDefenceNoticeCount = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index pvpDefenceNoticeCount on a nil value");
		}
	}
}
