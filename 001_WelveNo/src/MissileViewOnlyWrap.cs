using System;
using UnityEngine;
using LuaInterface;

public class MissileViewOnlyWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(MissileViewOnly), typeof(Missile), null);
		L.RegFunction("OnNew", new LuaCSFunction(MissileViewOnlyWrap.OnNew));
		L.RegFunction("OnInit", new LuaCSFunction(MissileViewOnlyWrap.OnInit));
		L.RegFunction("SelfDestory", new LuaCSFunction(MissileViewOnlyWrap.SelfDestory));
		L.RegFunction("__eq", new LuaCSFunction(MissileViewOnlyWrap.op_Equality));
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
			MissileViewOnly missileViewOnly = (MissileViewOnly)ToLua.CheckObject<MissileViewOnly>(L, 1);
			Model model = (Model)ToLua.CheckObject<Model>(L, 2);
			InfoBullet info = (InfoBullet)ToLua.CheckObject<InfoBullet>(L, 3);
			int objectId = (int)LuaDLL.luaL_checknumber(L, 4);
			missileViewOnly.OnNew(model, info, objectId);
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
			MissileViewOnly missileViewOnly = (MissileViewOnly)ToLua.CheckObject<MissileViewOnly>(L, 1);
			Vector3 fromPos = ToLua.ToVector3(L, 2);
			Vector3 endPos = ToLua.ToVector3(L, 3);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 4);
			int targetHeight = (int)LuaDLL.luaL_checknumber(L, 5);
			AttackInfo attackInfo = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 6);
			missileViewOnly.OnInit(fromPos, endPos, unit, targetHeight, attackInfo);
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
			MissileViewOnly missileViewOnly = (MissileViewOnly)ToLua.CheckObject<MissileViewOnly>(L, 1);
			missileViewOnly.SelfDestory();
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
			UnityEngine.Object left = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object right = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool equal = left == right;
			LuaDLL.lua_pushboolean(L, equal);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}
}
