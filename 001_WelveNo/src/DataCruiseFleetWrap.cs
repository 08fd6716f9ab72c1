/*
 * Exposes the C# class DataCruiseFleet to Lua scripts through the ToLua binding library. Register
 * declares a Lua class table and attaches one static callback per method, per constructor and per
 * field or property getter and setter. Each callback follows the same path: it reads its arguments
 * from the Lua stack at L, checks them, calls the matching member on the DataCruiseFleet instance,
 * pushes any result back, and returns how many values it pushed. Every callback catches .NET
 * exceptions and turns them into Lua errors, so a failure never unwinds through native Lua frames.
 */
using System;
using LuaInterface;

public class DataCruiseFleetWrap
{
	public static void Register(LuaState L)
	{
		// BeginClass must come before every RegFunction and RegVar call, and EndClass must close
		// the table last; members registered outside that pair would not land on this class.
		// System.Object is given as the base type.
		L.BeginClass(typeof(DataCruiseFleet), typeof(System.Object));
		// The Lua name on the left is what scripts call, and the static callback on the right does
		// the work; the two names match here, so renaming a C# method means changing both.
		L.RegFunction("RandomMode", RandomMode);
		L.RegFunction("RandomMode_NoPVP", RandomMode_NoPVP);
		L.RegFunction("GetUnitIds", GetUnitIds);
		L.RegFunction("GetCustomUnitPartIds", GetCustomUnitPartIds);
		L.RegFunction("GetUnitNames", GetUnitNames);
		L.RegFunction("GetCustomUnitIds", GetCustomUnitIds);
		L.RegFunction("IsUnitInUse", IsUnitInUse);
		L.RegFunction("IsCustomUnitInUse", IsCustomUnitInUse);
		L.RegFunction("IsPrefabUnitInUse", IsPrefabUnitInUse);
		L.RegFunction("GetScore", GetScore);
		// The LM_, DTCL_, DTRL_ and DP_ prefixed entries are bound the same way as the plain
		// methods; they differ only in the arguments their callbacks check and in what they push
		// back.
		L.RegFunction("LM_SetUnitInUse", LM_SetUnitInUse);
		L.RegFunction("LM_SetCustomUnitInUse", LM_SetCustomUnitInUse);
		L.RegFunction("DTCL_Refresh", DTCL_Refresh);
		L.RegFunction("DTCL_RefreshScore", DTCL_RefreshScore);
		L.RegFunction("DTCL_RefreshEnemy", DTCL_RefreshEnemy);
		// GetForFastFight is the only method here whose callback returns two Lua values, because
		// the C# method has an out parameter.
		L.RegFunction("GetForFastFight", GetForFastFight);
		L.RegFunction("DTRL_Sail", DTRL_Sail);
		L.RegFunction("DTRL_Return", DTRL_Return);
		L.RegFunction("DTRL_GivpUp", DTRL_GivpUp);
		L.RegFunction("DTRL_BattlePlayStart", DTRL_BattlePlayStart);
		L.RegFunction("DTRL_BattlePlayReset", DTRL_BattlePlayReset);
		L.RegFunction("DP_SaveUnits", DP_SaveUnits);
		L.RegFunction("DP_SaveScore", DP_SaveScore);
		// "New" is the Lua-side constructor. It routes to _CreateDataCruiseFleet, which picks one
		// of three C# constructors by argument count and type.
		L.RegFunction("New", _CreateDataCruiseFleet);
		// ToLua.op_ToString backs Lua's tostring(), so printing a fleet from Lua shows the
		// object's .NET string form.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a getter with a setter. Lua reads such as fleet.level call get_level,
		// and assignments such as fleet.level = 3 call set_level.
		L.RegVar("id", get_id, set_id);
		L.RegVar("level", get_level, set_level);
		L.RegVar("name", get_name, set_name);
		L.RegVar("fleetMode", get_fleetMode, set_fleetMode);
		L.RegVar("startTime", get_startTime, set_startTime);
		L.RegVar("battleCount", get_battleCount, set_battleCount);
		L.RegVar("winPoint", get_winPoint, set_winPoint);
		L.RegVar("winCount", get_winCount, set_winCount);
		L.RegVar("battlePlayState", get_battlePlayState, set_battlePlayState);
		L.RegVar("isMainPlayer", get_isMainPlayer, set_isMainPlayer);
		L.RegVar("dpScore", get_dpScore, set_dpScore);
		L.RegVar("nextModeSuggest", get_nextModeSuggest, set_nextModeSuggest);
		L.RegVar("lockRefreshEnemy", get_lockRefreshEnemy, set_lockRefreshEnemy);
		// From here on every field or property is registered with a null setter, so Lua can read
		// it but has no setter to call on assignment. The lists can still be changed through the
		// objects the getters hand back.
		L.RegVar("units", get_units, null);
		L.RegVar("customUnits", get_customUnits, null);
		L.RegVar("prefabUnits", get_prefabUnits, null);
		L.RegVar("counts", get_counts, null);
		L.RegVar("medals", get_medals, null);
		L.RegVar("init", get_init, null);
		L.RegVar("dirty", get_dirty, null);
		L.RegVar("isLocked", get_isLocked, null);
		L.RegVar("isInCruising", get_isInCruising, null);
		L.RegVar("cruiseMinutesPerSupply", get_cruiseMinutesPerSupply, null);
		L.RegVar("maxBattle", get_maxBattle, null);
		L.RegVar("noSupplyBattleProb", get_noSupplyBattleProb, null);
		L.RegVar("battleNormalProb", get_battleNormalProb, null);
		L.RegVar("battleBossProb", get_battleBossProb, null);
		L.RegVar("battlePVPProb", get_battlePVPProb, null);
		L.RegVar("cruiseEnemy", get_cruiseEnemy, null);
		L.RegVar("isFull", get_isFull, null);
		// Closes the class table opened by BeginClass; after this the binding for DataCruiseFleet
		// is complete.
		L.EndClass();
	}

	/// <summary>
	/// Constructor dispatch for DataCruiseFleet.New. One argument that is a JSONObject or an
	/// integer picks the matching single-argument constructor, and exactly six arguments pick the
	/// full constructor. Any other shape, such as zero arguments, two to five arguments, or a
	/// single string, falls through to the Lua error below.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateDataCruiseFleet(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of values on the stack, which for a callback equals the
			// number of arguments Lua passed.
			int count = LuaDLL.lua_gettop(L);

			// The JSONObject test comes first and the Int32 test second, so a single argument is
			// matched against JSONObject before any numeric check is tried.
			if (count == 1 && TypeChecker.CheckTypes<JSONObject>(L, 1))
			{
				JSONObject arg0 = (JSONObject)ToLua.ToObject(L, 1);
				DataCruiseFleet obj = new DataCruiseFleet(arg0);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 1 && TypeChecker.CheckTypes<System.Int32>(L, 1))
			{
				// lua_tonumber returns a double, and the cast truncates toward zero: 3.9 becomes 3
				// and -2.5 becomes -2.
				System.Int32 arg0 = (System.Int32)LuaDLL.lua_tonumber(L, 1);
				DataCruiseFleet obj = new DataCruiseFleet(arg0);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 6)
			{
				// In the six-argument form each argument is read with a check call instead of a
				// type test. A wrong type at any position raises a Lua error for that position
				// rather than falling through to the "invalid arguments" message.
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
				// CheckObject with typeof(VSCruiseMode) checks that the second argument is a
				// VSCruiseMode before the cast. The same call is used in set_fleetMode and
				// set_nextModeSuggest.
				VSCruiseMode arg1 = (VSCruiseMode)ToLua.CheckObject(L, 2, typeof(VSCruiseMode));
				System.String arg2 = ToLua.CheckString(L, 3);
				// Positions 4 and 5 must both be List<string> and position 6 must be List<int>;
				// passing a plain Lua table instead of a list object fails this check.
				System.Collections.Generic.List<System.String> arg3 = (System.Collections.Generic.List<System.String>)ToLua.CheckObject(L, 4, typeof(System.Collections.Generic.List<System.String>));
				System.Collections.Generic.List<System.String> arg4 = (System.Collections.Generic.List<System.String>)ToLua.CheckObject(L, 5, typeof(System.Collections.Generic.List<System.String>));
				System.Collections.Generic.List<System.Int32> arg5 = (System.Collections.Generic.List<System.Int32>)ToLua.CheckObject(L, 6, typeof(System.Collections.Generic.List<System.Int32>));
				DataCruiseFleet obj = new DataCruiseFleet(arg0, arg1, arg2, arg3, arg4, arg5);
				ToLua.PushObject(L, obj);
				return 1;
			}
			// Reached only when no branch above matched. The message names DataCruiseFleet.New so
			// the Lua traceback shows which constructor call was malformed.
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: DataCruiseFleet.New");
		}
		catch (Exception e)
		{
			// toluaL_exception converts the caught .NET exception into a Lua error. Every callback
			// in the class ends with this pattern so exceptions from the C# constructors surface
			// as Lua errors.
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Takes the fleet as its only argument (Lua's colon call supplies it) and pushes the
	/// VSCruiseMode that RandomMode returns.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RandomMode(IntPtr L)
	{
		try
		{
			// CheckArgsCount raises a Lua error unless exactly one value is on the stack, so
			// calling fleet:RandomMode(x) with an extra argument fails instead of ignoring it.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject<DataCruiseFleet> rejects a receiver of another type, for example when
			// the method is called with a dot instead of a colon and no self is passed.
			DataCruiseFleet obj = (DataCruiseFleet)ToLua.CheckObject<DataCruiseFleet>(L, 1);
			VSCruiseMode o = obj.RandomMode();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Same shape as RandomMode but calls RandomMode_NoPVP; only the C# method called differs.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RandomMode_NoPVP(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)ToLua.CheckObject<DataCruiseFleet>(L, 1);
			VSCruiseMode o = obj.RandomMode_NoPVP();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Pushes the List&lt;int&gt; returned by GetUnitIds.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetUnitIds(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)ToLua.CheckObject<DataCruiseFleet>(L, 1);
			System.Collections.Generic.List<System.Int32> o = obj.GetUnitIds();
			// PushSealed is the push used for these sealed generic list types, here and in every
			// getter below that returns a list.
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Pushes the List&lt;int&gt; returned by GetCustomUnitPartIds; same checks as GetUnitIds.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCustomUnitPartIds(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)ToLua.CheckObject<DataCruiseFleet>(L, 1);
			System.Collections.Generic.List<System.Int32> o = obj.GetCustomUnitPartIds();
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Pushes the List&lt;string&gt; returned by GetUnitNames.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetUnitNames(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)ToLua.CheckObject<DataCruiseFleet>(L, 1);
			System.Collections.Generic.List<System.String> o = obj.GetUnitNames();
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Pushes the List&lt;int&gt; returned by GetCustomUnitIds.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCustomUnitIds(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)ToLua.CheckObject<DataCruiseFleet>(L, 1);
			System.Collections.Generic.List<System.Int32> o = obj.GetCustomUnitIds();
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Expects the fleet plus one string, and pushes a Lua boolean from IsUnitInUse.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsUnitInUse(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DataCruiseFleet obj = (DataCruiseFleet)ToLua.CheckObject<DataCruiseFleet>(L, 1);
			// CheckString raises a Lua error if argument 2 is not a string.
			System.String arg0 = ToLua.CheckString(L, 2);
			System.Boolean o = obj.IsUnitInUse(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Counterpart of IsUnitInUse for custom units, which are keyed by an integer instead of a
	/// string.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsCustomUnitInUse(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DataCruiseFleet obj = (DataCruiseFleet)ToLua.CheckObject<DataCruiseFleet>(L, 1);
			// A fractional Lua number is truncated before the lookup, so 7.8 is tested as 7.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Boolean o = obj.IsCustomUnitInUse(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Same string-keyed check as IsUnitInUse, routed to IsPrefabUnitInUse.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsPrefabUnitInUse(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DataCruiseFleet obj = (DataCruiseFleet)ToLua.CheckObject<DataCruiseFleet>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			System.Boolean o = obj.IsPrefabUnitInUse(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Expects the fleet and a PlayerData, and pushes the integer score from GetScore(PlayerData).
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetScore(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DataCruiseFleet obj = (DataCruiseFleet)ToLua.CheckObject<DataCruiseFleet>(L, 1);
			// The PlayerData argument is type-checked, so passing nil or a table raises a Lua
			// error before GetScore runs.
			PlayerData arg0 = (PlayerData)ToLua.CheckObject<PlayerData>(L, 2);
			System.Int32 o = obj.GetScore(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Takes a string unit key and an integer, passes both to LM_SetUnitInUse, and returns 0
	/// because the C# method returns nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LM_SetUnitInUse(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			DataCruiseFleet obj = (DataCruiseFleet)ToLua.CheckObject<DataCruiseFleet>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			// The second value is truncated to Int32 like every other numeric argument in this
			// class.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			obj.LM_SetUnitInUse(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Integer-keyed counterpart of LM_SetUnitInUse; both arguments are truncated numbers.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LM_SetCustomUnitInUse(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			DataCruiseFleet obj = (DataCruiseFleet)ToLua.CheckObject<DataCruiseFleet>(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			obj.LM_SetCustomUnitInUse(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Pushes the IEnumerator that DTCL_Refresh returns. Nothing in this callback steps the
	/// enumerator; it is handed to Lua as-is.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DTCL_Refresh(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)ToLua.CheckObject<DataCruiseFleet>(L, 1);
			// Storing the result before pushing keeps the DTCL_Refresh call inside the try, so an
			// exception thrown while creating the enumerator is reported as a Lua error.
			System.Collections.IEnumerator o = obj.DTCL_Refresh();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Calls DTCL_RefreshScore on the fleet and pushes nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DTCL_RefreshScore(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)ToLua.CheckObject<DataCruiseFleet>(L, 1);
			obj.DTCL_RefreshScore();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Calls DTCL_RefreshEnemy on the fleet and pushes nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DTCL_RefreshEnemy(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)ToLua.CheckObject<DataCruiseFleet>(L, 1);
			obj.DTCL_RefreshEnemy();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Returns two values to Lua: the boolean result first and the VSCruiseEnemyInfo from the out
	/// parameter second, so a Lua caller writes local ok, info = fleet:GetForFastFight().
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetForFastFight(IntPtr L)
	{
		try
		{
			// The count is 2 even though only the fleet is needed, so Lua must pass one extra
			// argument. It is never read, because the out parameter is filled by the C# method.
			ToLua.CheckArgsCount(L, 2);
			DataCruiseFleet obj = (DataCruiseFleet)ToLua.CheckObject<DataCruiseFleet>(L, 1);
			VSCruiseEnemyInfo arg0;
			System.Boolean o = obj.GetForFastFight(out arg0);
			LuaDLL.lua_pushboolean(L, o);
			// The out value is pushed whatever the boolean was, so Lua receives a second value
			// even when the first is false.
			ToLua.PushObject(L, arg0);
			// The 2 here must match the two pushes above; Lua reads exactly this many results from
			// the top of the stack.
			return 2;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Calls DTRL_Sail on the fleet, with no arguments and no results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DTRL_Sail(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)ToLua.CheckObject<DataCruiseFleet>(L, 1);
			obj.DTRL_Sail();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Calls DTRL_Return on the fleet, with no arguments and no results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DTRL_Return(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)ToLua.CheckObject<DataCruiseFleet>(L, 1);
			obj.DTRL_Return();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Passes two truncated integers to DTRL_GivpUp in stack order: argument 2 becomes the first
	/// parameter and argument 3 the second.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DTRL_GivpUp(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			DataCruiseFleet obj = (DataCruiseFleet)ToLua.CheckObject<DataCruiseFleet>(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			obj.DTRL_GivpUp(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Passes one integer to DTRL_BattlePlayStart and pushes the WelveNo.CibaRequest it returns.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DTRL_BattlePlayStart(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DataCruiseFleet obj = (DataCruiseFleet)ToLua.CheckObject<DataCruiseFleet>(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			// PushObject is used for the CibaRequest result, as it is for the constructor result
			// and the cruiseEnemy getter.
			WelveNo.CibaRequest o = obj.DTRL_BattlePlayStart(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Calls DTRL_BattlePlayReset with no arguments and pushes the WelveNo.CibaRequest it returns.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DTRL_BattlePlayReset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)ToLua.CheckObject<DataCruiseFleet>(L, 1);
			WelveNo.CibaRequest o = obj.DTRL_BattlePlayReset();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Expects a JSONObject after the fleet and hands it to DP_SaveUnits; nothing is pushed back.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DP_SaveUnits(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DataCruiseFleet obj = (DataCruiseFleet)ToLua.CheckObject<DataCruiseFleet>(L, 1);
			// The typed CheckObject<JSONObject> rejects nil or any non-JSONObject value before
			// DP_SaveUnits sees it.
			JSONObject arg0 = (JSONObject)ToLua.CheckObject<JSONObject>(L, 2);
			obj.DP_SaveUnits(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Same pattern as DP_SaveUnits, routed to DP_SaveScore.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DP_SaveScore(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DataCruiseFleet obj = (DataCruiseFleet)ToLua.CheckObject<DataCruiseFleet>(L, 1);
			JSONObject arg0 = (JSONObject)ToLua.CheckObject<JSONObject>(L, 2);
			obj.DP_SaveScore(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Getter for id. Every getter below follows this pattern: read the receiver, cast it, read one
	/// member and push it with the Lua push that fits its type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_id(IntPtr L)
	{
		// o is declared outside the try so the catch can pass whatever was read, possibly null, to
		// toluaL_exception together with the nil-index message.
		object o = null;
		try
		{
			// ToObject reads slot 1 without a type check. A null receiver makes the member access
			// throw, and that exception is caught below.
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Int32 ret = obj.id;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// The message text is fixed per member, so it names the member being read when the
			// failure is reported.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index id on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes the integer level, same pattern as get_id.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_level(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Int32 ret = obj.level;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index level on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes the name string.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_name(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.String ret = obj.name;
			// lua_pushstring is given the .NET string directly.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index name on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes fleetMode through the general ToLua.Push overload for VSCruiseMode, the same push
	/// RandomMode uses.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_fleetMode(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			VSCruiseMode ret = obj.fleetMode;
			// Lua receives the same VSCruiseMode representation that set_fleetMode accepts back
			// through CheckObject.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fleetMode on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes startTime, a DateTime.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_startTime(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.DateTime ret = obj.startTime;
			// PushValue is used here for the DateTime, and set_startTime reads it back with
			// StackTraits<System.DateTime>.Check, so both directions go through the same
			// value-type support.
			ToLua.PushValue(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index startTime on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes battleCount as an integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_battleCount(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Int32 ret = obj.battleCount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index battleCount on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes winPoint as an integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_winPoint(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Int32 ret = obj.winPoint;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index winPoint on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes winCount as an integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_winCount(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Int32 ret = obj.winCount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index winCount on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes battlePlayState as a plain integer; Lua sees a number, not a named state.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_battlePlayState(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Int32 ret = obj.battlePlayState;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index battlePlayState on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes isMainPlayer as a Lua boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isMainPlayer(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Boolean ret = obj.isMainPlayer;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isMainPlayer on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes dpScore as an integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_dpScore(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Int32 ret = obj.dpScore;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dpScore on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes nextModeSuggest with the same VSCruiseMode push as get_fleetMode.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_nextModeSuggest(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			VSCruiseMode ret = obj.nextModeSuggest;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index nextModeSuggest on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes lockRefreshEnemy as an integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lockRefreshEnemy(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Int32 ret = obj.lockRefreshEnemy;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lockRefreshEnemy on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes the units List&lt;string&gt;. Lua gets the list object rather than a Lua table, and
	/// this read-only var has no setter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_units(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Collections.Generic.List<System.String> ret = obj.units;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index units on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes the customUnits List&lt;int&gt;; read-only like units.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_customUnits(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Collections.Generic.List<System.Int32> ret = obj.customUnits;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index customUnits on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes the prefabUnits List&lt;string&gt;; read-only.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabUnits(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Collections.Generic.List<System.String> ret = obj.prefabUnits;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index prefabUnits on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes the counts List&lt;int&gt;; read-only.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_counts(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Collections.Generic.List<System.Int32> ret = obj.counts;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index counts on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes the medals List&lt;DataMedal&gt; with the same PushSealed call as the other lists.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_medals(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Collections.Generic.List<DataMedal> ret = obj.medals;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index medals on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes the init boolean; read-only from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_init(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Boolean ret = obj.init;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index init on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes the dirty boolean; read-only from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_dirty(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Boolean ret = obj.dirty;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dirty on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes isLocked; read-only from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isLocked(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Boolean ret = obj.isLocked;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isLocked on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes isInCruising; read-only from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isInCruising(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Boolean ret = obj.isInCruising;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isInCruising on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes cruiseMinutesPerSupply, a float, as a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_cruiseMinutesPerSupply(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Single ret = obj.cruiseMinutesPerSupply;
			// The float widens to the double that lua_pushnumber takes, so a value such as 0.1f
			// reaches Lua as its nearest float value rather than exactly 0.1.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cruiseMinutesPerSupply on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes maxBattle as an integer; read-only.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_maxBattle(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Int32 ret = obj.maxBattle;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index maxBattle on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes noSupplyBattleProb, a float, as a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_noSupplyBattleProb(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Single ret = obj.noSupplyBattleProb;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index noSupplyBattleProb on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes battleNormalProb, a float, as a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_battleNormalProb(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Single ret = obj.battleNormalProb;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index battleNormalProb on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes battleBossProb, a float, as a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_battleBossProb(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Single ret = obj.battleBossProb;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index battleBossProb on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes battlePVPProb, a float, as a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_battlePVPProb(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Single ret = obj.battlePVPProb;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index battlePVPProb on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes the DataCruiseEnemy in cruiseEnemy with PushObject; read-only from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_cruiseEnemy(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			DataCruiseEnemy ret = obj.cruiseEnemy;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cruiseEnemy on a nil value");
		}
	}
	
	/// <summary>
	/// Pushes isFull as a Lua boolean; read-only.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isFull(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Boolean ret = obj.isFull;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isFull on a nil value");
		}
	}
	
	/// <summary>
	/// Setter for id. Setters read the receiver from slot 1 and the new value from slot 2, assign
	/// it, and push nothing, so they return 0.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_id(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			// luaL_checknumber raises a Lua error for a non-number; a number is truncated, so
			// fleet.id = 4.6 stores 4.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.id = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index id on a nil value");
		}
	}
	
	/// <summary>
	/// Truncating integer setter for level, same pattern as set_id.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_level(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.level = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index level on a nil value");
		}
	}
	
	/// <summary>
	/// Setter for name; CheckString rejects a non-string value with a Lua error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_name(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.name = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index name on a nil value");
		}
	}
	
	/// <summary>
	/// Setter for fleetMode; the value must pass the VSCruiseMode check before it is assigned.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_fleetMode(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			VSCruiseMode arg0 = (VSCruiseMode)ToLua.CheckObject(L, 2, typeof(VSCruiseMode));
			obj.fleetMode = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fleetMode on a nil value");
		}
	}
	
	/// <summary>
	/// Setter for startTime; StackTraits&lt;System.DateTime&gt;.Check reads and checks the DateTime
	/// in slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_startTime(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.DateTime arg0 = StackTraits<System.DateTime>.Check(L, 2);
			obj.startTime = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index startTime on a nil value");
		}
	}
	
	/// <summary>
	/// Truncating integer setter for battleCount.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_battleCount(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.battleCount = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index battleCount on a nil value");
		}
	}
	
	/// <summary>
	/// Truncating integer setter for winPoint.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_winPoint(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.winPoint = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index winPoint on a nil value");
		}
	}
	
	/// <summary>
	/// Truncating integer setter for winCount.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_winCount(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.winCount = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index winCount on a nil value");
		}
	}
	
	/// <summary>
	/// Truncating integer setter for battlePlayState; any integer is accepted here without a range
	/// check.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_battlePlayState(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.battlePlayState = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index battlePlayState on a nil value");
		}
	}
	
	/// <summary>
	/// Setter for isMainPlayer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isMainPlayer(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			// luaL_checkboolean is used to read slot 2 as a boolean before it is assigned.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isMainPlayer = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isMainPlayer on a nil value");
		}
	}
	
	/// <summary>
	/// Truncating integer setter for dpScore.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_dpScore(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.dpScore = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dpScore on a nil value");
		}
	}
	
	/// <summary>
	/// Setter for nextModeSuggest, using the same VSCruiseMode check as set_fleetMode.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_nextModeSuggest(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			VSCruiseMode arg0 = (VSCruiseMode)ToLua.CheckObject(L, 2, typeof(VSCruiseMode));
			obj.nextModeSuggest = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index nextModeSuggest on a nil value");
		}
	}
	
	/// <summary>
	/// Truncating integer setter for lockRefreshEnemy; this is the last writable member registered
	/// in Register.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lockRefreshEnemy(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DataCruiseFleet obj = (DataCruiseFleet)o;
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.lockRefreshEnemy = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lockRefreshEnemy on a nil value");
		}
	}
}
