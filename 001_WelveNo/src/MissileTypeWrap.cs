/*
 * Exposes the MissileType enum to Lua as five read-only constants plus an IntToEnum converter. It
 * also installs MissileType check and push hooks in tolua's generic TypeTraits and StackTraits, so
 * generic marshalling can accept and return the enum.
 */
using System;
using LuaInterface;

public class MissileTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(MissileType));
		// The setter is null, so each constant can be read but not assigned from Lua.
		L.RegVar("Error", new LuaCSFunction(MissileTypeWrap.get_Error), null);
		L.RegVar("Normal", new LuaCSFunction(MissileTypeWrap.get_Normal), null);
		L.RegVar("Guide", new LuaCSFunction(MissileTypeWrap.get_Guide), null);
		L.RegVar("Trace", new LuaCSFunction(MissileTypeWrap.get_Trace), null);
		L.RegVar("GuideAuto", new LuaCSFunction(MissileTypeWrap.get_GuideAuto), null);
		L.RegFunction("IntToEnum", new LuaCSFunction(MissileTypeWrap.IntToEnum));
		L.EndEnum();
		// These hooks are process-wide static assignments that run after EndEnum, and later calls
		// to Register overwrite them with the same delegates.
		TypeTraits<MissileType>.Check = new Func<IntPtr, int, bool>(MissileTypeWrap.CheckType);
		StackTraits<MissileType>.Push = new Action<IntPtr, MissileType>(MissileTypeWrap.Push);
	}
	private static void Push(IntPtr L, MissileType arg)
	{
		ToLua.Push(L, arg);
	}
	private static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(MissileType), L, pos);
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Error(IntPtr L)
	{
		ToLua.Push(L, MissileType.Error);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Normal(IntPtr L)
	{
		ToLua.Push(L, MissileType.Normal);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Guide(IntPtr L)
	{
		ToLua.Push(L, MissileType.Guide);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Trace(IntPtr L)
	{
		ToLua.Push(L, MissileType.Trace);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_GuideAuto(IntPtr L)
	{
		ToLua.Push(L, MissileType.GuideAuto);
		return 1;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		// lua_tonumber yields 0 for input that is not numeric, and the int cast truncates, so 3.7
		// becomes 3. The enum cast never validates, so an integer with no named member passes
		// through as is.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		MissileType o = (MissileType)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
