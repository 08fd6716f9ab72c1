// Stand-in for tolua#'s LuaInterface.LuaDLL and the LuaCSFunction delegate: the Lua C API calls that
// the generated *Wrap.cs callbacks make, forwarded to a real Lua 5.4 through the KeraLua package.
// Nothing here raises a Lua error from inside a C# callback (that would long-jump over managed frames):
// failed argument checks throw a C# LuaException, which every wrap catches and hands to
// toluaL_exception; luaL_throw and toluaL_exception push an error marker and the message, and the
// Lua-side wrapper of each registered function (LuaState) turns that marker into error().
using System;
using System.Runtime.InteropServices;
using KeraLua;

namespace LuaInterface
{
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int LuaCSFunction(IntPtr luaState);

	public static class LuaDLL
	{
		public static int lua_gettop(IntPtr L)
		{
			return Lua.FromIntPtr(L).GetTop();
		}

		public static void lua_pushvalue(IntPtr L, int idx)
		{
			Lua.FromIntPtr(L).PushCopy(idx);
		}

		public static void lua_pushinteger(IntPtr L, long n)
		{
			Lua.FromIntPtr(L).PushInteger(n);
		}

		public static void lua_pushnumber(IntPtr L, double n)
		{
			Lua.FromIntPtr(L).PushNumber(n);
		}

		public static void lua_pushboolean(IntPtr L, bool b)
		{
			Lua.FromIntPtr(L).PushBoolean(b);
		}

		public static void lua_pushstring(IntPtr L, string s)
		{
			Lua l = Lua.FromIntPtr(L);
			if (s == null)
				l.PushNil();
			else
				l.PushString(s);
		}

		public static double lua_tonumber(IntPtr L, int idx)
		{
			return Lua.FromIntPtr(L).ToNumber(idx);
		}

		public static bool lua_toboolean(IntPtr L, int idx)
		{
			return Lua.FromIntPtr(L).ToBoolean(idx);
		}

		public static double luaL_checknumber(IntPtr L, int idx)
		{
			Lua l = Lua.FromIntPtr(L);
			if (!l.IsNumber(idx))
				throw ToLua.ArgError(l, idx, "number");
			return l.ToNumber(idx);
		}

		public static bool luaL_checkboolean(IntPtr L, int idx)
		{
			Lua l = Lua.FromIntPtr(L);
			if (l.Type(idx) != LuaType.Boolean)
				throw ToLua.ArgError(l, idx, "boolean");
			return l.ToBoolean(idx);
		}

		public static ulong tolua_checkuint64(IntPtr L, int idx)
		{
			Lua l = Lua.FromIntPtr(L);
			if (l.IsInteger(idx))
				return (ulong)l.ToInteger(idx);
			if (!l.IsNumber(idx))
				throw ToLua.ArgError(l, idx, "number");
			return (ulong)l.ToNumber(idx);
		}

		public static void tolua_pushuint64(IntPtr L, ulong n)
		{
			Lua l = Lua.FromIntPtr(L);
			if (n <= long.MaxValue)
				l.PushInteger((long)n);
			else
				l.PushNumber(n);
		}

		// Pushes a proxy for the object on top of the stack (which it replaces): proxy[key] calls
		// get(obj, key), proxy[key] = value calls set(obj, key, value).
		public static void tolua_bindthis(IntPtr L, LuaCSFunction get, LuaCSFunction set)
		{
			LuaState.Get(L).BindThis(L, get, set);
		}

		// Records the message as this call's error: the Lua-side wrapper raises it once the C# frame is gone.
		public static int luaL_throw(IntPtr L, string message)
		{
			return LuaState.PushError(L, message);
		}

		public static int toluaL_exception(IntPtr L, Exception e, object o = null, string msg = null)
		{
			if (msg == null || (o != null && !o.Equals(null)))
				msg = e is LuaException ? e.Message : e.GetType().FullName + ": " + e.Message;
			return LuaState.PushError(L, msg);
		}
	}
}
