/*
 * Exposes the static SkillAttackInfoLoader to Lua as a plain function table. Each callback
 * requires exactly one argument, forwards it to the loader, pushes the single result and returns
 * 1. Exceptions become Lua errors instead of escaping into the native runtime.
 */
using System;
using LuaInterface;

public class SkillAttackInfoLoaderWrap
{
	public static void Register(LuaState L)
	{
		// Functions in a static library are called with a dot and take no self, so slot 1 holds
		// the Skill or InfoSkill itself.
		L.BeginStaticLibs("SkillAttackInfoLoader");
		L.RegFunction("LoadAttackInfo", LoadAttackInfo);
		L.RegFunction("CreateAttackInfo", CreateAttackInfo);
		L.RegFunction("GetDamageMode", GetDamageMode);
		L.RegFunction("GetAttackMode", GetAttackMode);
		L.EndStaticLibs();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadAttackInfo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Skill _skill = (Skill)ToLua.CheckObject<Skill>(L, 1);
			AttackInfo o = SkillAttackInfoLoader.LoadAttackInfo(_skill);
			// The AttackInfo comes back as a wrapped object; CreateAttackInfo below returns its
			// result the same way.
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateAttackInfo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Skill _skill = (Skill)ToLua.CheckObject<Skill>(L, 1);
			AttackInfo o = SkillAttackInfoLoader.CreateAttackInfo(_skill);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetDamageMode(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			InfoSkill _info = (InfoSkill)ToLua.CheckObject<InfoSkill>(L, 1);
			DamageMode ret = SkillAttackInfoLoader.GetDamageMode(_info);
			// The mode enum is pushed with the generic Push, and GetAttackMode below does the
			// same.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetAttackMode(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			InfoSkill _info = (InfoSkill)ToLua.CheckObject<InfoSkill>(L, 1);
			AttackMode ret = SkillAttackInfoLoader.GetAttackMode(_info);
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
