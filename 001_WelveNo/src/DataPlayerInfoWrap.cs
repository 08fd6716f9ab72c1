using System;
using LuaInterface;

public class DataPlayerInfoWrap
{
	/// <summary>
	/// Binds DataPlayerInfo into the Lua state. Lua can reach a wrapper below only under the name
	/// bound here, so any wrapper missing from this list is never called from scripts. All
	/// registrations must sit between BeginClass and EndClass.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Declares the exposed class with object as its base, so Lua sees no members inherited
		// from another wrapped type.
		L.BeginClass(typeof(DataPlayerInfo), typeof(object));
		L.RegFunction("FillDataFromRsp", FillDataFromRsp);
		L.RegFunction("Check", Check);
		L.RegFunction("AS_FuelCost", AS_FuelCost);
		L.RegFunction("AS_FuelAdd", AS_FuelAdd);
		L.RegFunction("AS_FuelRefresh", AS_FuelRefresh);
		L.RegFunction("Refresh", Refresh);
		L.RegFunction("GetFuelAddLeftTime", GetFuelAddLeftTime);
		L.RegFunction("GetFuelAddLeftRate", GetFuelAddLeftRate);
		// Lua scripts construct instances through New, which maps to the zero-argument constructor
		// wrapper below.
		L.RegFunction("New", _CreateDataPlayerInfo);
		// Lua's tostring on an instance goes through ToLua's shared string conversion.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a getter with a setter, so a Lua assignment such as obj.maxFuel = 10
		// writes straight through to the C# member.
		L.RegVar("maxFuel", get_maxFuel, set_maxFuel);
		L.RegVar("partCapacity", get_partCapacity, set_partCapacity);
		L.RegVar("customUnitCapacity", get_customUnitCapacity, set_customUnitCapacity);
		L.RegVar("fuel", get_fuel, set_fuel);
		L.RegVar("fuelRefreshTime", get_fuelRefreshTime, set_fuelRefreshTime);
		L.RegVar("dailyQuestTime", get_dailyQuestTime, set_dailyQuestTime);
		// A null setter leaves filename and dataTarget read-only from Lua; their getters push
		// fixed strings.
		L.RegVar("filename", get_filename, null);
		L.RegVar("dataTarget", get_dataTarget, null);
		L.RegVar("init", get_init, set_init);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateDataPlayerInfo(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			if (count == 0)
			{
				DataPlayerInfo o = new DataPlayerInfo();
				ToLua.PushObject(L, o);
				return 1;
			}
			// luaL_throw raises the Lua error; its return value is handed back only to satisfy the
			// int signature.
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: DataPlayerInfo.New");
		}
		catch (Exception e)
		{
			// Any exception from the constructor becomes a Lua error instead of propagating as a
			// C# exception out of the native callback.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FillDataFromRsp(IntPtr L)
	{
		try
		{
			// The count includes the instance itself at index 1. A Lua call
			// obj:FillDataFromRsp(req) therefore supplies exactly two values, and a missing or
			// extra argument fails here.
			ToLua.CheckArgsCount(L, 2);
			DataPlayerInfo dataPlayerInfo = (DataPlayerInfo)ToLua.CheckObject<DataPlayerInfo>(L, 1);
			// CheckObject raises a Lua error if the second value is not a CibaRequest.
			WelveNo.CibaRequest req = (WelveNo.CibaRequest)ToLua.CheckObject<WelveNo.CibaRequest>(L, 2);
			dataPlayerInfo.FillDataFromRsp(req);
			// Returns 0 because nothing is pushed back to Lua.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Check(IntPtr L)
	{
		try
		{
			// The single slot is the instance, so Check is called with no further arguments from
			// Lua.
			ToLua.CheckArgsCount(L, 1);
			DataPlayerInfo dataPlayerInfo = (DataPlayerInfo)ToLua.CheckObject<DataPlayerInfo>(L, 1);
			dataPlayerInfo.Check();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AS_FuelCost(IntPtr L)
	{
		try
		{
			// The three slots are the instance, the cost and the attribute object. The boolean
			// result is pushed as the one return value.
			ToLua.CheckArgsCount(L, 3);
			DataPlayerInfo dataPlayerInfo = (DataPlayerInfo)ToLua.CheckObject<DataPlayerInfo>(L, 1);
			// Lua numbers arrive as doubles, and the cast drops the fraction toward zero: 3.7
			// becomes 3 and -2.5 becomes -2.
			int cost = (int)LuaDLL.luaL_checknumber(L, 2);
			JSONObject attribute = (JSONObject)ToLua.CheckObject<JSONObject>(L, 3);
			bool o = dataPlayerInfo.AS_FuelCost(cost, attribute);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AS_FuelAdd(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			DataPlayerInfo dataPlayerInfo = (DataPlayerInfo)ToLua.CheckObject<DataPlayerInfo>(L, 1);
			// The same truncation applies here, so a fuel amount of 5.9 reaches AS_FuelAdd as 5.
			int fuel = (int)LuaDLL.luaL_checknumber(L, 2);
			JSONObject attribute = (JSONObject)ToLua.CheckObject<JSONObject>(L, 3);
			bool o = dataPlayerInfo.AS_FuelAdd(fuel, attribute);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AS_FuelRefresh(IntPtr L)
	{
		try
		{
			// The four slots, counting the instance, are fuel, the refresh time and the attribute
			// object.
			ToLua.CheckArgsCount(L, 4);
			DataPlayerInfo dataPlayerInfo = (DataPlayerInfo)ToLua.CheckObject<DataPlayerInfo>(L, 1);
			int fuel = (int)LuaDLL.luaL_checknumber(L, 2);
			// StackTraits reads the DateTime from slot 3 in ToLua's representation and raises a
			// Lua error if that slot holds something else.
			DateTime fuelRefreshTime = StackTraits<DateTime>.Check(L, 3);
			JSONObject attribute = (JSONObject)ToLua.CheckObject<JSONObject>(L, 4);
			bool o = dataPlayerInfo.AS_FuelRefresh(fuel, fuelRefreshTime, attribute);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Refresh(IntPtr L)
	{
		try
		{
			// Refresh takes only the instance and returns nothing to Lua.
			ToLua.CheckArgsCount(L, 1);
			DataPlayerInfo dataPlayerInfo = (DataPlayerInfo)ToLua.CheckObject<DataPlayerInfo>(L, 1);
			dataPlayerInfo.Refresh();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetFuelAddLeftTime(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DataPlayerInfo dataPlayerInfo = (DataPlayerInfo)ToLua.CheckObject<DataPlayerInfo>(L, 1);
			// The returned C# string goes back to Lua as a Lua string.
			string o = dataPlayerInfo.GetFuelAddLeftTime();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetFuelAddLeftRate(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DataPlayerInfo dataPlayerInfo = (DataPlayerInfo)ToLua.CheckObject<DataPlayerInfo>(L, 1);
			// The float result is widened to a Lua number when pushed.
			float o = dataPlayerInfo.GetFuelAddLeftRate();
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_maxFuel(IntPtr L)
	{
		// obj is declared outside try so the catch can pass on whatever was read. It stays null
		// when slot 1 held nil or reading it failed.
		object obj = null;
		try
		{
			// ToObject does no type check. A value of the wrong type fails at the cast below, a
			// nil instance fails at the member read, and both land in the catch.
			obj = ToLua.ToObject(L, 1);
			DataPlayerInfo dataPlayerInfo = (DataPlayerInfo)obj;
			int value = dataPlayerInfo.maxFuel;
			LuaDLL.lua_pushinteger(L, value);
			return 1;
		}
		catch (Exception e)
		{
			// Passing obj together with the message lets the handler report a nil-index error when
			// the instance was nil.
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index maxFuel on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_partCapacity(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			DataPlayerInfo dataPlayerInfo = (DataPlayerInfo)obj;
			int value = dataPlayerInfo.partCapacity;
			LuaDLL.lua_pushinteger(L, value);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index partCapacity on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_customUnitCapacity(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			DataPlayerInfo dataPlayerInfo = (DataPlayerInfo)obj;
			int value = dataPlayerInfo.customUnitCapacity;
			LuaDLL.lua_pushinteger(L, value);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index customUnitCapacity on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_fuel(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			DataPlayerInfo dataPlayerInfo = (DataPlayerInfo)obj;
			// Integer members are pushed with lua_pushinteger, so Lua receives a whole number.
			int value = dataPlayerInfo.fuel;
			LuaDLL.lua_pushinteger(L, value);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fuel on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_fuelRefreshTime(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			DataPlayerInfo dataPlayerInfo = (DataPlayerInfo)obj;
			// DateTime members are pushed through ToLua's value conversion rather than as a plain
			// number. The matching setters read them back through StackTraits.
			DateTime value = dataPlayerInfo.fuelRefreshTime;
			ToLua.PushValue(L, value);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fuelRefreshTime on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_dailyQuestTime(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			DataPlayerInfo dataPlayerInfo = (DataPlayerInfo)obj;
			DateTime value = dataPlayerInfo.dailyQuestTime;
			ToLua.PushValue(L, value);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index dailyQuestTime on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_filename(IntPtr L)
	{
		// Neither fixed-string getter reads slot 1, so each returns the same string whatever
		// instance, or nil, it is called on.
		try
		{
			LuaDLL.lua_pushstring(L, "PlayerInfo");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_dataTarget(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, "playerInfo");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_init(IntPtr L)
	{
		object obj = null;
		try
		{
			// The boolean getter follows the same pattern as the integer getters, with the same
			// nil and wrong-type handling.
			obj = ToLua.ToObject(L, 1);
			DataPlayerInfo dataPlayerInfo = (DataPlayerInfo)obj;
			bool init = dataPlayerInfo.init;
			LuaDLL.lua_pushboolean(L, init);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index init on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_maxFuel(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			DataPlayerInfo dataPlayerInfo = (DataPlayerInfo)obj;
			// Setters take the new value from slot 2, slot 1 being the instance. The same
			// truncation to int applies, so setting 99.9 stores 99.
			int maxFuel = (int)LuaDLL.luaL_checknumber(L, 2);
			// The write goes directly to the member with no range check here, so any int,
			// including negatives, is accepted at this layer.
			dataPlayerInfo.maxFuel = maxFuel;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index maxFuel on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_partCapacity(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			DataPlayerInfo dataPlayerInfo = (DataPlayerInfo)obj;
			int partCapacity = (int)LuaDLL.luaL_checknumber(L, 2);
			dataPlayerInfo.partCapacity = partCapacity;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index partCapacity on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_customUnitCapacity(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			DataPlayerInfo dataPlayerInfo = (DataPlayerInfo)obj;
			int customUnitCapacity = (int)LuaDLL.luaL_checknumber(L, 2);
			dataPlayerInfo.customUnitCapacity = customUnitCapacity;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index customUnitCapacity on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_fuel(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			DataPlayerInfo dataPlayerInfo = (DataPlayerInfo)obj;
			// fuel is stored as given, independent of maxFuel; this wrapper does not compare the
			// two.
			int fuel = (int)LuaDLL.luaL_checknumber(L, 2);
			dataPlayerInfo.fuel = fuel;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fuel on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_fuelRefreshTime(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			DataPlayerInfo dataPlayerInfo = (DataPlayerInfo)obj;
			// The DateTime setters raise a Lua error through StackTraits if slot 2 does not hold a
			// DateTime. That error is caught below and reported with the same nil-index message
			// path.
			DateTime fuelRefreshTime = StackTraits<DateTime>.Check(L, 2);
			dataPlayerInfo.fuelRefreshTime = fuelRefreshTime;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index fuelRefreshTime on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_dailyQuestTime(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			DataPlayerInfo dataPlayerInfo = (DataPlayerInfo)obj;
			DateTime dailyQuestTime = StackTraits<DateTime>.Check(L, 2);
			dataPlayerInfo.dailyQuestTime = dailyQuestTime;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index dailyQuestTime on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_init(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			DataPlayerInfo dataPlayerInfo = (DataPlayerInfo)obj;
			// luaL_checkboolean reads slot 2 as the boolean to store.
			bool init = LuaDLL.luaL_checkboolean(L, 2);
			dataPlayerInfo.init = init;
			return 0;
		}
		catch (Exception e)
		{
			// As with the other setters, a nil instance surfaces here as the nil-index message for
			// init.
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index init on a nil value");
		}
	}
}
