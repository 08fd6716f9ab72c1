using System;
using LuaInterface;

public class MissileEngineTearerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(MissileEngineTearer), typeof(Missile));
		L.RegFunction("_MakeEffect", new LuaCSFunction(MissileEngineTearerWrap._MakeEffect));
		L.RegFunction("__eq", new LuaCSFunction(MissileEngineTearerWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("skill", new LuaCSFunction(MissileEngineTearerWrap.get_skill), new LuaCSFunction(MissileEngineTearerWrap.set_skill));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _MakeEffect(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			MissileEngineTearer missileEngineTearer = (MissileEngineTearer)ToLua.CheckObject<MissileEngineTearer>(L, 1);
			UnityEngine.Vector3 pos = ToLua.ToVector3(L, 2);
			missileEngineTearer._MakeEffect(pos);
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

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_skill(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MissileEngineTearer missileEngineTearer = (MissileEngineTearer)obj;
			SkillEngineTearer skill = missileEngineTearer.skill;
			ToLua.PushObject(L, skill);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index skill on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_skill(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MissileEngineTearer missileEngineTearer = (MissileEngineTearer)obj;
			SkillEngineTearer skill = (SkillEngineTearer)ToLua.CheckObject<SkillEngineTearer>(L, 2);
			missileEngineTearer.skill = skill;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index skill on a nil value");
		}
		return result;
	}
}
