/*
 * Exposes CustomUnit to Lua through tolua as a class derived from AssembleUnit, with five methods,
 * an equality operator, string conversion and four read-only fields. Register must run once
 * against a LuaState before Lua can use the class. It binds each name to a static callback that
 * Lua invokes with its stack pointer. Each callback reads the Lua arguments with the receiver at
 * index 1, converts them and calls the matching CustomUnit member. It then returns how many values
 * it pushed, or turns any thrown exception into a Lua error.
 */
using System;
using LuaInterface;

public class CustomUnitWrap
{
	/// <summary>
	/// Each delegate is created on first registration and kept in a static field, so later Register
	/// calls reuse the same instance and native Lua keeps holding a delegate that managed code
	/// still references.
	/// </summary>
	private static LuaInterface.LuaCSFunction initFunction;
	private static LuaInterface.LuaCSFunction resetStatPointFunction;
	private static LuaInterface.LuaCSFunction addStatPointFunction;
	private static LuaInterface.LuaCSFunction saveSlotsFunction;
	private static LuaInterface.LuaCSFunction setNickNameFunction;
	private static LuaInterface.LuaCSFunction equalityFunction;
	private static LuaInterface.LuaCSFunction toStringFunction;
	private static LuaInterface.LuaCSFunction customUnitIdGetter;
	private static LuaInterface.LuaCSFunction nickNameGetter;
	private static LuaInterface.LuaCSFunction dataCustomUnitGetter;
	private static LuaInterface.LuaCSFunction scoreGetter;

	public CustomUnitWrap()
	{
	}

	/// <summary>
	/// Every BeginClass must be closed by EndClass, and every RegFunction or RegVar between them
	/// attaches to the CustomUnit table.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// AssembleUnit is named as the base, so members not registered here fall through to
		// whatever is registered for AssembleUnit.
		L.BeginClass(typeof(CustomUnit), typeof(AssembleUnit), null);
		L.RegFunction("Init", initFunction ?? (initFunction = new LuaInterface.LuaCSFunction(CustomUnitWrap.Init)));
		L.RegFunction("ResetStatPoint", resetStatPointFunction ?? (resetStatPointFunction = new LuaInterface.LuaCSFunction(CustomUnitWrap.ResetStatPoint)));
		L.RegFunction("AddStatPoint", addStatPointFunction ?? (addStatPointFunction = new LuaInterface.LuaCSFunction(CustomUnitWrap.AddStatPoint)));
		L.RegFunction("SaveSlots", saveSlotsFunction ?? (saveSlotsFunction = new LuaInterface.LuaCSFunction(CustomUnitWrap.SaveSlots)));
		L.RegFunction("SetNickName", setNickNameFunction ?? (setNickNameFunction = new LuaInterface.LuaCSFunction(CustomUnitWrap.SetNickName)));
		// Lua's == on two CustomUnit userdata is routed to op_Equality below instead of Lua's
		// default identity comparison.
		L.RegFunction("__eq", equalityFunction ?? (equalityFunction = new LuaInterface.LuaCSFunction(CustomUnitWrap.op_Equality)));
		L.RegFunction("__tostring", toStringFunction ?? (toStringFunction = new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString)));
		// The setter slot is null, so these four fields can be read from Lua but not assigned.
		L.RegVar("customUnitId", customUnitIdGetter ?? (customUnitIdGetter = new LuaInterface.LuaCSFunction(CustomUnitWrap.get_customUnitId)), null);
		L.RegVar("nickName", nickNameGetter ?? (nickNameGetter = new LuaInterface.LuaCSFunction(CustomUnitWrap.get_nickName)), null);
		L.RegVar("dataCustomUnit", dataCustomUnitGetter ?? (dataCustomUnitGetter = new LuaInterface.LuaCSFunction(CustomUnitWrap.get_dataCustomUnit)), null);
		L.RegVar("score", scoreGetter ?? (scoreGetter = new LuaInterface.LuaCSFunction(CustomUnitWrap.get_score)), null);
		L.EndClass();
	}

	/// <summary>
	/// Dispatches between two Init overloads by argument count, where the receiver counts as one:
	/// unit:Init() gives 1, and unit:Init(playerData, n) gives 3. Any other count, such as 2,
	/// raises a Lua error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Init(System.IntPtr L)
	{
		int result;
		try
		{
			int count = LuaDLL.lua_gettop(L);
			if (count == 1)
			{
				CustomUnit customUnit = (CustomUnit)ToLua.CheckObject<CustomUnit>(L, 1);
				customUnit.Init();
				result = 0;
			}
			else
			{
				if (count != 3)
				{
					result = LuaDLL.luaL_throw(L, "invalid arguments to method: CustomUnit.Init");
				}
				else
				{
					CustomUnit customUnit = (CustomUnit)ToLua.CheckObject<CustomUnit>(L, 1);
					PlayerData arg0 = (PlayerData)ToLua.CheckObject<PlayerData>(L, 2);
					// The Lua number arrives as a double, and the cast truncates toward zero, so
					// 2.9 becomes 2 and -2.9 becomes -2.
					int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
					customUnit.Init(arg0, arg1);
					result = 0;
				}
			}
		}
		catch (System.Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int ResetStatPoint(System.IntPtr L)
	{
		int result;
		try
		{
			// The count includes the receiver, so unit:ResetStatPoint(change) is 2 arguments.
			ToLua.CheckArgsCount(L, 2);
			CustomUnit customUnit = (CustomUnit)ToLua.CheckObject<CustomUnit>(L, 1);
			IAmountChange amountChange = (IAmountChange)ToLua.CheckObject<IAmountChange>(L, 2);
			customUnit.ResetStatPoint(amountChange);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int AddStatPoint(System.IntPtr L)
	{
		int result;
		try
		{
			// Both stat arguments are doubles truncated to int in the same way as in Init.
			ToLua.CheckArgsCount(L, 3);
			CustomUnit customUnit = (CustomUnit)ToLua.CheckObject<CustomUnit>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			customUnit.AddStatPoint(arg0, arg1);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SaveSlots(System.IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CustomUnit customUnit = (CustomUnit)ToLua.CheckObject<CustomUnit>(L, 1);
			customUnit.SaveSlots();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetNickName(System.IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CustomUnit customUnit = (CustomUnit)ToLua.CheckObject<CustomUnit>(L, 1);
			// CheckString raises a Lua error unless argument 2 can be read as a string.
			string nickName = ToLua.CheckString(L, 2);
			customUnit.SetNickName(nickName);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	/// <summary>
	/// Unlike the other methods, this reads both operands with ToObject rather than CheckObject and
	/// casts them to UnityEngine.Object. Unity's overloaded == then applies, so a destroyed object
	/// compares equal to null.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			// One boolean is pushed, so the return count is 1.
			LuaDLL.lua_pushboolean(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_customUnitId(System.IntPtr L)
	{
		// obj is declared outside the try so the catch can pass it to the error call together with
		// the nil-index message.
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// A receiver of another type makes this cast throw, and the catch reports it.
			CustomUnit customUnit = (CustomUnit)obj;
			int customUnitId = customUnit.customUnitId;
			LuaDLL.lua_pushinteger(L, customUnitId);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index customUnitId on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_nickName(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			CustomUnit customUnit = (CustomUnit)obj;
			string nickName = customUnit.nickName;
			LuaDLL.lua_pushstring(L, nickName);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index nickName on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_dataCustomUnit(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			CustomUnit customUnit = (CustomUnit)obj;
			DataCustomUnit dataCustomUnit = customUnit.dataCustomUnit;
			// PushObject hands Lua a userdata for the DataCustomUnit instance rather than a plain
			// Lua value.
			ToLua.PushObject(L, dataCustomUnit);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index dataCustomUnit on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_score(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			CustomUnit customUnit = (CustomUnit)obj;
			// The score is pushed as a Lua integer, the same way customUnitId is read above.
			int score = customUnit.score;
			LuaDLL.lua_pushinteger(L, score);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index score on a nil value");
		}
		return result;
	}
}
