/*
 * Lets Lua scripts running under ToLua create and use DataAssembleUnit objects. Register builds a
 * Lua class table that binds a constructor, three query methods taking a PlayerData, a string
 * conversion, and get/set pairs for the rootId, slots and spAdds fields. Each bound function reads
 * its arguments from the Lua stack, calls the C# member, pushes any result, and returns how many
 * values it pushed. Every C# exception is caught and turned into a Lua error through
 * toluaL_exception.
 */
using System;
using LuaInterface;


public class DataAssembleUnitWrap
{
	/// <summary>
	/// Every registration call has to sit between BeginClass and EndClass, because that pair opens
	/// and closes the class table the names are added to.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(DataAssembleUnit), typeof(System.Object));
		L.RegFunction("TP_Check", TP_Check);
		L.RegFunction("GetUnitName", GetUnitName);
		L.RegFunction("GetLevel", GetLevel);
		L.RegFunction("GetScore", GetScore);
		L.RegFunction("New", _CreateDataAssembleUnit);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("rootId", get_rootId, set_rootId);
		L.RegVar("slots", get_slots, set_slots);
		L.RegVar("spAdds", get_spAdds, set_spAdds);
		L.EndClass();
	}

	/// <summary>
	/// Runs when Lua calls DataAssembleUnit.New. The attribute marks it as a native callback so it
	/// can be called from the Lua runtime.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int _CreateDataAssembleUnit(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only the no-argument form is accepted. New(5) gives a count of 1 and raises the
			// invalid-arguments error.
			if (count == 0)
			{
				DataAssembleUnit obj = new DataAssembleUnit();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: DataAssembleUnit.New");
			}
		}
		catch(Exception e)
		{
			// The exception becomes a Lua error here, so it does not pass back across the native
			// call boundary.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int TP_Check(IntPtr L)
	{
		try
		{
			// The single argument is self, so Lua must use colon syntax, as in unit:TP_Check(). It
			// pushes nothing and returns 0.
			ToLua.CheckArgsCount(L, 1);
			DataAssembleUnit obj = (DataAssembleUnit)ToLua.CheckObject<DataAssembleUnit>(L, 1);
			obj.TP_Check();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetUnitName(IntPtr L)
	{
		try
		{
			// The count of 2 includes self, so the call is unit:GetUnitName(playerData). A second
			// argument that is not a PlayerData raises an error.
			ToLua.CheckArgsCount(L, 2);
			DataAssembleUnit obj = (DataAssembleUnit)ToLua.CheckObject<DataAssembleUnit>(L, 1);
			PlayerData arg0 = (PlayerData)ToLua.CheckObject<PlayerData>(L, 2);
			string o = obj.GetUnitName(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetLevel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DataAssembleUnit obj = (DataAssembleUnit)ToLua.CheckObject<DataAssembleUnit>(L, 1);
			PlayerData arg0 = (PlayerData)ToLua.CheckObject<PlayerData>(L, 2);
			int o = obj.GetLevel(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetScore(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DataAssembleUnit obj = (DataAssembleUnit)ToLua.CheckObject<DataAssembleUnit>(L, 1);
			PlayerData arg0 = (PlayerData)ToLua.CheckObject<PlayerData>(L, 2);
			int o = obj.GetScore(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The getters read self with ToObject instead of CheckObject. A nil self gives null, and
	/// reading the field then throws. The catch passes o so the error can report the nil-index
	/// message.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_rootId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DataAssembleUnit obj = (DataAssembleUnit)o;
			int ret = obj.rootId;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rootId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_slots(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DataAssembleUnit obj = (DataAssembleUnit)o;
			System.Collections.Generic.List<DataAssembleUnit.SSlot> ret = obj.slots;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index slots on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_spAdds(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DataAssembleUnit obj = (DataAssembleUnit)o;
			CibaTPInt[] ret = obj.spAdds;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spAdds on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_rootId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DataAssembleUnit obj = (DataAssembleUnit)o;
			// The Lua number is cast to int, which truncates toward zero: 3.7 stores 3 and -2.9
			// stores -2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.rootId = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rootId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_slots(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DataAssembleUnit obj = (DataAssembleUnit)o;
			// The value must already be a List of SSlot object on the Lua side. Anything else
			// fails the type check.
			System.Collections.Generic.List<DataAssembleUnit.SSlot> arg0 = (System.Collections.Generic.List<DataAssembleUnit.SSlot>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<DataAssembleUnit.SSlot>));
			obj.slots = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index slots on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_spAdds(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DataAssembleUnit obj = (DataAssembleUnit)o;
			// The value is checked as an array of CibaTPInt before it replaces the field.
			CibaTPInt[] arg0 = ToLua.CheckObjectArray<CibaTPInt>(L, 2);
			obj.spAdds = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spAdds on a nil value");
		}
	}
}
