/*
 * Binds DataPlayerBase to the ToLua scripting runtime so Lua scripts can create players, call
 * their experience, level-up and data-filling methods, and read or assign their fields. Register
 * must run against a LuaState first. It caches each callback delegate in a static field and hands
 * it to the runtime under the name Lua code will use. Every callback then follows the same path:
 * read its arguments off the Lua stack, with the player at index 1, call the matching
 * DataPlayerBase member, push any result, and return how many values it pushed. Any C# exception
 * is turned into a Lua error instead of escaping into native code.
 */
using System;
using WelveNo;
using LuaInterface;

/// <summary>
/// Holds no per-player state. Every field is a shared delegate cache filled by Register and used
/// for every player object Lua touches.
/// </summary>
public class DataPlayerBaseWrap
{
	/// <summary>
	/// Each field keeps one callback delegate referenced after Register has passed it to native Lua
	/// code. While a field is still null, Register has not yet run.
	/// </summary>
	private static LuaCSFunction tpCheckFunction;
	private static LuaCSFunction fillDataFunction;
	private static LuaCSFunction checkDataFunction;
	private static LuaCSFunction expAddFunction;
	private static LuaCSFunction levelUpFunction;
	private static LuaCSFunction checkLevelUpFunction;
	private static LuaCSFunction levelUpExpRequireFunction;
	private static LuaCSFunction levelUpExpRequireTextFunction;
	private static LuaCSFunction expLevelUpRateFunction;
	private static LuaCSFunction expLevelUpTextFunction;
	private static LuaCSFunction createFunction;
	private static LuaCSFunction toStringFunction;
	private static LuaCSFunction getNameFunction;
	private static LuaCSFunction setNameFunction;
	private static LuaCSFunction getStarFunction;
	private static LuaCSFunction setStarFunction;
	private static LuaCSFunction getInitFunction;
	private static LuaCSFunction setInitFunction;
	private static LuaCSFunction getExpFieldFunction;
	private static LuaCSFunction setExpFieldFunction;
	private static LuaCSFunction getLevelFieldFunction;
	private static LuaCSFunction setLevelFieldFunction;
	private static LuaCSFunction getTalentTechPointFieldFunction;
	private static LuaCSFunction setTalentTechPointFieldFunction;
	private static LuaCSFunction getNickNameFunction;
	private static LuaCSFunction setNickNameFunction;
	private static LuaCSFunction getTotalTalentTechPointFunction;
	private static LuaCSFunction getTalentTechPointFunction;
	private static LuaCSFunction setTalentTechPointFunction;
	private static LuaCSFunction getLevelFunction;
	private static LuaCSFunction setLevelFunction;
	private static LuaCSFunction getExpFunction;
	private static LuaCSFunction setExpFunction;

	/// <summary>
	/// The string names given here are what scripts use, such as player:AS_ExpAdd(n, json) or
	/// player.level. Methods go through RegFunction, and fields go through RegVar with a getter and
	/// setter pair. The null checks make a second Register call reuse the same delegates instead of
	/// creating new ones.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Opens the DataPlayerBase class table with object as its base. Every RegFunction and
		// RegVar until EndClass attaches to it, so the EndClass call at the end must stay paired
		// with this one.
		L.BeginClass(typeof(DataPlayerBase), typeof(object), null);
		if (tpCheckFunction == null)
		{
			tpCheckFunction = TP_Check;
		}
		L.RegFunction("TP_Check", tpCheckFunction);
		if (fillDataFunction == null)
		{
			fillDataFunction = FillData;
		}
		L.RegFunction("FillData", fillDataFunction);
		if (checkDataFunction == null)
		{
			checkDataFunction = CheckData;
		}
		L.RegFunction("CheckData", checkDataFunction);
		if (expAddFunction == null)
		{
			expAddFunction = AS_ExpAdd;
		}
		L.RegFunction("AS_ExpAdd", expAddFunction);
		if (levelUpFunction == null)
		{
			levelUpFunction = AS_LevelUp;
		}
		L.RegFunction("AS_LevelUp", levelUpFunction);
		if (checkLevelUpFunction == null)
		{
			checkLevelUpFunction = CheckLevelUp;
		}
		L.RegFunction("CheckLevelUp", checkLevelUpFunction);
		if (levelUpExpRequireFunction == null)
		{
			levelUpExpRequireFunction = GetLevelUpExpRequire;
		}
		L.RegFunction("GetLevelUpExpRequire", levelUpExpRequireFunction);
		if (levelUpExpRequireTextFunction == null)
		{
			levelUpExpRequireTextFunction = GetLevelUpExpRequireText;
		}
		L.RegFunction("GetLevelUpExpRequireText", levelUpExpRequireTextFunction);
		if (expLevelUpRateFunction == null)
		{
			expLevelUpRateFunction = GetExpLevelUpRate;
		}
		L.RegFunction("GetExpLevelUpRate", expLevelUpRateFunction);
		if (expLevelUpTextFunction == null)
		{
			expLevelUpTextFunction = GetExpLevelUpText;
		}
		L.RegFunction("GetExpLevelUpText", expLevelUpTextFunction);
		if (createFunction == null)
		{
			createFunction = _CreateDataPlayerBase;
		}
		// Scripts construct players by calling DataPlayerBase.New(), which is routed to
		// _CreateDataPlayerBase.
		L.RegFunction("New", createFunction);
		if (toStringFunction == null)
		{
			// op_ToString lets tostring(player) in Lua return the C# object's string form.
			toStringFunction = ToLua.op_ToString;
		}
		L.RegFunction("__tostring", toStringFunction);
		if (getNameFunction == null)
		{
			getNameFunction = get_name;
		}
		if (setNameFunction == null)
		{
			setNameFunction = set_name;
		}
		L.RegVar("name", getNameFunction, setNameFunction);
		if (getStarFunction == null)
		{
			getStarFunction = get_star;
		}
		if (setStarFunction == null)
		{
			setStarFunction = set_star;
		}
		L.RegVar("star", getStarFunction, setStarFunction);
		if (getInitFunction == null)
		{
			getInitFunction = get_init;
		}
		if (setInitFunction == null)
		{
			setInitFunction = set_init;
		}
		L.RegVar("init", getInitFunction, setInitFunction);
		if (getExpFieldFunction == null)
		{
			getExpFieldFunction = get__exp;
		}
		if (setExpFieldFunction == null)
		{
			setExpFieldFunction = set__exp;
		}
		// The underscore names push and accept the CibaTPInt objects themselves. The exp,
		// level and talentTechPoint entries below push and accept plain integers.
		L.RegVar("_exp", getExpFieldFunction, setExpFieldFunction);
		if (getLevelFieldFunction == null)
		{
			getLevelFieldFunction = get__level;
		}
		if (setLevelFieldFunction == null)
		{
			setLevelFieldFunction = set__level;
		}
		L.RegVar("_level", getLevelFieldFunction, setLevelFieldFunction);
		if (getTalentTechPointFieldFunction == null)
		{
			getTalentTechPointFieldFunction = get__talentTechPoint;
		}
		if (setTalentTechPointFieldFunction == null)
		{
			setTalentTechPointFieldFunction = set__talentTechPoint;
		}
		L.RegVar("_talentTechPoint", getTalentTechPointFieldFunction, setTalentTechPointFieldFunction);
		if (getNickNameFunction == null)
		{
			getNickNameFunction = get_nickName;
		}
		if (setNickNameFunction == null)
		{
			setNickNameFunction = set_nickName;
		}
		L.RegVar("nickName", getNickNameFunction, setNickNameFunction);
		if (getTotalTalentTechPointFunction == null)
		{
			getTotalTalentTechPointFunction = get_totalTalentTechPoint;
		}
		// Passing null as the setter gives totalTalentTechPoint only a getter, so this binding
		// offers scripts no way to assign it.
		L.RegVar("totalTalentTechPoint", getTotalTalentTechPointFunction, null);
		if (getTalentTechPointFunction == null)
		{
			getTalentTechPointFunction = get_talentTechPoint;
		}
		if (setTalentTechPointFunction == null)
		{
			setTalentTechPointFunction = set_talentTechPoint;
		}
		L.RegVar("talentTechPoint", getTalentTechPointFunction, setTalentTechPointFunction);
		if (getLevelFunction == null)
		{
			getLevelFunction = get_level;
		}
		if (setLevelFunction == null)
		{
			setLevelFunction = set_level;
		}
		L.RegVar("level", getLevelFunction, setLevelFunction);
		if (getExpFunction == null)
		{
			getExpFunction = get_exp;
		}
		if (setExpFunction == null)
		{
			setExpFunction = set_exp;
		}
		L.RegVar("exp", getExpFunction, setExpFunction);
		// Closes the class block opened by BeginClass, finishing the registration of every member
		// added since then.
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as a native-callable callback, which IL2CPP builds need for
	/// static methods handed to Lua as function pointers. The same applies to every callback below.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateDataPlayerBase(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			// Only the zero-argument form is accepted. DataPlayerBase.New() pushes one new player
			// and returns 1, while New(x) with any argument raises the ctor error below.
			if (count == 0)
			{
				DataPlayerBase created = new DataPlayerBase();
				ToLua.PushObject(L, created);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: DataPlayerBase.New");
		}
		catch (Exception e)
		{
			// Converts the exception into a Lua error so it unwinds inside the script rather than
			// across the native boundary.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int TP_Check(IntPtr L)
	{
		try
		{
			// Exactly one argument, the player, is required. A wrong count or a non-player value
			// raises a Lua error before TP_Check runs. Returning 0 tells Lua the call produced no
			// values.
			ToLua.CheckArgsCount(L, 1);
			DataPlayerBase player = (DataPlayerBase)ToLua.CheckObject<DataPlayerBase>(L, 1);
			player.TP_Check();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FillData(IntPtr L)
	{
		try
		{
			// Dispatches on the type of argument 2 because FillData has two overloads. A
			// CibaRequest is tried first, then a JSONObject. Any other count or type, such as
			// player:FillData(5), falls through to the Lua error below.
			int count = LuaDLL.lua_gettop(L);
			if (count == 2 && TypeChecker.CheckTypes<CibaRequest>(L, 2))
			{
				// The player is checked only after a branch has matched, so a bad first argument
				// is reported as a type error for argument 1.
				DataPlayerBase player = (DataPlayerBase)ToLua.CheckObject<DataPlayerBase>(L, 1);
				CibaRequest request = (CibaRequest)ToLua.ToObject(L, 2);
				player.FillData(request);
				return 0;
			}
			if (count == 2 && TypeChecker.CheckTypes<JSONObject>(L, 2))
			{
				DataPlayerBase player = (DataPlayerBase)ToLua.CheckObject<DataPlayerBase>(L, 1);
				JSONObject json = (JSONObject)ToLua.ToObject(L, 2);
				player.FillData(json);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: DataPlayerBase.FillData");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CheckData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DataPlayerBase player = (DataPlayerBase)ToLua.CheckObject<DataPlayerBase>(L, 1);
			// Unlike FillData, this accepts only a CibaRequest as argument 2. CheckObject
			// raises a type error for anything else, including a JSONObject.
			CibaRequest request = (CibaRequest)ToLua.CheckObject<CibaRequest>(L, 2);
			player.CheckData(request);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AS_ExpAdd(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			DataPlayerBase player = (DataPlayerBase)ToLua.CheckObject<DataPlayerBase>(L, 1);
			// luaL_checknumber returns a double, and the cast truncates it toward zero, so 12.9
			// becomes 12 and -3.7 becomes -3. A non-number argument raises a Lua error.
			int amount = (int)LuaDLL.luaL_checknumber(L, 2);
			JSONObject json = (JSONObject)ToLua.CheckObject<JSONObject>(L, 3);
			bool result = player.AS_ExpAdd(amount, json);
			// The bool from AS_ExpAdd is the single value returned to the script, hence return 1.
			LuaDLL.lua_pushboolean(L, result);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AS_LevelUp(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			DataPlayerBase player = (DataPlayerBase)ToLua.CheckObject<DataPlayerBase>(L, 1);
			// Both numbers are truncated the same way as AS_ExpAdd's amount and are passed to
			// AS_LevelUp in stack order, arguments 2 then 3. All four arguments, the player
			// included, must be present.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			JSONObject arg2 = (JSONObject)ToLua.CheckObject<JSONObject>(L, 4);
			bool result = player.AS_LevelUp(arg0, arg1, arg2);
			LuaDLL.lua_pushboolean(L, result);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CheckLevelUp(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DataPlayerBase player = (DataPlayerBase)ToLua.CheckObject<DataPlayerBase>(L, 1);
			// The wrapper adds no logic of its own. It forwards the bool to Lua as a boolean
			// value.
			bool result = player.CheckLevelUp();
			LuaDLL.lua_pushboolean(L, result);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetLevelUpExpRequire(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DataPlayerBase player = (DataPlayerBase)ToLua.CheckObject<DataPlayerBase>(L, 1);
			int result = player.GetLevelUpExpRequire();
			// The int is pushed as a Lua integer, so scripts receive a whole number.
			LuaDLL.lua_pushinteger(L, result);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetLevelUpExpRequireText(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DataPlayerBase player = (DataPlayerBase)ToLua.CheckObject<DataPlayerBase>(L, 1);
			string result = player.GetLevelUpExpRequireText();
			// The returned string is copied onto the Lua stack as a Lua string.
			LuaDLL.lua_pushstring(L, result);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetExpLevelUpRate(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DataPlayerBase player = (DataPlayerBase)ToLua.CheckObject<DataPlayerBase>(L, 1);
			float result = player.GetExpLevelUpRate();
			// The float widens to a Lua number, which is a double. A rate such as 0.3f therefore
			// reads back in Lua as about 0.30000001192 rather than exactly 0.3.
			LuaDLL.lua_pushnumber(L, result);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetExpLevelUpText(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DataPlayerBase player = (DataPlayerBase)ToLua.CheckObject<DataPlayerBase>(L, 1);
			string result = player.GetExpLevelUpText();
			LuaDLL.lua_pushstring(L, result);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_name(IntPtr L)
	{
		// target is declared outside try so the catch can pass it to ToLua. ToObject does no type
		// check of its own, so the cast is what rejects a value of another type.
		object target = null;
		try
		{
			target = ToLua.ToObject(L, 1);
			DataPlayerBase player = (DataPlayerBase)target;
			LuaDLL.lua_pushstring(L, player.name);
			return 1;
		}
		catch (Exception e)
		{
			// When the player is nil, reading name throws, and this text is the one supplied for
			// reporting that nil receiver to the script.
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index name on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_star(IntPtr L)
	{
		object target = null;
		try
		{
			target = ToLua.ToObject(L, 1);
			DataPlayerBase player = (DataPlayerBase)target;
			LuaDLL.lua_pushinteger(L, player.star);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index star on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_init(IntPtr L)
	{
		object target = null;
		try
		{
			target = ToLua.ToObject(L, 1);
			DataPlayerBase player = (DataPlayerBase)target;
			LuaDLL.lua_pushboolean(L, player.init);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index init on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get__exp(IntPtr L)
	{
		object target = null;
		try
		{
			target = ToLua.ToObject(L, 1);
			DataPlayerBase player = (DataPlayerBase)target;
			// PushObject hands Lua the CibaTPInt object itself as userdata, not a number.
			// Scripts therefore get a reference to the object.
			ToLua.PushObject(L, player._exp);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index _exp on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get__level(IntPtr L)
	{
		object target = null;
		try
		{
			target = ToLua.ToObject(L, 1);
			DataPlayerBase player = (DataPlayerBase)target;
			ToLua.PushObject(L, player._level);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index _level on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get__talentTechPoint(IntPtr L)
	{
		object target = null;
		try
		{
			target = ToLua.ToObject(L, 1);
			DataPlayerBase player = (DataPlayerBase)target;
			// Same pattern as _exp: the CibaTPInt object is pushed as userdata, not converted
			// to a number.
			ToLua.PushObject(L, player._talentTechPoint);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index _talentTechPoint on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_nickName(IntPtr L)
	{
		object target = null;
		try
		{
			target = ToLua.ToObject(L, 1);
			DataPlayerBase player = (DataPlayerBase)target;
			LuaDLL.lua_pushstring(L, player.nickName);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index nickName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_totalTalentTechPoint(IntPtr L)
	{
		object target = null;
		try
		{
			target = ToLua.ToObject(L, 1);
			DataPlayerBase player = (DataPlayerBase)target;
			// Pushed as a Lua integer. Because Register gives this entry no setter, this getter is
			// its only access path.
			LuaDLL.lua_pushinteger(L, player.totalTalentTechPoint);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index totalTalentTechPoint on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_talentTechPoint(IntPtr L)
	{
		object target = null;
		try
		{
			target = ToLua.ToObject(L, 1);
			DataPlayerBase player = (DataPlayerBase)target;
			LuaDLL.lua_pushinteger(L, player.talentTechPoint);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index talentTechPoint on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_level(IntPtr L)
	{
		object target = null;
		try
		{
			target = ToLua.ToObject(L, 1);
			DataPlayerBase player = (DataPlayerBase)target;
			LuaDLL.lua_pushinteger(L, player.level);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index level on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_exp(IntPtr L)
	{
		object target = null;
		try
		{
			target = ToLua.ToObject(L, 1);
			DataPlayerBase player = (DataPlayerBase)target;
			LuaDLL.lua_pushinteger(L, player.exp);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index exp on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_name(IntPtr L)
	{
		object target = null;
		try
		{
			target = ToLua.ToObject(L, 1);
			DataPlayerBase player = (DataPlayerBase)target;
			// Setters take the player at index 1 and the new value at index 2. They push nothing
			// and return 0.
			player.name = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index name on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_star(IntPtr L)
	{
		object target = null;
		try
		{
			target = ToLua.ToObject(L, 1);
			DataPlayerBase player = (DataPlayerBase)target;
			// The assigned number is truncated toward zero, so player.star = 2.5 stores 2.
			player.star = (int)LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index star on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_init(IntPtr L)
	{
		object target = null;
		try
		{
			target = ToLua.ToObject(L, 1);
			DataPlayerBase player = (DataPlayerBase)target;
			// luaL_checkboolean requires an actual Lua boolean. A truthy value such as 1 raises an
			// error instead of counting as true.
			player.init = LuaDLL.luaL_checkboolean(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index init on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set__exp(IntPtr L)
	{
		object target = null;
		try
		{
			target = ToLua.ToObject(L, 1);
			DataPlayerBase player = (DataPlayerBase)target;
			// Assigning replaces the whole CibaTPInt object. A plain number, as in player._exp
			// = 5, raises a type error because CheckObject demands a CibaTPInt.
			player._exp = (CibaTPInt)ToLua.CheckObject<CibaTPInt>(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index _exp on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set__level(IntPtr L)
	{
		object target = null;
		try
		{
			target = ToLua.ToObject(L, 1);
			DataPlayerBase player = (DataPlayerBase)target;
			player._level = (CibaTPInt)ToLua.CheckObject<CibaTPInt>(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index _level on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set__talentTechPoint(IntPtr L)
	{
		object target = null;
		try
		{
			target = ToLua.ToObject(L, 1);
			DataPlayerBase player = (DataPlayerBase)target;
			// Same rule as _exp: only a CibaTPInt object can be assigned here.
			player._talentTechPoint = (CibaTPInt)ToLua.CheckObject<CibaTPInt>(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index _talentTechPoint on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_nickName(IntPtr L)
	{
		object target = null;
		try
		{
			target = ToLua.ToObject(L, 1);
			DataPlayerBase player = (DataPlayerBase)target;
			// The value at index 2 must be a string, as checked by CheckString; the result
			// replaces nickName.
			player.nickName = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index nickName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_talentTechPoint(IntPtr L)
	{
		object target = null;
		try
		{
			target = ToLua.ToObject(L, 1);
			DataPlayerBase player = (DataPlayerBase)target;
			// The number is truncated toward zero before assignment, so 3.9 stores 3.
			player.talentTechPoint = (int)LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index talentTechPoint on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_level(IntPtr L)
	{
		object target = null;
		try
		{
			target = ToLua.ToObject(L, 1);
			DataPlayerBase player = (DataPlayerBase)target;
			// Same truncation as the other integer setters: 7.99 stores 7.
			player.level = (int)LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index level on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_exp(IntPtr L)
	{
		object target = null;
		try
		{
			target = ToLua.ToObject(L, 1);
			DataPlayerBase player = (DataPlayerBase)target;
			// Truncation toward zero also applies to negatives, so -0.5 stores 0 rather than -1.
			player.exp = (int)LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index exp on a nil value");
		}
	}
}
