/*
 * Gives Lua access to MissileEngineTearer, registered under Missile. It exposes _MakeEffect,
 * equality, __tostring and a read-write skill property. The property is backed by a get_skill and
 * set_skill pair passed together to RegVar. Method callbacks validate the receiver with
 * CheckObject. The property accessors fetch it with ToObject and cast it directly, and their error
 * path supplies both the receiver and a nil-index message to toluaL_exception.
 */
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
		// Lua reads of skill call get_skill and writes call set_skill, and each accessor finds its
		// receiver at stack index 1.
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
			MissileEngineTearer obj = (MissileEngineTearer)ToLua.CheckObject<MissileEngineTearer>(L, 1);
			// The vector is taken from slot 2 after the receiver in slot 1.
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			obj._MakeEffect(arg0);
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
	private static int get_skill(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			// The receiver is fetched without a type check. A nil receiver leaves obj null and
			// makes the next field read throw, and a wrong type makes the cast throw. In both
			// cases the catch reports the error along with o.
			o = ToLua.ToObject(L, 1);
			MissileEngineTearer obj = (MissileEngineTearer)o;
			SkillEngineTearer ret = obj.skill;
			// The skill value is pushed as the single result, matching the return of 1.
			ToLua.PushObject(L, ret);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index skill on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_skill(IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = ToLua.ToObject(L, 1);
			MissileEngineTearer obj = (MissileEngineTearer)o;
			// Unlike the receiver, the new value goes through CheckObject<SkillEngineTearer>, so a
			// value of another type is rejected before the field is assigned.
			SkillEngineTearer arg0 = (SkillEngineTearer)ToLua.CheckObject<SkillEngineTearer>(L, 2);
			obj.skill = arg0;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, o, "attempt to index skill on a nil value");
		}
		return result;
	}
}
