/*
 * Exposes MissileSecondary to Lua through tolua. Register declares it with Missile as its base
 * class, so lookups that miss here can fall back to Missile's bindings. It maps one method,
 * equality, string conversion and five fields to static callbacks. Each callback takes self from
 * stack slot 1, does one C# member access, pushes any result and returns how many values it
 * pushed. Every callback body sits in a try whose catch hands the exception to toluaL_exception,
 * so failures surface as Lua errors.
 */
using System;
using LuaInterface;

public class MissileSecondaryWrap
{
	public static void Register(LuaState L)
	{
		// BeginClass opens the registration block that EndClass closes, and every RegFunction and
		// RegVar in between attaches to the MissileSecondary class table.
		L.BeginClass(typeof(MissileSecondary), typeof(Missile), null);
		L.RegFunction("SelfDestory", new LuaCSFunction(MissileSecondaryWrap.SelfDestory));
		L.RegFunction("__eq", new LuaCSFunction(MissileSecondaryWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// RegVar pairs a getter with a setter, so reading obj.speed2 in Lua calls get_speed2 and
		// assigning it calls set_speed2.
		L.RegVar("speed2", new LuaCSFunction(MissileSecondaryWrap.get_speed2), new LuaCSFunction(MissileSecondaryWrap.set_speed2));
		L.RegVar("attack2scale", new LuaCSFunction(MissileSecondaryWrap.get_attack2scale), new LuaCSFunction(MissileSecondaryWrap.set_attack2scale));
		L.RegVar("flyerTypeName", new LuaCSFunction(MissileSecondaryWrap.get_flyerTypeName), new LuaCSFunction(MissileSecondaryWrap.set_flyerTypeName));
		L.RegVar("attackDistance2", new LuaCSFunction(MissileSecondaryWrap.get_attackDistance2), new LuaCSFunction(MissileSecondaryWrap.set_attackDistance2));
		L.RegVar("attackCount", new LuaCSFunction(MissileSecondaryWrap.get_attackCount), new LuaCSFunction(MissileSecondaryWrap.set_attackCount));
		L.EndClass();
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SelfDestory(IntPtr L)
	{
		int result;
		try
		{
			// Only self is expected, so a call with any other argument count raises a Lua error
			// before SelfDestory runs.
			ToLua.CheckArgsCount(L, 1);
			MissileSecondary obj = (MissileSecondary)ToLua.CheckObject<MissileSecondary>(L, 1);
			obj.SelfDestory();
			result = 0;
		}
		catch (Exception e)
		{
			// No value is pushed here; toluaL_exception turns the caught exception into a Lua
			// error.
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// These casts throw if either operand is not a UnityEngine.Object, and the catch
			// reports that as a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// This uses Unity's overloaded == rather than plain reference identity, so a destroyed
			// object compares equal to null.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_speed2(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			// ToObject does no type check. A nil self leaves o null, so the field read throws, and
			// the catch passes o together with the nil-index message.
			o = ToLua.ToObject(L, 1);
			MissileSecondary obj = (MissileSecondary)o;
			float ret = obj.speed2;
			// The float widens exactly to double, which is Lua's number type.
			LuaDLL.lua_pushnumber(L, (double)ret);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index speed2 on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_attack2scale(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MissileSecondary obj = (MissileSecondary)o;
			float ret = obj.attack2scale;
			LuaDLL.lua_pushnumber(L, (double)ret);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index attack2scale on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_flyerTypeName(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MissileSecondary obj = (MissileSecondary)o;
			string ret = obj.flyerTypeName;
			LuaDLL.lua_pushstring(L, ret);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index flyerTypeName on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_attackDistance2(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MissileSecondary obj = (MissileSecondary)o;
			float ret = obj.attackDistance2;
			LuaDLL.lua_pushnumber(L, (double)ret);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index attackDistance2 on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_attackCount(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MissileSecondary obj = (MissileSecondary)o;
			int ret = obj.attackCount;
			// This field is pushed as a Lua integer, unlike the float fields, which go out as
			// numbers.
			LuaDLL.lua_pushinteger(L, ret);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index attackCount on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_speed2(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MissileSecondary obj = (MissileSecondary)o;
			// luaL_checknumber raises a Lua error on a non-number before the field changes, and
			// the cast narrows the double to float precision.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.speed2 = arg0;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index speed2 on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_attack2scale(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MissileSecondary obj = (MissileSecondary)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.attack2scale = arg0;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index attack2scale on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_flyerTypeName(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MissileSecondary obj = (MissileSecondary)o;
			// CheckString raises a Lua error if slot 2 is not a string, so the field is left as it
			// was.
			string arg0 = ToLua.CheckString(L, 2);
			obj.flyerTypeName = arg0;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index flyerTypeName on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_attackDistance2(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MissileSecondary obj = (MissileSecondary)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.attackDistance2 = arg0;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index attackDistance2 on a nil value");
		}
		return result;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_attackCount(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MissileSecondary obj = (MissileSecondary)o;
			// Casting the double truncates toward zero: 2.9 stores 2 and -1.5 stores -1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.attackCount = arg0;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index attackCount on a nil value");
		}
		return result;
	}
}
