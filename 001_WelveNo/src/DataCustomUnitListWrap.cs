/*
 * Exposes DataCustomUnitList to Lua scripts through the ToLua binding. Register declares the class
 * in a Lua state and maps each Lua-visible name to a static callback. Each callback reads its
 * arguments off the Lua stack, calls the matching instance member and pushes any result back.
 * Every callback returns the number of values it left on the stack, and turns a thrown .NET
 * exception into a Lua error through toluaL_exception. Lua code can reach these members only after
 * Register has run on that state.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public class DataCustomUnitListWrap
{
	/// <summary>
	/// Cached callback delegates, filled on the first Register through the ?? pattern so that later
	/// Register calls, for example on another LuaState, reuse the same delegate objects held by
	/// these static fields.
	/// </summary>
	private static LuaCSFunction tpCheckFunction;
	private static LuaCSFunction checkFunction;
	private static LuaCSFunction taskPullFunction;
	private static LuaCSFunction fillDataFunction;
	private static LuaCSFunction checkDataFunction;
	private static LuaCSFunction asAddFunction;
	private static LuaCSFunction asRemoveFunction;
	private static LuaCSFunction getFunction;
	private static LuaCSFunction lazyPushFunction;
	private static LuaCSFunction addInListFunction;
	private static LuaCSFunction createFunction;
	private static LuaCSFunction toStringFunction;
	private static LuaCSFunction getUnitIdListFunction;
	private static LuaCSFunction setUnitIdListFunction;
	private static LuaCSFunction getDataTargetFunction;
	private static LuaCSFunction getInitFunction;
	private static LuaCSFunction setInitFunction;
	private static LuaCSFunction getCountFunction;

	public static void Register(LuaState L)
	{
		// Every RegFunction and RegVar below attaches to the class opened here, so they must stay
		// between BeginClass and EndClass.
		L.BeginClass(typeof(DataCustomUnitList), typeof(object), null);
		L.RegFunction("TP_Check", tpCheckFunction ?? (tpCheckFunction = TP_Check));
		L.RegFunction("Check", checkFunction ?? (checkFunction = Check));
		L.RegFunction("TaskPull", taskPullFunction ?? (taskPullFunction = TaskPull));
		L.RegFunction("FillData", fillDataFunction ?? (fillDataFunction = FillData));
		L.RegFunction("CheckData", checkDataFunction ?? (checkDataFunction = CheckData));
		L.RegFunction("AS_Add", asAddFunction ?? (asAddFunction = AS_Add));
		L.RegFunction("AS_Remove", asRemoveFunction ?? (asRemoveFunction = AS_Remove));
		L.RegFunction("Get", getFunction ?? (getFunction = Get));
		L.RegFunction("LazyPush", lazyPushFunction ?? (lazyPushFunction = LazyPush));
		L.RegFunction("AddInList", addInListFunction ?? (addInListFunction = AddInList));
		L.RegFunction("New", createFunction ?? (createFunction = _CreateDataCustomUnitList));
		// Maps the Lua __tostring metamethod to ToLua's generic handler, so tostring(obj) in Lua
		// goes through that handler.
		L.RegFunction("__tostring", toStringFunction ?? (toStringFunction = ToLua.op_ToString));
		// RegVar takes a getter and a setter; unitIdList and init get both, so Lua can read and
		// assign them.
		L.RegVar("unitIdList", getUnitIdListFunction ?? (getUnitIdListFunction = get_unitIdList), setUnitIdListFunction ?? (setUnitIdListFunction = set_unitIdList));
		// A null setter makes dataTarget, and count below, read-only from Lua.
		L.RegVar("dataTarget", getDataTargetFunction ?? (getDataTargetFunction = get_dataTarget), null);
		L.RegVar("init", getInitFunction ?? (getInitFunction = get_init), setInitFunction ?? (setInitFunction = set_init));
		L.RegVar("count", getCountFunction ?? (getCountFunction = get_count), null);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int _CreateDataCustomUnitList(IntPtr L)
	{
		int count = 0;
		try
		{
			// Only a call with no arguments builds an object: DataCustomUnitList.New() gives count
			// 0, while DataCustomUnitList:New() passes the class table, gives count 1 and falls
			// through to the error.
			count = LuaDLL.lua_gettop(L);
			if (count == 0)
			{
				DataCustomUnitList obj = new DataCustomUnitList();
				ToLua.PushObject(L, obj);
				return 1;
			}
			// luaL_throw raises a Lua error; its int is returned only to satisfy the callback
			// signature.
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: DataCustomUnitList.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int TP_Check(IntPtr L)
	{
		int result;
		try
		{
			// Exactly one stack slot, the instance itself, is allowed; a missing self or any extra
			// argument raises a Lua error before the instance is touched.
			ToLua.CheckArgsCount(L, 1);
			DataCustomUnitList dataCustomUnitList = (DataCustomUnitList)ToLua.CheckObject<DataCustomUnitList>(L, 1);
			dataCustomUnitList.TP_Check();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int Check(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DataCustomUnitList dataCustomUnitList = (DataCustomUnitList)ToLua.CheckObject<DataCustomUnitList>(L, 1);
			// The flag must be a real Lua boolean; a number or nil in slot 2 raises an error
			// rather than being coerced.
			bool isPull = LuaDLL.luaL_checkboolean(L, 2);
			dataCustomUnitList.Check(isPull);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int TaskPull(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DataCustomUnitList dataCustomUnitList = (DataCustomUnitList)ToLua.CheckObject<DataCustomUnitList>(L, 1);
			WelveNo.CibaRequestTask o = dataCustomUnitList.TaskPull();
			// The returned task is pushed as one value, and returning 1 tells Lua that one result
			// is on the stack.
			ToLua.PushObject(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int FillData(IntPtr L)
	{
		int result;
		try
		{
			// FillData has two overloads, chosen by the runtime type in slot 2, and CibaRequest is
			// tested first. For obj:FillData(json), count is 2, the CibaRequest test fails, the
			// JSONObject test passes, and the second branch runs. Any other count or type reaches
			// the error branch, and self is only validated inside a branch.
			int count = LuaDLL.lua_gettop(L);
			if (count == 2 && TypeChecker.CheckTypes<WelveNo.CibaRequest>(L, 2))
			{
				DataCustomUnitList dataCustomUnitList = (DataCustomUnitList)ToLua.CheckObject<DataCustomUnitList>(L, 1);
				WelveNo.CibaRequest arg0 = (WelveNo.CibaRequest)ToLua.ToObject(L, 2);
				dataCustomUnitList.FillData(arg0);
				result = 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<JSONObject>(L, 2))
			{
				DataCustomUnitList dataCustomUnitList = (DataCustomUnitList)ToLua.CheckObject<DataCustomUnitList>(L, 1);
				JSONObject arg0 = (JSONObject)ToLua.ToObject(L, 2);
				dataCustomUnitList.FillData(arg0);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: DataCustomUnitList.FillData");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int CheckData(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DataCustomUnitList dataCustomUnitList = (DataCustomUnitList)ToLua.CheckObject<DataCustomUnitList>(L, 1);
			// Unlike FillData, only a CibaRequest is accepted here, and CheckObject raises an
			// error for anything else.
			WelveNo.CibaRequest cibaRequest = (WelveNo.CibaRequest)ToLua.CheckObject<WelveNo.CibaRequest>(L, 2);
			dataCustomUnitList.CheckData(cibaRequest);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int AS_Add(IntPtr L)
	{
		int result;
		try
		{
			// Three slots are expected: the instance, the unit, and the JSON data passed along
			// with it.
			ToLua.CheckArgsCount(L, 3);
			DataCustomUnitList dataCustomUnitList = (DataCustomUnitList)ToLua.CheckObject<DataCustomUnitList>(L, 1);
			DataCustomUnit dataCustomUnit = (DataCustomUnit)ToLua.CheckObject<DataCustomUnit>(L, 2);
			JSONObject data = (JSONObject)ToLua.CheckObject<JSONObject>(L, 3);
			dataCustomUnitList.AS_Add(dataCustomUnit, data);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int AS_Remove(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			DataCustomUnitList dataCustomUnitList = (DataCustomUnitList)ToLua.CheckObject<DataCustomUnitList>(L, 1);
			// The non-generic CheckObject with an explicit type is used for the generic list. Slot
			// 2 must therefore hold an object that ToLua accepts as List<DataCustomUnit>.
			List<DataCustomUnit> removeList = (List<DataCustomUnit>)ToLua.CheckObject(L, 2, typeof(List<DataCustomUnit>));
			JSONObject data = (JSONObject)ToLua.CheckObject<JSONObject>(L, 3);
			dataCustomUnitList.AS_Remove(removeList, data);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int Get(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DataCustomUnitList dataCustomUnitList = (DataCustomUnitList)ToLua.CheckObject<DataCustomUnitList>(L, 1);
			// luaL_checknumber yields a double and the cast truncates toward zero, so a Lua value
			// of 2.7 reaches Get as 2. A non-number raises an error.
			int index = (int)LuaDLL.luaL_checknumber(L, 2);
			DataCustomUnit o = dataCustomUnitList.Get(index);
			// Whatever Get returns is pushed as the single result.
			ToLua.PushObject(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int LazyPush(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DataCustomUnitList dataCustomUnitList = (DataCustomUnitList)ToLua.CheckObject<DataCustomUnitList>(L, 1);
			dataCustomUnitList.LazyPush();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int AddInList(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DataCustomUnitList dataCustomUnitList = (DataCustomUnitList)ToLua.CheckObject<DataCustomUnitList>(L, 1);
			DataCustomUnit dataCustomUnit = (DataCustomUnit)ToLua.CheckObject<DataCustomUnit>(L, 2);
			dataCustomUnitList.AddInList(dataCustomUnit);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_unitIdList(IntPtr L)
	{
		// Property callbacks declare obj outside the try and read self with ToObject rather than
		// CheckObject. If self is nil, the cast or member access throws, and the catch can pass
		// obj and a nil-index message to toluaL_exception.
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			DataCustomUnitList dataCustomUnitList = (DataCustomUnitList)obj;
			List<int> o = dataCustomUnitList.unitIdList;
			// The list held by the instance is pushed as a userdata, so Lua sees it as an object
			// rather than a table.
			ToLua.PushSealed(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index unitIdList on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_dataTarget(IntPtr L)
	{
		int result;
		try
		{
			// The instance in slot 1 is never read; the same constant string is pushed on every
			// access, so this getter does not depend on self being valid.
			LuaDLL.lua_pushstring(L, "customUnits");
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_init(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			DataCustomUnitList dataCustomUnitList = (DataCustomUnitList)obj;
			bool ret = dataCustomUnitList.init;
			// Pushed as a Lua boolean so scripts can test it directly in conditions.
			LuaDLL.lua_pushboolean(L, ret);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index init on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_count(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			DataCustomUnitList dataCustomUnitList = (DataCustomUnitList)obj;
			int count = dataCustomUnitList.count;
			// Pushed with lua_pushinteger, so Lua receives an integer rather than a float.
			LuaDLL.lua_pushinteger(L, count);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index count on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_unitIdList(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			DataCustomUnitList dataCustomUnitList = (DataCustomUnitList)obj;
			// The assigned value must pass ToLua's check for a List<int> object. The field is then
			// replaced with that object.
			List<int> unitIdList = (List<int>)ToLua.CheckObject(L, 2, typeof(List<int>));
			dataCustomUnitList.unitIdList = unitIdList;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index unitIdList on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_init(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			DataCustomUnitList dataCustomUnitList = (DataCustomUnitList)obj;
			// Only a Lua boolean is accepted; assigning nil or a number to init raises an error
			// and leaves the field unchanged.
			bool init = LuaDLL.luaL_checkboolean(L, 2);
			dataCustomUnitList.init = init;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index init on a nil value");
		}
		return result;
	}
}
