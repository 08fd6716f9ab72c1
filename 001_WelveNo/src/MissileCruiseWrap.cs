/*
 * Exposes MissileCruise to Lua scripts through ToLua. Register declares the type with MissileAOE
 * as its base and binds three static callbacks along with ToLua's shared __tostring. Each callback
 * reads its arguments off the Lua stack by position, with the missile itself at index 1, and
 * forwards them to the C# object. It then returns how many values it pushed back. An exception
 * thrown while reading arguments or calling the method is handed to toluaL_exception, and its
 * result becomes the callback's return value.
 */
using System;
using LuaInterface;

public class MissileCruiseWrap
{
	public static void Register(LuaState L)
	{
		// Every registration below belongs to the class opened here, so it has to stay between
		// BeginClass and EndClass.
		L.BeginClass(typeof(MissileCruise), typeof(MissileAOE));
		L.RegFunction("OnInit", new LuaCSFunction(MissileCruiseWrap.OnInit));
		L.RegFunction("OnNew", new LuaCSFunction(MissileCruiseWrap.OnNew));
		L.RegFunction("__eq", new LuaCSFunction(MissileCruiseWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnInit(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 6);
			MissileCruise obj = (MissileCruise)ToLua.CheckObject<MissileCruise>(L, 1);
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 3);
			Unit arg2 = (Unit)ToLua.CheckObject<Unit>(L, 4);
			// The int cast truncates the Lua number toward zero, so 2.9 arrives as 2 and -2.9 as
			// -2.
			int arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
			AttackInfo arg4 = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 6);
			obj.OnInit(arg0, arg1, arg2, arg3, arg4);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnNew(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			MissileCruise obj = (MissileCruise)ToLua.CheckObject<MissileCruise>(L, 1);
			Model arg0 = (Model)ToLua.CheckObject<Model>(L, 2);
			InfoBullet arg1 = (InfoBullet)ToLua.CheckObject<InfoBullet>(L, 3);
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
			obj.OnNew(arg0, arg1, arg2);
			result = 0;
		}
		catch (Exception e)
		{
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
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Both operands are statically typed as UnityEngine.Object, so Unity's overloaded ==
			// decides the result rather than plain reference identity.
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
}
