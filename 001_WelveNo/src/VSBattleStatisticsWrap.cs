/*
 * Exposes the VSBattleStatistics class to Lua scripts through the ToLua binding layer. Register is
 * called once with a LuaState; it publishes a zero-argument constructor, the TP_Check method, a
 * string conversion, and ten integer fields, each with a getter and a setter. Every other method
 * is a static callback that Lua calls with the native state pointer. The callback reads its
 * arguments from the Lua stack, touches the C# object, and returns how many values it pushed back.
 * Any exception is turned into a Lua error rather than being allowed to cross into native code.
 */
using System;
using LuaInterface;

public class VSBattleStatisticsWrap
{
	/// <summary>
	/// Registers every binding for VSBattleStatistics on L; a script can only see the names added
	/// between BeginClass and EndClass.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Declares System.Object as the base type, so inherited lookups fall back to the generic
		// object bindings.
		L.BeginClass(typeof(VSBattleStatistics), typeof(System.Object));
		L.RegFunction("TP_Check", TP_Check);
		L.RegFunction("New", _CreateVSBattleStatistics);
		// Lets Lua's tostring on an instance go through the shared ToLua conversion instead of a
		// custom one.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a getter and a setter, so reading obj.name in Lua calls get_name and
		// assigning obj.name = v calls set_name.
		L.RegVar("enemy1BossTotalCount", get_enemy1BossTotalCount, set_enemy1BossTotalCount);
		L.RegVar("enemy1BossDead", get_enemy1BossDead, set_enemy1BossDead);
		L.RegVar("enemy1BossCreated", get_enemy1BossCreated, set_enemy1BossCreated);
		L.RegVar("enemy1BossAlive", get_enemy1BossAlive, set_enemy1BossAlive);
		L.RegVar("enemy1Dead", get_enemy1Dead, set_enemy1Dead);
		L.RegVar("enemy1Created", get_enemy1Created, set_enemy1Created);
		L.RegVar("enemy1Alive", get_enemy1Alive, set_enemy1Alive);
		L.RegVar("player0Dead", get_player0Dead, set_player0Dead);
		L.RegVar("player0Created", get_player0Created, set_player0Created);
		L.RegVar("player0Alive", get_player0Alive, set_player0Alive);
		// Closes the class table; any registrations for this class must come before this call.
		L.EndClass();
	}

	/// <summary>
	/// This attribute marks the method as a native-callable Lua C function, which Mono needs when
	/// code is compiled ahead of time.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateVSBattleStatistics(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments passed to New, because the stack holds only
			// those arguments on entry.
			int count = LuaDLL.lua_gettop(L);

			// Only a call with no arguments builds an object; for example, New(5) gives a count of
			// 1 and reaches the throw below.
			if (count == 0)
			{
				VSBattleStatistics obj = new VSBattleStatistics();
				// Pushes the new instance as userdata; the returned 1 tells Lua that one result is
				// on the stack.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: VSBattleStatistics.New");
			}
		}
		catch(Exception e)
		{
			// Converts any C# exception into a Lua error so it is not raised across the native
			// boundary.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TP_Check(IntPtr L)
	{
		try
		{
			// Exactly one argument is required, the instance itself, as passed by the colon call
			// form obj:TP_Check().
			ToLua.CheckArgsCount(L, 1);
			// CheckObject type-checks stack slot 1 as VSBattleStatistics, so a wrong type fails
			// here before the method runs.
			VSBattleStatistics obj = (VSBattleStatistics)ToLua.CheckObject<VSBattleStatistics>(L, 1);
			obj.TP_Check();
			// Returns 0 because TP_Check gives no value back to Lua.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_enemy1BossTotalCount(IntPtr L)
	{
		// o is declared outside the try so that the catch block can pass whatever was read,
		// possibly null, to the error handler.
		object o = null;

		try
		{
			// ToObject fetches slot 1 without a type check; a wrong type fails at the cast, and a
			// null gets past the cast but throws NullReferenceException when the field is read.
			o = ToLua.ToObject(L, 1);
			VSBattleStatistics obj = (VSBattleStatistics)o;
			int ret = obj.enemy1BossTotalCount;
			// The int is pushed as a Lua integer, and returning 1 hands that single value back to
			// the script.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			// The handler receives the exception, the fetched object, and a message naming the
			// field, which identifies the failing access when the instance is nil.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index enemy1BossTotalCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_enemy1BossDead(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleStatistics obj = (VSBattleStatistics)o;
			// Same read pattern as the getter above: slot 1 is the instance, and one integer is
			// returned.
			int ret = obj.enemy1BossDead;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index enemy1BossDead on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_enemy1BossCreated(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleStatistics obj = (VSBattleStatistics)o;
			int ret = obj.enemy1BossCreated;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index enemy1BossCreated on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_enemy1BossAlive(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleStatistics obj = (VSBattleStatistics)o;
			int ret = obj.enemy1BossAlive;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index enemy1BossAlive on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_enemy1Dead(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleStatistics obj = (VSBattleStatistics)o;
			int ret = obj.enemy1Dead;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index enemy1Dead on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_enemy1Created(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleStatistics obj = (VSBattleStatistics)o;
			int ret = obj.enemy1Created;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index enemy1Created on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_enemy1Alive(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleStatistics obj = (VSBattleStatistics)o;
			int ret = obj.enemy1Alive;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index enemy1Alive on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_player0Dead(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleStatistics obj = (VSBattleStatistics)o;
			int ret = obj.player0Dead;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index player0Dead on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_player0Created(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleStatistics obj = (VSBattleStatistics)o;
			int ret = obj.player0Created;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index player0Created on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_player0Alive(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleStatistics obj = (VSBattleStatistics)o;
			int ret = obj.player0Alive;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index player0Alive on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_enemy1BossTotalCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleStatistics obj = (VSBattleStatistics)o;
			// luaL_checknumber raises a Lua error if slot 2 is not a number; the double is then
			// cast to int, which drops the fraction toward zero, so 3.9 becomes 3 and -3.9 becomes
			// -3.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.enemy1BossTotalCount = arg0;
			// Returns 0 because an assignment pushes no results.
			return 0;
		}
		catch(Exception e)
		{
			// Uses the same message as the getter, so a failing read and a failing write on a nil
			// instance report the same text.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index enemy1BossTotalCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_enemy1BossDead(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleStatistics obj = (VSBattleStatistics)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.enemy1BossDead = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index enemy1BossDead on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_enemy1BossCreated(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleStatistics obj = (VSBattleStatistics)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.enemy1BossCreated = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index enemy1BossCreated on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_enemy1BossAlive(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleStatistics obj = (VSBattleStatistics)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.enemy1BossAlive = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index enemy1BossAlive on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_enemy1Dead(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleStatistics obj = (VSBattleStatistics)o;
			// Every setter truncates the same way, so scripts that compute these counters with
			// division should round before assigning if the fraction matters.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.enemy1Dead = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index enemy1Dead on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_enemy1Created(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleStatistics obj = (VSBattleStatistics)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.enemy1Created = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index enemy1Created on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_enemy1Alive(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleStatistics obj = (VSBattleStatistics)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.enemy1Alive = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index enemy1Alive on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_player0Dead(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleStatistics obj = (VSBattleStatistics)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.player0Dead = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index player0Dead on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_player0Created(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleStatistics obj = (VSBattleStatistics)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.player0Created = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index player0Created on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_player0Alive(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleStatistics obj = (VSBattleStatistics)o;
			// The last setter follows the same steps: the instance is fetched without a type
			// check, the number is checked, and the value is truncated and stored with no range
			// validation.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.player0Alive = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index player0Alive on a nil value");
		}
	}
}
