/*
 * Exposes DataShopRecordList to Lua scripts through ToLua so scripts can create instances, call
 * methods on them, and read or write a few fields. Register binds each Lua-visible name to one of
 * the static callbacks below. Each callback reads its arguments from the Lua stack, with the
 * instance at index 1, and calls the matching C# member. It then pushes any result and returns how
 * many values it pushed. Every callback catches exceptions and passes them to toluaL_exception, so
 * a C# failure reaches the script as a Lua error.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class DataShopRecordListWrap
{
	/// <summary>
	/// Must run inside a BeginClass/EndClass pair; every RegFunction and RegVar between them
	/// attaches to the DataShopRecordList class table. A RegVar with a null setter, such as dirname
	/// or dataTarget, can be read from Lua but not assigned.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(DataShopRecordList), typeof(System.Object), null);
		L.RegFunction("FillDataFromRsp", FillDataFromRsp);
		L.RegFunction("LocalSave", LocalSave);
		L.RegFunction("LoadLocal", LoadLocal);
		L.RegFunction("DP_Save", DP_Save);
		L.RegFunction("LazyPush", LazyPush);
		L.RegFunction("Get", Get);
		L.RegFunction("New", _CreateDataShopRecordList);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("init", get_init, set_init);
		L.RegVar("dirname", get_dirname, null);
		L.RegVar("dataTarget", get_dataTarget, null);
		L.EndClass();
	}

	/// <summary>
	/// Backs the Lua "New" call, and only an empty argument list is accepted.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int _CreateDataShopRecordList(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				DataShopRecordList obj = new DataShopRecordList();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Any arguments at all, such as New(5), end here as a Lua error rather than being
				// ignored.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: DataShopRecordList.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns 0 because FillDataFromRsp pushes nothing; CheckArgsCount rejects any call that does
	/// not have exactly the instance plus one request argument.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int FillDataFromRsp(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DataShopRecordList obj = (DataShopRecordList)ToLua.CheckObject<DataShopRecordList>(L, 1);
			WelveNo.CibaRequest arg0 = (WelveNo.CibaRequest)ToLua.CheckObject<WelveNo.CibaRequest>(L, 2);
			obj.FillDataFromRsp(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int LocalSave(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DataShopRecordList obj = (DataShopRecordList)ToLua.CheckObject<DataShopRecordList>(L, 1);
			DataShopRecord arg0 = (DataShopRecord)ToLua.CheckObject<DataShopRecord>(L, 2);
			obj.LocalSave(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int LoadLocal(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DataShopRecordList obj = (DataShopRecordList)ToLua.CheckObject<DataShopRecordList>(L, 1);
			obj.LoadLocal();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// DP_Save is overloaded, so the callback picks the C# overload from the Lua types of arguments
	/// 2 and 3, not from the count alone.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int DP_Save(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The list form is tested first; the single-record form is tried only when argument 2
			// is not a List<DataShopRecord>. With 3 stack slots, a record and a JSONObject take
			// the second branch, and any other combination throws.
			if (count == 3 && TypeChecker.CheckTypes<List<DataShopRecord>, JSONObject>(L, 2))
			{
				DataShopRecordList obj = (DataShopRecordList)ToLua.CheckObject<DataShopRecordList>(L, 1);
				List<DataShopRecord> arg0 = (List<DataShopRecord>)ToLua.ToObject(L, 2);
				JSONObject arg1 = (JSONObject)ToLua.ToObject(L, 3);
				obj.DP_Save(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<DataShopRecord, JSONObject>(L, 2))
			{
				DataShopRecordList obj = (DataShopRecordList)ToLua.CheckObject<DataShopRecordList>(L, 1);
				DataShopRecord arg0 = (DataShopRecord)ToLua.ToObject(L, 2);
				JSONObject arg1 = (JSONObject)ToLua.ToObject(L, 3);
				obj.DP_Save(arg0, arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: DataShopRecordList.DP_Save");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int LazyPush(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DataShopRecordList obj = (DataShopRecordList)ToLua.CheckObject<DataShopRecordList>(L, 1);
			obj.LazyPush();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Expects four stack slots: the instance, a string, a boolean and a number, and pushes the
	/// returned record as the single result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int Get(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			DataShopRecordList obj = (DataShopRecordList)ToLua.CheckObject<DataShopRecordList>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
			// The Lua number is cast to int, which truncates toward zero, so 2.7 arrives as 2 and
			// -1.5 as -1.
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
			DataShopRecord o = obj.Get(arg0, arg1, arg2);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Uses ToObject rather than CheckObject, so a nil self is not rejected up front. Instead the
	/// field read throws, and o plus the message are handed to toluaL_exception to report the nil
	/// index.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_init(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DataShopRecordList obj = (DataShopRecordList)o;
			bool ret = obj.init;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index init on a nil value");
		}
	}

	/// <summary>
	/// dirname is read from the class, not from an instance, so nothing on the stack is inspected.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_dirname(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, DataShopRecordList.dirname);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_dataTarget(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, DataShopRecordList.dataTarget);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Argument 2 must be a Lua boolean; luaL_checkboolean raises an error for other types before
	/// the field is changed.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_init(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DataShopRecordList obj = (DataShopRecordList)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.init = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index init on a nil value");
		}
	}
}
