/*
 * Exposes DataGenericUnit to Lua through ToLua: Register declares the class with its methods, a
 * New constructor and read/write name, star and level fields, each bound to a static callback
 * below. Every callback reads its arguments from the Lua stack, calls the matching C# member,
 * pushes any result and returns the number of values it pushed. Overloads are picked by stack size
 * from lua_gettop, and for instance methods the object itself sits at index 1 and is counted.
 * Exceptions are caught inside each callback and handed to toluaL_exception, so they do not escape
 * the callback.
 */
using System;
using LuaInterface;

public class DataGenericUnitWrap
{
	public static void Register(LuaState L)
	{
		// BeginClass opens the class that the following RegFunction and RegVar calls fill in, and
		// EndClass closes it, so every registration must stay between the two.
		L.BeginClass(typeof(DataGenericUnit), typeof(System.Object));
		L.RegFunction("TP_Check", new LuaCSFunction(DataGenericUnitWrap.TP_Check));
		L.RegFunction("GetScore", new LuaCSFunction(DataGenericUnitWrap.GetScore));
		L.RegFunction("GetScore_", new LuaCSFunction(DataGenericUnitWrap.GetScore_));
		L.RegFunction("New", new LuaCSFunction(DataGenericUnitWrap._CreateDataGenericUnit));
		// Lets Lua's tostring on an instance go through ToLua.op_ToString.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// RegVar pairs a getter and a setter callback, so Lua can both read and assign obj.name.
		L.RegVar("name", new LuaCSFunction(DataGenericUnitWrap.get_name), new LuaCSFunction(DataGenericUnitWrap.set_name));
		L.RegVar("star", new LuaCSFunction(DataGenericUnitWrap.get_star), new LuaCSFunction(DataGenericUnitWrap.set_star));
		L.RegVar("level", new LuaCSFunction(DataGenericUnitWrap.get_level), new LuaCSFunction(DataGenericUnitWrap.set_level));
		L.EndClass();
	}

	/// <summary>
	/// Marks the static method as a callback that native Lua code calls through the LuaCSFunction
	/// delegate.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateDataGenericUnit(IntPtr L)
	{
		try
		{
			// The constructor is picked by argument count; for example, New("a", 3) gives count 2
			// and calls the (string, int) constructor.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				DataGenericUnit obj = new DataGenericUnit();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 1)
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				DataGenericUnit obj = new DataGenericUnit(arg0);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 2)
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				// luaL_checknumber raises a Lua error for a non-number, and the cast drops any
				// fraction, so 2.7 becomes 2.
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				DataGenericUnit obj = new DataGenericUnit(arg0,arg1);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 3)
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
				DataGenericUnit obj = new DataGenericUnit(arg0,arg1,arg2);
				ToLua.PushObject(L, obj);
				return 1;
			}
			// Four or more arguments fall through to here.
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: DataGenericUnit.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TP_Check(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			DataGenericUnit obj = (DataGenericUnit)ToLua.CheckObject<DataGenericUnit>(L, 1);
			obj.TP_Check();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetScore(IntPtr L)
	{
		try
		{
			// The count includes the instance, so obj:GetScore(p) gives 2 and obj:GetScore(p, n)
			// gives 3; any other count throws.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				DataGenericUnit obj = (DataGenericUnit)ToLua.CheckObject<DataGenericUnit>(L, 1);
				PlayerData arg0 = (PlayerData)ToLua.CheckObject<PlayerData>(L, 2);
				System.Int32 o = obj.GetScore(arg0);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 3)
			{
				DataGenericUnit obj = (DataGenericUnit)ToLua.CheckObject<DataGenericUnit>(L, 1);
				PlayerData arg0 = (PlayerData)ToLua.CheckObject<PlayerData>(L, 2);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				System.Int32 o = obj.GetScore(arg0,arg1);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: DataGenericUnit.GetScore");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetScore_(IntPtr L)
	{
		try
		{
			// GetScore_ is static, so no instance is on the stack and exactly four arguments are
			// required: player, string, int, int.
			ToLua.CheckArgsCount(L, 4);
			PlayerData arg0 = (PlayerData)ToLua.CheckObject<PlayerData>(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
			System.Int32 o = DataGenericUnit.GetScore_(arg0,arg1,arg2,arg3);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_name(IntPtr L)
	{
		// obj is declared outside the try so that the catch can pass whatever was read to
		// toluaL_exception.
		object obj = null;

		try
		{
			// ToObject does no type check; a nil self casts to null and the field read throws,
			// which the catch reports as indexing on nil, while a wrong type fails at the cast.
			obj = ToLua.ToObject(L, 1);
			DataGenericUnit o = (DataGenericUnit)obj;
			System.String ret = o.name;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index name on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_star(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			DataGenericUnit o = (DataGenericUnit)obj;
			System.Int32 ret = o.star;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index star on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_level(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			DataGenericUnit o = (DataGenericUnit)obj;
			System.Int32 ret = o.level;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index level on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_name(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			DataGenericUnit o = (DataGenericUnit)obj;
			// Index 2 holds the assigned value; a non-string raises an error before the field
			// changes.
			System.String arg0 = ToLua.CheckString(L, 2);
			o.name = arg0;
			// A setter pushes nothing, so it returns 0.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index name on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_star(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			DataGenericUnit o = (DataGenericUnit)obj;
			// The fraction is dropped here, as in the getters' integer pushes.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			o.star = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index star on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_level(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			DataGenericUnit o = (DataGenericUnit)obj;
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			o.level = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index level on a nil value");
		}
	}
}
