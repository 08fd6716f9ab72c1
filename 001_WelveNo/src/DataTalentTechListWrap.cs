/*
 * Exposes DataTalentTechList to Lua scripts through ToLua. Register binds each Lua-visible name to
 * a static callback, and each callback takes the instance from stack index 1. The callback then
 * calls the matching C# member and returns the number of values it pushed back. Methods that take
 * a VSTalentTechType or a JSONObject check the argument's type before calling in. The techs and
 * init fields can be read and written, while dataTarget and dirty are read-only from Lua.
 * Exceptions in any callback are turned into Lua errors by toluaL_exception.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class DataTalentTechListWrap
{
	/// <summary>
	/// All registrations fall between BeginClass and EndClass, so they attach to the
	/// DataTalentTechList class table. Passing null as a RegVar setter leaves that field without a
	/// Lua assignment path.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(DataTalentTechList), typeof(System.Object), null);
		L.RegFunction("TP_Check", TP_Check);
		L.RegFunction("Check", Check);
		L.RegFunction("FillData", FillData);
		L.RegFunction("CheckData", CheckData);
		L.RegFunction("LazyPush", LazyPush);
		L.RegFunction("DP_Save", DP_Save);
		L.RegFunction("LevelUpTech", LevelUpTech);
		L.RegFunction("AS_Reset", AS_Reset);
		L.RegFunction("GetTech", GetTech);
		L.RegFunction("GetTechPointUsed", GetTechPointUsed);
		L.RegFunction("IsTechEnable", IsTechEnable);
		L.RegFunction("SetGlobal", SetGlobal);
		L.RegFunction("New", _CreateDataTalentTechList);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("techs", get_techs, set_techs);
		L.RegVar("init", get_init, set_init);
		L.RegVar("dataTarget", get_dataTarget, null);
		L.RegVar("dirty", get_dirty, null);
		L.EndClass();
	}

	/// <summary>
	/// Backs "New"; only a call with zero arguments builds and pushes an instance, and anything
	/// else raises a Lua error.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int _CreateDataTalentTechList(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				DataTalentTechList obj = new DataTalentTechList();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: DataTalentTechList.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Only the instance is expected, and nothing is pushed back, hence the 0 return.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int TP_Check(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DataTalentTechList obj = (DataTalentTechList)ToLua.CheckObject<DataTalentTechList>(L, 1);
			obj.TP_Check();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Needs the instance plus a DataPlayerBase; CheckObject raises a Lua error if argument 2 is of
	/// another type.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int Check(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DataTalentTechList obj = (DataTalentTechList)ToLua.CheckObject<DataTalentTechList>(L, 1);
			DataPlayerBase arg0 = (DataPlayerBase)ToLua.CheckObject<DataPlayerBase>(L, 2);
			obj.Check(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// FillData has two C# overloads, so the callback chooses between them from the Lua type of
	/// argument 2.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int FillData(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The WelveNo.CibaRequest overload is tested before the JSONObject one. A call with
			// two slots whose second value is neither type falls through to the error at the end.
			if (count == 2 && TypeChecker.CheckTypes<WelveNo.CibaRequest>(L, 2))
			{
				DataTalentTechList obj = (DataTalentTechList)ToLua.CheckObject<DataTalentTechList>(L, 1);
				WelveNo.CibaRequest arg0 = (WelveNo.CibaRequest)ToLua.ToObject(L, 2);
				obj.FillData(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<JSONObject>(L, 2))
			{
				DataTalentTechList obj = (DataTalentTechList)ToLua.CheckObject<DataTalentTechList>(L, 1);
				JSONObject arg0 = (JSONObject)ToLua.ToObject(L, 2);
				obj.FillData(arg0);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: DataTalentTechList.FillData");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Unlike FillData, this accepts only a WelveNo.CibaRequest, and any other second argument is
	/// rejected by CheckObject.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int CheckData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DataTalentTechList obj = (DataTalentTechList)ToLua.CheckObject<DataTalentTechList>(L, 1);
			WelveNo.CibaRequest arg0 = (WelveNo.CibaRequest)ToLua.CheckObject<WelveNo.CibaRequest>(L, 2);
			obj.CheckData(arg0);
			return 0;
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
			DataTalentTechList obj = (DataTalentTechList)ToLua.CheckObject<DataTalentTechList>(L, 1);
			obj.LazyPush();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// This class has a single DP_Save overload taking one JSONObject, so a plain count check is
	/// used instead of type dispatch.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int DP_Save(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DataTalentTechList obj = (DataTalentTechList)ToLua.CheckObject<DataTalentTechList>(L, 1);
			JSONObject arg0 = (JSONObject)ToLua.CheckObject<JSONObject>(L, 2);
			obj.DP_Save(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The tech kind is checked against typeof(VSTalentTechType) before the cast, so a value of the
	/// wrong type fails as a Lua error rather than an invalid cast.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int LevelUpTech(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DataTalentTechList obj = (DataTalentTechList)ToLua.CheckObject<DataTalentTechList>(L, 1);
			VSTalentTechType arg0 = (VSTalentTechType)ToLua.CheckObject(L, 2, typeof(VSTalentTechType));
			obj.LevelUpTech(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes one JSONObject besides the instance and returns nothing to Lua.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int AS_Reset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DataTalentTechList obj = (DataTalentTechList)ToLua.CheckObject<DataTalentTechList>(L, 1);
			JSONObject arg0 = (JSONObject)ToLua.CheckObject<JSONObject>(L, 2);
			obj.AS_Reset(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Pushes the int returned for the given tech kind as a Lua integer, giving the script one
	/// result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int GetTech(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DataTalentTechList obj = (DataTalentTechList)ToLua.CheckObject<DataTalentTechList>(L, 1);
			VSTalentTechType arg0 = (VSTalentTechType)ToLua.CheckObject(L, 2, typeof(VSTalentTechType));
			int ret = obj.GetTech(arg0);
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Only the instance is needed; the int from GetTechPointUsed is pushed as the single result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int GetTechPointUsed(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DataTalentTechList obj = (DataTalentTechList)ToLua.CheckObject<DataTalentTechList>(L, 1);
			int o = obj.GetTechPointUsed();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns one Lua boolean computed by IsTechEnable for the checked tech kind.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int IsTechEnable(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DataTalentTechList obj = (DataTalentTechList)ToLua.CheckObject<DataTalentTechList>(L, 1);
			VSTalentTechType arg0 = (VSTalentTechType)ToLua.CheckObject(L, 2, typeof(VSTalentTechType));
			bool o = obj.IsTechEnable(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Argument 2 must be a PlayerGlobalChars instance; it is handed to SetGlobal and nothing is
	/// pushed.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetGlobal(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DataTalentTechList obj = (DataTalentTechList)ToLua.CheckObject<DataTalentTechList>(L, 1);
			PlayerGlobalChars arg0 = (PlayerGlobalChars)ToLua.CheckObject<PlayerGlobalChars>(L, 2);
			obj.SetGlobal(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// ToObject lets a nil self through, so reading techs throws and toluaL_exception reports the
	/// nil index with this message.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_techs(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DataTalentTechList obj = (DataTalentTechList)o;
			List<DataTalentTech> ret = obj.techs;
			// The list is pushed with PushSealed, so the script receives the List<DataTalentTech>
			// object as it stands on the instance.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index techs on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_init(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DataTalentTechList obj = (DataTalentTechList)o;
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
	/// dataTarget is read from the class, so this works without looking at the stack.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_dataTarget(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, DataTalentTechList.dataTarget);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Read-only from Lua, since no setter is registered for dirty.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_dirty(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DataTalentTechList obj = (DataTalentTechList)o;
			bool ret = obj.dirty;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dirty on a nil value");
		}
	}

	/// <summary>
	/// Assigning from Lua replaces the whole techs list reference with the list given as argument
	/// 2. Argument 2 must pass the List&lt;DataTalentTech&gt; type check.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_techs(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DataTalentTechList obj = (DataTalentTechList)o;
			List<DataTalentTech> arg0 = (List<DataTalentTech>)ToLua.CheckObject(L, 2, typeof(List<DataTalentTech>));
			obj.techs = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index techs on a nil value");
		}
	}

	/// <summary>
	/// luaL_checkboolean rejects non-boolean values before init is assigned, so a failed call
	/// leaves the field unchanged.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_init(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DataTalentTechList obj = (DataTalentTechList)o;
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
