/*
 * Exposes DataAccount to Lua through tolua, with a zero-argument constructor, a static JSON-type
 * lookup, balance-changing and balance-checking methods, an indexer and four read-only balance
 * fields. Register binds each Lua name to a static callback that reads arguments from the Lua
 * stack, calls DataAccount and pushes at most one result. Indexing by AccountType is available in
 * two ways: get_Item, and the "this" variable, which hands back a bound getter. Both end in the
 * same dataAccount[accountType] lookup. Exceptions inside any callback become Lua errors instead
 * of escaping into native code.
 */
using WelveNo;
using System;
using LuaInterface;

public class DataAccountWrap
{
	/// <summary>
	/// The delegates are cached in static fields so repeated registration reuses them and native
	/// Lua never holds a delegate that managed code has dropped.
	/// </summary>
	private static LuaInterface.LuaCSFunction tpCheckFunction;
	private static LuaInterface.LuaCSFunction getJsonTypeFunction;
	private static LuaInterface.LuaCSFunction taskPullFunction;
	private static LuaInterface.LuaCSFunction fillDataFromRspFunction;
	private static LuaInterface.LuaCSFunction costFunction;
	private static LuaInterface.LuaCSFunction addFunction;
	private static LuaInterface.LuaCSFunction checkBalanceFunction;
	private static LuaInterface.LuaCSFunction getItemFunction;
	private static LuaInterface.LuaCSFunction createFunction;
	private static LuaInterface.LuaCSFunction thisFunction;
	private static LuaInterface.LuaCSFunction toStringFunction;
	private static LuaInterface.LuaCSFunction moneyGetter;
	private static LuaInterface.LuaCSFunction billGetter;
	private static LuaInterface.LuaCSFunction crystalGetter;
	private static LuaInterface.LuaCSFunction productPointGetter;
	private static LuaInterface.LuaCSFunction getThisFunction;

	public DataAccountWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		// The base is object, so DataAccount inherits no other registered Lua members.
		L.BeginClass(typeof(DataAccount), typeof(object), null);
		L.RegFunction("TP_Check", tpCheckFunction ?? (tpCheckFunction = new LuaInterface.LuaCSFunction(DataAccountWrap.TP_Check)));
		L.RegFunction("GetJsonType", getJsonTypeFunction ?? (getJsonTypeFunction = new LuaInterface.LuaCSFunction(DataAccountWrap.GetJsonType)));
		L.RegFunction("TaskPull", taskPullFunction ?? (taskPullFunction = new LuaInterface.LuaCSFunction(DataAccountWrap.TaskPull)));
		L.RegFunction("FillDataFromRsp", fillDataFromRspFunction ?? (fillDataFromRspFunction = new LuaInterface.LuaCSFunction(DataAccountWrap.FillDataFromRsp)));
		L.RegFunction("AS_Cost", costFunction ?? (costFunction = new LuaInterface.LuaCSFunction(DataAccountWrap.AS_Cost)));
		L.RegFunction("AS_Add", addFunction ?? (addFunction = new LuaInterface.LuaCSFunction(DataAccountWrap.AS_Add)));
		L.RegFunction("CheckBalance", checkBalanceFunction ?? (checkBalanceFunction = new LuaInterface.LuaCSFunction(DataAccountWrap.CheckBalance)));
		L.RegFunction("get_Item", getItemFunction ?? (getItemFunction = new LuaInterface.LuaCSFunction(DataAccountWrap.get_Item)));
		// "New" is the only way Lua can construct a DataAccount, and it accepts no arguments.
		L.RegFunction("New", createFunction ?? (createFunction = new LuaInterface.LuaCSFunction(DataAccountWrap._CreateDataAccount)));
		// Reading account.this yields a callable bound to the account rather than a value; see
		// _this below.
		L.RegVar("this", thisFunction ?? (thisFunction = new LuaInterface.LuaCSFunction(DataAccountWrap._this)), null);
		L.RegFunction("__tostring", toStringFunction ?? (toStringFunction = new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString)));
		L.RegVar("money", moneyGetter ?? (moneyGetter = new LuaInterface.LuaCSFunction(DataAccountWrap.get_money)), null);
		L.RegVar("bill", billGetter ?? (billGetter = new LuaInterface.LuaCSFunction(DataAccountWrap.get_bill)), null);
		L.RegVar("crystal", crystalGetter ?? (crystalGetter = new LuaInterface.LuaCSFunction(DataAccountWrap.get_crystal)), null);
		L.RegVar("productPoint", productPointGetter ?? (productPointGetter = new LuaInterface.LuaCSFunction(DataAccountWrap.get_productPoint)), null);
		L.EndClass();
	}

	/// <summary>
	/// Only zero arguments are accepted. DataAccount.New(x) with any argument raises a Lua error
	/// instead of ignoring the extra value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateDataAccount(System.IntPtr L)
	{
		int result;
		try
		{
			int count = LuaDLL.lua_gettop(L);
			if (count == 0)
			{
				DataAccount obj = new DataAccount();
				ToLua.PushObject(L, obj);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: DataAccount.New");
			}
		}
		catch (System.Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// This is the getter that _this binds. Lua passes the account and an AccountType, and it
	/// returns the same integer that get_Item returns.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _get_this(System.IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DataAccount dataAccount = (DataAccount)ToLua.CheckObject<DataAccount>(L, 1);
			AccountType accountType = (AccountType)ToLua.CheckObject(L, 2, typeof(AccountType));
			int value = dataAccount[accountType];
			LuaDLL.lua_pushinteger(L, value);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// Runs when Lua reads account.this. It copies the account at index 1 to the top of the stack,
	/// and tolua_bindthis pairs that copy with _get_this so a later account.this[accountType]
	/// lookup reaches the indexer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _this(System.IntPtr L)
	{
		int result;
		try
		{
			LuaDLL.lua_pushvalue(L, 1);
			// The getter delegate is created lazily here, not in Register, and is cached after the
			// first read of "this". The null argument means no setter is bound.
			LuaDLL.tolua_bindthis(L, (DataAccountWrap.getThisFunction ?? (DataAccountWrap.getThisFunction = new LuaInterface.LuaCSFunction(DataAccountWrap._get_this))), null);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int TP_Check(System.IntPtr L)
	{
		int result;
		try
		{
			// The receiver is the only argument, as in account:TP_Check().
			ToLua.CheckArgsCount(L, 1);
			DataAccount dataAccount = (DataAccount)ToLua.CheckObject<DataAccount>(L, 1);
			dataAccount.TP_Check();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetJsonType(System.IntPtr L)
	{
		int result;
		try
		{
			// GetJsonType is static, so argument 1 is the AccountType itself with no receiver in
			// front of it: DataAccount.GetJsonType(t) gives a count of 1.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject with the enum type raises a Lua error unless argument 1 converts to an
			// AccountType.
			AccountType accountType = (AccountType)ToLua.CheckObject(L, 1, typeof(AccountType));
			string jsonType = DataAccount.GetJsonType(accountType);
			LuaDLL.lua_pushstring(L, jsonType);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int TaskPull(System.IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DataAccount dataAccount = (DataAccount)ToLua.CheckObject<DataAccount>(L, 1);
			// The returned CibaRequestTask is pushed as userdata for the Lua caller to hold.
			CibaRequestTask o = dataAccount.TaskPull();
			ToLua.PushObject(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int FillDataFromRsp(System.IntPtr L)
	{
		int result;
		try
		{
			// The response object is the second argument after the receiver, and nothing is pushed
			// back to Lua.
			ToLua.CheckArgsCount(L, 2);
			DataAccount dataAccount = (DataAccount)ToLua.CheckObject<DataAccount>(L, 1);
			CibaRequest request = (CibaRequest)ToLua.CheckObject<CibaRequest>(L, 2);
			dataAccount.FillDataFromRsp(request);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// AS_Cost and AS_Add take the same three arguments: the account, an AccountChange and a
	/// JSONObject. Only AS_Cost returns a value to Lua, the boolean from DataAccount.AS_Cost.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int AS_Cost(System.IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			DataAccount dataAccount = (DataAccount)ToLua.CheckObject<DataAccount>(L, 1);
			// AccountChange is read through StackTraits rather than CheckObject, so its conversion
			// from the Lua value follows the traits registered for that type.
			AccountChange accountChange = StackTraits<AccountChange>.Check(L, 2);
			JSONObject json = (JSONObject)ToLua.CheckObject<JSONObject>(L, 3);
			bool value = dataAccount.AS_Cost(accountChange, json);
			LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int AS_Add(System.IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			DataAccount dataAccount = (DataAccount)ToLua.CheckObject<DataAccount>(L, 1);
			AccountChange accountChange = StackTraits<AccountChange>.Check(L, 2);
			JSONObject json = (JSONObject)ToLua.CheckObject<JSONObject>(L, 3);
			// Nothing is pushed, so the Lua caller receives no return value.
			dataAccount.AS_Add(accountChange, json);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int CheckBalance(System.IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			DataAccount dataAccount = (DataAccount)ToLua.CheckObject<DataAccount>(L, 1);
			AccountType accountType = (AccountType)ToLua.CheckObject(L, 2, typeof(AccountType));
			// The amount is a Lua double truncated toward zero, so checking 10.7 checks a balance
			// of 10.
			int amount = (int)LuaDLL.luaL_checknumber(L, 3);
			bool value = dataAccount.CheckBalance(accountType, amount);
			LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// Registered under the name "get_Item", so Lua can call account:get_Item(t) directly as well
	/// as through the bound "this" getter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Item(System.IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DataAccount dataAccount = (DataAccount)ToLua.CheckObject<DataAccount>(L, 1);
			AccountType accountType = (AccountType)ToLua.CheckObject(L, 2, typeof(AccountType));
			int value = dataAccount[accountType];
			LuaDLL.lua_pushinteger(L, value);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_money(System.IntPtr L)
	{
		// obj is hoisted out of the try so the catch can report a nil receiver using the nil-index
		// message.
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			DataAccount dataAccount = (DataAccount)obj;
			int money = dataAccount.money;
			LuaDLL.lua_pushinteger(L, money);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index money on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_bill(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			DataAccount dataAccount = (DataAccount)obj;
			// The bill balance is pushed as a Lua integer, like the other three balance getters.
			int bill = dataAccount.bill;
			LuaDLL.lua_pushinteger(L, bill);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index bill on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_crystal(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			DataAccount dataAccount = (DataAccount)obj;
			// A receiver that is not a DataAccount makes this cast throw, and the catch raises it
			// as a Lua error.
			int crystal = dataAccount.crystal;
			LuaDLL.lua_pushinteger(L, crystal);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index crystal on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_productPoint(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			DataAccount dataAccount = (DataAccount)obj;
			// productPoint is pushed in the same way as the other three balances.
			int productPoint = dataAccount.productPoint;
			LuaDLL.lua_pushinteger(L, productPoint);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index productPoint on a nil value");
		}
		return result;
	}
}
