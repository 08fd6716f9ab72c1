/*
 * Exposes the MissionQuestType enum to Lua as a table of fifteen named values plus an IntToEnum
 * converter. Each named field has its own getter that pushes one fixed enum value, and no setter
 * is registered. After the table is built, Register also installs a type check and a push routine
 * into ToLua's per-type traits for this enum, so generic ToLua code can test for and push
 * MissionQuestType through CheckType and Push.
 */
using System;
using LuaInterface;

public class MissionQuestTypeWrap
{
	/// <summary>
	/// Static delegate fields keep each getter reachable for as long as native Lua may call it.
	/// </summary>
	static LuaCSFunction get_DestroyBase;
	static LuaCSFunction get_TurretLive;
	static LuaCSFunction get_TurretNoDamaged;
	static LuaCSFunction get_WinInTime;
	static LuaCSFunction get_MerchantDead;
	static LuaCSFunction get_MerchantPass;
	static LuaCSFunction get_MerchantNoPass;
	static LuaCSFunction get_MerchantAttack;
	static LuaCSFunction get_FiveMinutesLive;
	static LuaCSFunction get_TowerLive;
	static LuaCSFunction get_EnemyBossKill;
	static LuaCSFunction get_EnemyTowerKill;
	static LuaCSFunction get_EnemyTurretKill;
	static LuaCSFunction get_EnemyShipDead;
	static LuaCSFunction get_PlayerShipDead;
	static LuaCSFunction IntToEnum;

	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(MissionQuestType));
		get_DestroyBase = get_DestroyBase1;
		get_TurretLive = get_TurretLive1;
		get_TurretNoDamaged = get_TurretNoDamaged1;
		get_WinInTime = get_WinInTime1;
		get_MerchantDead = get_MerchantDead1;
		get_MerchantPass = get_MerchantPass1;
		get_MerchantNoPass = get_MerchantNoPass1;
		get_MerchantAttack = get_MerchantAttack1;
		get_FiveMinutesLive = get_FiveMinutesLive1;
		get_TowerLive = get_TowerLive1;
		get_EnemyBossKill = get_EnemyBossKill1;
		get_EnemyTowerKill = get_EnemyTowerKill1;
		get_EnemyTurretKill = get_EnemyTurretKill1;
		get_EnemyShipDead = get_EnemyShipDead1;
		get_PlayerShipDead = get_PlayerShipDead1;
		IntToEnum = IntToEnum1;
		// Passing null as the setter leaves scripts able to read the value but not assign it.
		L.RegVar("DestroyBase", get_DestroyBase, null);
		L.RegVar("TurretLive", get_TurretLive, null);
		L.RegVar("TurretNoDamaged", get_TurretNoDamaged, null);
		L.RegVar("WinInTime", get_WinInTime, null);
		L.RegVar("MerchantDead", get_MerchantDead, null);
		L.RegVar("MerchantPass", get_MerchantPass, null);
		L.RegVar("MerchantNoPass", get_MerchantNoPass, null);
		L.RegVar("MerchantAttack", get_MerchantAttack, null);
		L.RegVar("FiveMinutesLive", get_FiveMinutesLive, null);
		L.RegVar("TowerLive", get_TowerLive, null);
		L.RegVar("EnemyBossKill", get_EnemyBossKill, null);
		L.RegVar("EnemyTowerKill", get_EnemyTowerKill, null);
		L.RegVar("EnemyTurretKill", get_EnemyTurretKill, null);
		L.RegVar("EnemyShipDead", get_EnemyShipDead, null);
		L.RegVar("PlayerShipDead", get_PlayerShipDead, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// Set on every Register call; these route ToLua's generic check and push for
		// MissionQuestType through CheckType and Push below.
		TypeTraits<MissionQuestType>.Check = CheckType;
		StackTraits<MissionQuestType>.Push = Push;
	}

	static void Push(IntPtr L, MissionQuestType arg)
	{
		// Pushes through ToLua's enum push, so Lua receives the value in the same form the named
		// getters give.
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		// Delegates the test to ToLua's enum checker for this exact type, so a value of another
		// enum at pos does not pass.
		return TypeChecker.CheckEnumType(typeof(MissionQuestType), L, pos);
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_DestroyBase1(IntPtr L)
	{
		// Each getter ignores its Lua arguments and pushes one fixed value, returning 1 for that
		// single result.
		ToLua.Push(L, MissionQuestType.DestroyBase);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_TurretLive1(IntPtr L)
	{
		ToLua.Push(L, MissionQuestType.TurretLive);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_TurretNoDamaged1(IntPtr L)
	{
		ToLua.Push(L, MissionQuestType.TurretNoDamaged);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_WinInTime1(IntPtr L)
	{
		ToLua.Push(L, MissionQuestType.WinInTime);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_MerchantDead1(IntPtr L)
	{
		ToLua.Push(L, MissionQuestType.MerchantDead);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_MerchantPass1(IntPtr L)
	{
		ToLua.Push(L, MissionQuestType.MerchantPass);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_MerchantNoPass1(IntPtr L)
	{
		ToLua.Push(L, MissionQuestType.MerchantNoPass);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_MerchantAttack1(IntPtr L)
	{
		ToLua.Push(L, MissionQuestType.MerchantAttack);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_FiveMinutesLive1(IntPtr L)
	{
		ToLua.Push(L, MissionQuestType.FiveMinutesLive);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_TowerLive1(IntPtr L)
	{
		ToLua.Push(L, MissionQuestType.TowerLive);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_EnemyBossKill1(IntPtr L)
	{
		ToLua.Push(L, MissionQuestType.EnemyBossKill);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_EnemyTowerKill1(IntPtr L)
	{
		ToLua.Push(L, MissionQuestType.EnemyTowerKill);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_EnemyTurretKill1(IntPtr L)
	{
		ToLua.Push(L, MissionQuestType.EnemyTurretKill);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_EnemyShipDead1(IntPtr L)
	{
		ToLua.Push(L, MissionQuestType.EnemyShipDead);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_PlayerShipDead1(IntPtr L)
	{
		ToLua.Push(L, MissionQuestType.PlayerShipDead);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntToEnum1(IntPtr L)
	{
		// lua_tonumber does not check its input, so a non-numeric argument reads as 0; a fraction
		// is truncated, so 3.7 gives 3.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		// C# allows casting any int to an enum, so a number matching no named value still yields a
		// MissionQuestType, one the named getters never produce.
		MissionQuestType o = (MissionQuestType)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
