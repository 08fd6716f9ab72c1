/// <summary>
/// Exposes DataFleetInUse to Lua scripts through the ToLua binding layer. Register builds the Lua
/// class table, and each private static callback reads its arguments from the Lua stack, calls the
/// matching instance method or field, and pushes any result back. Stack slot 1 always holds the
/// instance, and methods check the exact argument count before reading any argument. Every callback
/// catches C# exceptions and turns them into Lua errors through toluaL_exception. Fields are
/// exposed read-only: each RegVar passes a getter and a null setter.
/// </summary>
public class DataFleetInUseWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Opens the class table for DataFleetInUse with object as its base type; every RegFunction
		// and RegVar call after it attaches to this table, so EndClass must stay last.
		L.BeginClass(typeof(DataFleetInUse), typeof(object), null);
		L.RegFunction("FillDataFromRsp", DataFleetInUseWrap.FillDataFromRsp);
		L.RegFunction("DP_Save", DataFleetInUseWrap.DP_Save);
		L.RegFunction("LazyPush", DataFleetInUseWrap.LazyPush);
		L.RegFunction("GetTurret", DataFleetInUseWrap.GetTurret);
		L.RegFunction("GetSkill", DataFleetInUseWrap.GetSkill);
		L.RegFunction("GetUnit", DataFleetInUseWrap.GetUnit);
		L.RegFunction("GetUnitIds", DataFleetInUseWrap.GetUnitIds);
		L.RegFunction("GetUnitNames", DataFleetInUseWrap.GetUnitNames);
		L.RegFunction("GetCustomUnitIds", DataFleetInUseWrap.GetCustomUnitIds);
		L.RegFunction("GetCustomUnitPartIds", DataFleetInUseWrap.GetCustomUnitPartIds);
		L.RegFunction("SetSkillInUse", DataFleetInUseWrap.SetSkillInUse);
		L.RegFunction("SetTurretInUse", DataFleetInUseWrap.SetTurretInUse);
		L.RegFunction("SetUnitInUse", DataFleetInUseWrap.SetUnitInUse);
		L.RegFunction("SetCustomUnitInUse", DataFleetInUseWrap.SetCustomUnitInUse);
		L.RegFunction("IsUnitInUse", DataFleetInUseWrap.IsUnitInUse);
		L.RegFunction("IsSkillInUse", DataFleetInUseWrap.IsSkillInUse);
		L.RegFunction("IsTurretInUse", DataFleetInUseWrap.IsTurretInUse);
		L.RegFunction("IsCustomUnitInUse", DataFleetInUseWrap.IsCustomUnitInUse);
		L.RegFunction("Check", DataFleetInUseWrap.Check);
		// Lua constructs instances through DataFleetInUse.New, which is routed to the
		// zero-argument constructor wrapper below.
		L.RegFunction("New", DataFleetInUseWrap._CreateDataFleetInUse);
		// Lua's __tostring metamethod is delegated to ToLua's generic op_ToString, so
		// tostring(obj) needs no wrapper of its own.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// A null setter makes dataTarget and the fields below read-only from Lua; assigning to
		// them has no registered handler here.
		L.RegVar("dataTarget", DataFleetInUseWrap.get_dataTarget, null);
		L.RegVar("skill", DataFleetInUseWrap.get_skill, null);
		L.RegVar("turret", DataFleetInUseWrap.get_turret, null);
		L.RegVar("units", DataFleetInUseWrap.get_units, null);
		L.RegVar("customUnits", DataFleetInUseWrap.get_customUnits, null);
		L.RegVar("init", DataFleetInUseWrap.get_init, null);
		L.RegVar("dirty", DataFleetInUseWrap.get_dirty, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateDataFleetInUse(System.IntPtr L)
	{
		int result;
		try
		{
			// lua_gettop counts the values passed from Lua; only a call with no arguments builds
			// an object, so DataFleetInUse.New() succeeds while DataFleetInUse.New(1) reaches the
			// throw branch.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			if (count == 0)
			{
				DataFleetInUse o = new DataFleetInUse();
				// The new instance is pushed as the single return value, which is why result is 1.
				LuaInterface.ToLua.PushObject(L, o);
				result = 1;
			}
			else
			{
				// Any argument count other than zero is rejected with a Lua error naming the
				// constructor.
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: DataFleetInUse.New");
			}
		}
		catch (System.Exception e)
		{
			// Catching here makes a constructor failure surface in Lua as an error instead of
			// leaving the callback as a C# exception.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int FillDataFromRsp(System.IntPtr L)
	{
		int result;
		try
		{
			// Exactly two stack values are required, the instance in slot 1 and the request in
			// slot 2; one more or one fewer raises a Lua error before either is read.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			DataFleetInUse obj = (DataFleetInUse)LuaInterface.ToLua.CheckObject<DataFleetInUse>(L, 1);
			// CheckObject type-checks slot 2, so passing a value of another type fails here,
			// before FillDataFromRsp runs.
			WelveNo.CibaRequest request = (WelveNo.CibaRequest)LuaInterface.ToLua.CheckObject<WelveNo.CibaRequest>(L, 2);
			obj.FillDataFromRsp(request);
			// Returning 0 tells Lua the call produced no values.
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int DP_Save(System.IntPtr L)
	{
		int result;
		try
		{
			// Two values are expected: the instance and the JSONObject that is handed to DP_Save.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			DataFleetInUse obj = (DataFleetInUse)LuaInterface.ToLua.CheckObject<DataFleetInUse>(L, 1);
			JSONObject jSONObject = (JSONObject)LuaInterface.ToLua.CheckObject<JSONObject>(L, 2);
			obj.DP_Save(jSONObject);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int LazyPush(System.IntPtr L)
	{
		int result;
		try
		{
			// LazyPush takes no arguments besides the instance, so the count is 1.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			DataFleetInUse obj = (DataFleetInUse)LuaInterface.ToLua.CheckObject<DataFleetInUse>(L, 1);
			obj.LazyPush();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetTurret(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			DataFleetInUse obj = (DataFleetInUse)LuaInterface.ToLua.CheckObject<DataFleetInUse>(L, 1);
			DataGenericUnitList unitList = (DataGenericUnitList)LuaInterface.ToLua.CheckObject<DataGenericUnitList>(L, 2);
			// GetTurret's result is pushed as an object, making it the one return value.
			DataGenericUnitEx turret = obj.GetTurret(unitList);
			LuaInterface.ToLua.PushObject(L, turret);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetSkill(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			DataFleetInUse obj = (DataFleetInUse)LuaInterface.ToLua.CheckObject<DataFleetInUse>(L, 1);
			DataGenericUnitList unitList = (DataGenericUnitList)LuaInterface.ToLua.CheckObject<DataGenericUnitList>(L, 2);
			// Same shape as GetTurret: the instance plus a DataGenericUnitList in, one
			// DataGenericUnitEx out.
			DataGenericUnitEx skill = obj.GetSkill(unitList);
			LuaInterface.ToLua.PushObject(L, skill);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetUnit(System.IntPtr L)
	{
		int result;
		try
		{
			// GetUnit needs three values: instance, unit list and a numeric index.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			DataFleetInUse obj = (DataFleetInUse)LuaInterface.ToLua.CheckObject<DataFleetInUse>(L, 1);
			DataGenericUnitList unitList = (DataGenericUnitList)LuaInterface.ToLua.CheckObject<DataGenericUnitList>(L, 2);
			// luaL_checknumber raises a Lua error for non-numbers and returns a double; the int
			// cast drops the fraction toward zero, so 2.9 becomes 2 and -1.5 becomes -1.
			int index = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			DataGenericUnitEx unit = obj.GetUnit(unitList, index);
			LuaInterface.ToLua.PushObject(L, unit);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetUnitIds(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			DataFleetInUse obj = (DataFleetInUse)LuaInterface.ToLua.CheckObject<DataFleetInUse>(L, 1);
			DataGenericUnitList unitList = (DataGenericUnitList)LuaInterface.ToLua.CheckObject<DataGenericUnitList>(L, 2);
			System.Collections.Generic.List<int> unitIds = obj.GetUnitIds(unitList);
			// The List<int> from GetUnitIds is pushed through PushSealed as one return value
			// rather than being unpacked into separate Lua values.
			LuaInterface.ToLua.PushSealed<System.Collections.Generic.List<int>>(L, unitIds);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetUnitNames(System.IntPtr L)
	{
		int result;
		try
		{
			// Unlike GetUnitIds, GetUnitNames takes no unit list, only the instance.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			DataFleetInUse obj = (DataFleetInUse)LuaInterface.ToLua.CheckObject<DataFleetInUse>(L, 1);
			System.Collections.Generic.List<string> unitNames = obj.GetUnitNames();
			LuaInterface.ToLua.PushSealed<System.Collections.Generic.List<string>>(L, unitNames);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetCustomUnitIds(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			DataFleetInUse obj = (DataFleetInUse)LuaInterface.ToLua.CheckObject<DataFleetInUse>(L, 1);
			// GetCustomUnitIds, like GetCustomUnitPartIds below, takes only the instance and
			// returns a List<int>.
			System.Collections.Generic.List<int> customUnitIds = obj.GetCustomUnitIds();
			LuaInterface.ToLua.PushSealed<System.Collections.Generic.List<int>>(L, customUnitIds);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetCustomUnitPartIds(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			DataFleetInUse obj = (DataFleetInUse)LuaInterface.ToLua.CheckObject<DataFleetInUse>(L, 1);
			System.Collections.Generic.List<int> customUnitPartIds = obj.GetCustomUnitPartIds();
			LuaInterface.ToLua.PushSealed<System.Collections.Generic.List<int>>(L, customUnitPartIds);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetSkillInUse(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			DataFleetInUse obj = (DataFleetInUse)LuaInterface.ToLua.CheckObject<DataFleetInUse>(L, 1);
			// CheckString raises a Lua error when slot 2 is not a string.
			string name = LuaInterface.ToLua.CheckString(L, 2);
			obj.SetSkillInUse(name);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetTurretInUse(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			DataFleetInUse obj = (DataFleetInUse)LuaInterface.ToLua.CheckObject<DataFleetInUse>(L, 1);
			// Same argument layout as SetSkillInUse: instance, then a name string.
			string name = LuaInterface.ToLua.CheckString(L, 2);
			obj.SetTurretInUse(name);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetUnitInUse(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			DataFleetInUse obj = (DataFleetInUse)LuaInterface.ToLua.CheckObject<DataFleetInUse>(L, 1);
			// Argument order from Lua is name key first, then index; the index in slot 3 is
			// truncated to int like the one in GetUnit.
			string nameKey = LuaInterface.ToLua.CheckString(L, 2);
			int index = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.SetUnitInUse(nameKey, index);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetCustomUnitInUse(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			DataFleetInUse obj = (DataFleetInUse)LuaInterface.ToLua.CheckObject<DataFleetInUse>(L, 1);
			// Slot 2 is the index and slot 3 the custom id; both are numbers, so swapping them in
			// a Lua call passes the checks without any error.
			int index = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int customId = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			// No return values are pushed; the setter's effect is only visible through later calls
			// on the same instance.
			obj.SetCustomUnitInUse(index, customId);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int IsUnitInUse(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			DataFleetInUse obj = (DataFleetInUse)LuaInterface.ToLua.CheckObject<DataFleetInUse>(L, 1);
			string name = LuaInterface.ToLua.CheckString(L, 2);
			bool o = obj.IsUnitInUse(name);
			// The bool result is pushed as a Lua boolean, the single return value.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int IsSkillInUse(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			DataFleetInUse obj = (DataFleetInUse)LuaInterface.ToLua.CheckObject<DataFleetInUse>(L, 1);
			string name = LuaInterface.ToLua.CheckString(L, 2);
			bool o = obj.IsSkillInUse(name);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int IsTurretInUse(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			DataFleetInUse obj = (DataFleetInUse)LuaInterface.ToLua.CheckObject<DataFleetInUse>(L, 1);
			string name = LuaInterface.ToLua.CheckString(L, 2);
			// Same pattern as IsSkillInUse: a name string in, a boolean out.
			bool o = obj.IsTurretInUse(name);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int IsCustomUnitInUse(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			DataFleetInUse obj = (DataFleetInUse)LuaInterface.ToLua.CheckObject<DataFleetInUse>(L, 1);
			// The custom id arrives as a Lua number and is truncated to int before the lookup, so
			// 7.5 is checked as 7.
			int customId = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			bool o = obj.IsCustomUnitInUse(customId);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Check(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			DataFleetInUse obj = (DataFleetInUse)LuaInterface.ToLua.CheckObject<DataFleetInUse>(L, 1);
			DataGenericUnitList unitList = (DataGenericUnitList)LuaInterface.ToLua.CheckObject<DataGenericUnitList>(L, 2);
			// luaL_checkboolean requires slot 3 to be a boolean argument, the checkInUse flag
			// passed through to Check.
			bool checkInUse = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
			obj.Check(unitList, checkInUse);
			// Check pushes nothing, so the Lua call returns no values.
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_dataTarget(System.IntPtr L)
	{
		int result;
		try
		{
			// dataTarget is a fixed string that never reads the instance in slot 1, so it yields
			// "fleetInUse" for any caller.
			LuaInterface.LuaDLL.lua_pushstring(L, "fleetInUse");
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_skill(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			// ToObject does no type check; if slot 1 holds another type, the cast throws
			// InvalidCastException, and if it holds nil the field read throws
			// NullReferenceException, both landing in the catch.
			o = LuaInterface.ToLua.ToObject(L, 1);
			DataFleetInUse dataFleetInUse = (DataFleetInUse)o;
			string skill = dataFleetInUse.skill;
			LuaInterface.LuaDLL.lua_pushstring(L, skill);
			result = 1;
		}
		catch (System.Exception e)
		{
			// The possibly-null object and a field-specific message go to toluaL_exception so the
			// Lua error names the field that was read.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index skill on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_turret(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			DataFleetInUse dataFleetInUse = (DataFleetInUse)o;
			// turret is read as a string and pushed with lua_pushstring, the same way skill is.
			string turret = dataFleetInUse.turret;
			LuaInterface.LuaDLL.lua_pushstring(L, turret);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index turret on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_units(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			DataFleetInUse dataFleetInUse = (DataFleetInUse)obj;
			System.Collections.Generic.List<string> o = dataFleetInUse.units;
			// The units List<string> is pushed through PushSealed as a single return value.
			LuaInterface.ToLua.PushSealed<System.Collections.Generic.List<string>>(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index units on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_customUnits(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			DataFleetInUse dataFleetInUse = (DataFleetInUse)obj;
			// customUnits is a List<int>, in contrast to units, which holds strings.
			System.Collections.Generic.List<int> o = dataFleetInUse.customUnits;
			LuaInterface.ToLua.PushSealed<System.Collections.Generic.List<int>>(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index customUnits on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_init(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			DataFleetInUse dataFleetInUse = (DataFleetInUse)o;
			// The init flag is pushed as a Lua boolean.
			bool init = dataFleetInUse.init;
			LuaInterface.LuaDLL.lua_pushboolean(L, init);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index init on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_dirty(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			DataFleetInUse dataFleetInUse = (DataFleetInUse)o;
			// The dirty flag is read from the instance and returned as a Lua boolean, the same way
			// init is.
			bool dirty = dataFleetInUse.dirty;
			LuaInterface.LuaDLL.lua_pushboolean(L, dirty);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index dirty on a nil value");
		}
		return result;
	}
}
