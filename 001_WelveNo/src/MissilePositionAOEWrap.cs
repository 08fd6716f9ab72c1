using System;
using LuaInterface;

public class MissilePositionAOEWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(MissilePositionAOE), typeof(Missile));
		L.RegFunction("OnNew", new LuaCSFunction(MissilePositionAOEWrap.OnNew));
		L.RegFunction("OnInit", new LuaCSFunction(MissilePositionAOEWrap.OnInit));
		L.RegFunction("SelfDestory", new LuaCSFunction(MissilePositionAOEWrap.SelfDestory));
		L.RegFunction("__eq", new LuaCSFunction(MissilePositionAOEWrap.op_Equality));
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
			MissilePositionAOE missilePositionAOE = (MissilePositionAOE)ToLua.CheckObject<MissilePositionAOE>(L, 1);
			Model model = (Model)ToLua.CheckObject<Model>(L, 2);
			InfoBullet info = (InfoBullet)ToLua.CheckObject<InfoBullet>(L, 3);
			int actorId = (int)LuaDLL.luaL_checknumber(L, 4);
			missilePositionAOE.OnNew(model, info, actorId);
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
			MissilePositionAOE missilePositionAOE = (MissilePositionAOE)ToLua.CheckObject<MissilePositionAOE>(L, 1);
			UnityEngine.Vector3 position = ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 outPosition = ToLua.ToVector3(L, 3);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 4);
			int drag = (int)LuaDLL.luaL_checknumber(L, 5);
			AttackInfo info = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 6);
			missilePositionAOE.OnInit(position, outPosition, unit, drag, info);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SelfDestory(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MissilePositionAOE missilePositionAOE = (MissilePositionAOE)ToLua.CheckObject<MissilePositionAOE>(L, 1);
			missilePositionAOE.SelfDestory();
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
