using System;
using LuaInterface;

public class MissileDelayAOEWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(MissileDelayAOE), typeof(MissileAOE));
		L.RegFunction("OnNew", new LuaCSFunction(MissileDelayAOEWrap.OnNew));
		L.RegFunction("OnInit", new LuaCSFunction(MissileDelayAOEWrap.OnInit));
		L.RegFunction("__eq", new LuaCSFunction(MissileDelayAOEWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnNew(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 4);
			MissileDelayAOE missileDelayAOE = (MissileDelayAOE)ToLua.CheckObject<MissileDelayAOE>(L, 1);
			Model model = (Model)ToLua.CheckObject<Model>(L, 2);
			InfoBullet info = (InfoBullet)ToLua.CheckObject<InfoBullet>(L, 3);
			int actorId = (int)LuaDLL.luaL_checknumber(L, 4);
			missileDelayAOE.OnNew(model, info, actorId);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnInit(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 6);
			MissileDelayAOE missileDelayAOE = (MissileDelayAOE)ToLua.CheckObject<MissileDelayAOE>(L, 1);
			UnityEngine.Vector3 position = ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 outPosition = ToLua.ToVector3(L, 3);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 4);
			int drag = (int)LuaDLL.luaL_checknumber(L, 5);
			AttackInfo info = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 6);
			missileDelayAOE.OnInit(position, outPosition, unit, drag, info);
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
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool flag = obj == obj2;
			LuaDLL.lua_pushboolean(L, flag);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}
}
