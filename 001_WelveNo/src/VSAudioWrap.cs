/*
 * Exposes the VSAudio enum to Lua scripts through the tolua-style LuaState API. Register builds
 * one enum table in which every named member is a read-only field backed by a getter. It also adds
 * an IntToEnum function, then installs the type-check and push hooks that generic marshalling code
 * uses for VSAudio. Each getter and IntToEnum is a static callback that Lua calls with its state
 * pointer; each leaves exactly one value on the Lua stack and returns that count. The class holds
 * no state of its own beyond what Register hands to the Lua side.
 */
using System;
using LuaInterface;

public class VSAudioWrap
{
	/// <summary>
	/// Must run for a LuaState before its scripts use VSAudio. The RegVar and RegFunction calls
	/// belong between BeginEnum and EndEnum, which open and close the enum's table.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(VSAudio));
		// Passing null as the setter gives the field no write path, so scripts can read
		// VSAudio.None but have no setter to assign it; the same holds for every member below.
		L.RegVar("None", get_None, null);
		L.RegVar("FireNormal", get_FireNormal, null);
		L.RegVar("FireFlash", get_FireFlash, null);
		L.RegVar("FireIon", get_FireIon, null);
		L.RegVar("FireLance", get_FireLance, null);
		L.RegVar("EffectAOE", get_EffectAOE, null);
		L.RegVar("EffectHit", get_EffectHit, null);
		L.RegVar("EffectHitLarge", get_EffectHitLarge, null);
		L.RegVar("EffectExplode", get_EffectExplode, null);
		L.RegVar("EffectFortress", get_EffectFortress, null);
		L.RegVar("UIUnitAdd", get_UIUnitAdd, null);
		L.RegVar("UIGetItem", get_UIGetItem, null);
		L.RegVar("UILoading", get_UILoading, null);
		L.RegVar("UIMenuSwitch", get_UIMenuSwitch, null);
		L.RegVar("UIButtonClick", get_UIButtonClick, null);
		L.RegVar("UIButtonClickHouse", get_UIButtonClickHouse, null);
		L.RegVar("UIButtonClickMechanical", get_UIButtonClickMechanical, null);
		L.RegVar("UIButtonClickPlant", get_UIButtonClickPlant, null);
		L.RegVar("UIButtonEnterChapter", get_UIButtonEnterChapter, null);
		L.RegVar("UIButtonEnterEndless", get_UIButtonEnterEndless, null);
		L.RegVar("UIButtonSwitchChapter", get_UIButtonSwitchChapter, null);
		L.RegVar("UIError", get_UIError, null);
		L.RegVar("SkillCast", get_SkillCast, null);
		L.RegVar("UILevelUp", get_UILevelUp, null);
		L.RegVar("UIUnlock", get_UIUnlock, null);
		L.RegVar("UIUnitUse", get_UIUnitUse, null);
		L.RegVar("UIChestRoll", get_UIChestRoll, null);
		L.RegVar("UIChestOpen", get_UIChestOpen, null);
		L.RegVar("UIChestGet", get_UIChestGet, null);
		L.RegVar("UIDriverCreate", get_UIDriverCreate, null);
		L.RegVar("UIDriverInstall", get_UIDriverInstall, null);
		L.RegVar("UIDriverUninstall", get_UIDriverUninstall, null);
		L.RegVar("UIPartInstall", get_UIPartInstall, null);
		L.RegVar("UISell", get_UISell, null);
		L.RegVar("UICancel", get_UICancel, null);
		// __Count is registered like any other member, so it is readable from Lua under that name.
		L.RegVar("__Count", get___Count, null);
		// Gives scripts a way to turn a plain number into a VSAudio value.
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// These two assignments come after EndEnum and hook VSAudio into the generic TypeTraits
		// and StackTraits tables. Code that checks or pushes a VSAudio through those generic paths
		// then reaches CheckType and Push below.
		TypeTraits<VSAudio>.Check = CheckType;
		StackTraits<VSAudio>.Push = Push;
	}

	/// <summary>
	/// Forwards to ToLua.Push, which picks its enum overload for arg.
	/// </summary>
	static void Push(IntPtr L, VSAudio arg)
	{
		ToLua.Push(L, arg);
	}

	/// <summary>
	/// Reports whether the Lua value at stack index pos can be treated as a VSAudio, leaving the
	/// actual test to TypeChecker.CheckEnumType.
	/// </summary>
	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(VSAudio), L, pos);
	}

	/// <summary>
	/// MonoPInvokeCallback marks the static method as callable from native Lua code, which
	/// ahead-of-time compiled Mono builds need for methods passed to native code.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_None(IntPtr L)
	{
		ToLua.Push(L, VSAudio.None);
		// Returning 1 tells Lua that one result, the pushed enum value, is on the stack.
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_FireNormal(IntPtr L)
	{
		ToLua.Push(L, VSAudio.FireNormal);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_FireFlash(IntPtr L)
	{
		ToLua.Push(L, VSAudio.FireFlash);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_FireIon(IntPtr L)
	{
		ToLua.Push(L, VSAudio.FireIon);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_FireLance(IntPtr L)
	{
		ToLua.Push(L, VSAudio.FireLance);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_EffectAOE(IntPtr L)
	{
		ToLua.Push(L, VSAudio.EffectAOE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_EffectHit(IntPtr L)
	{
		ToLua.Push(L, VSAudio.EffectHit);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_EffectHitLarge(IntPtr L)
	{
		ToLua.Push(L, VSAudio.EffectHitLarge);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_EffectExplode(IntPtr L)
	{
		ToLua.Push(L, VSAudio.EffectExplode);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_EffectFortress(IntPtr L)
	{
		ToLua.Push(L, VSAudio.EffectFortress);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UIUnitAdd(IntPtr L)
	{
		ToLua.Push(L, VSAudio.UIUnitAdd);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UIGetItem(IntPtr L)
	{
		ToLua.Push(L, VSAudio.UIGetItem);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UILoading(IntPtr L)
	{
		ToLua.Push(L, VSAudio.UILoading);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UIMenuSwitch(IntPtr L)
	{
		ToLua.Push(L, VSAudio.UIMenuSwitch);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UIButtonClick(IntPtr L)
	{
		ToLua.Push(L, VSAudio.UIButtonClick);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UIButtonClickHouse(IntPtr L)
	{
		ToLua.Push(L, VSAudio.UIButtonClickHouse);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UIButtonClickMechanical(IntPtr L)
	{
		ToLua.Push(L, VSAudio.UIButtonClickMechanical);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UIButtonClickPlant(IntPtr L)
	{
		ToLua.Push(L, VSAudio.UIButtonClickPlant);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UIButtonEnterChapter(IntPtr L)
	{
		ToLua.Push(L, VSAudio.UIButtonEnterChapter);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UIButtonEnterEndless(IntPtr L)
	{
		ToLua.Push(L, VSAudio.UIButtonEnterEndless);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UIButtonSwitchChapter(IntPtr L)
	{
		ToLua.Push(L, VSAudio.UIButtonSwitchChapter);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UIError(IntPtr L)
	{
		ToLua.Push(L, VSAudio.UIError);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SkillCast(IntPtr L)
	{
		ToLua.Push(L, VSAudio.SkillCast);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UILevelUp(IntPtr L)
	{
		ToLua.Push(L, VSAudio.UILevelUp);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UIUnlock(IntPtr L)
	{
		ToLua.Push(L, VSAudio.UIUnlock);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UIUnitUse(IntPtr L)
	{
		ToLua.Push(L, VSAudio.UIUnitUse);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UIChestRoll(IntPtr L)
	{
		ToLua.Push(L, VSAudio.UIChestRoll);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UIChestOpen(IntPtr L)
	{
		ToLua.Push(L, VSAudio.UIChestOpen);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UIChestGet(IntPtr L)
	{
		ToLua.Push(L, VSAudio.UIChestGet);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UIDriverCreate(IntPtr L)
	{
		ToLua.Push(L, VSAudio.UIDriverCreate);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UIDriverInstall(IntPtr L)
	{
		ToLua.Push(L, VSAudio.UIDriverInstall);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UIDriverUninstall(IntPtr L)
	{
		ToLua.Push(L, VSAudio.UIDriverUninstall);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UIPartInstall(IntPtr L)
	{
		ToLua.Push(L, VSAudio.UIPartInstall);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UISell(IntPtr L)
	{
		ToLua.Push(L, VSAudio.UISell);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UICancel(IntPtr L)
	{
		ToLua.Push(L, VSAudio.UICancel);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get___Count(IntPtr L)
	{
		ToLua.Push(L, VSAudio.__Count);
		return 1;
	}

	/// <summary>
	/// Reads argument 1 as a number, casts it to VSAudio and pushes the result back to the caller.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber yields a double, and the cast to int drops the fraction toward zero, so 3.7
		// becomes 3 and -1.5 becomes -1.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		// The C# enum cast does not check range, so an integer that matches no named member still
		// becomes a VSAudio value carrying that number.
		VSAudio o = (VSAudio)arg0;
		ToLua.Push(L, o);
		// One result, the converted value, is reported back to Lua.
		return 1;
	}
}
