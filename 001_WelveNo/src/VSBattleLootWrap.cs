/*
 * Exposes VSBattleLoot to Lua through ToLua. Register declares the class, binds New, Init,
 * TP_Check and __tostring as functions, and pairs every public field and property with a getter
 * and setter callback. Each callback reads self from stack slot 1 (and, for setters, the new value
 * from slot 2), touches one VSBattleLoot member, and returns how many values it pushed. Every
 * callback catches exceptions and hands them to toluaL_exception, so failures surface as Lua
 * errors instead of leaving the callback.
 */
using System;
using LuaInterface;

public class VSBattleLootWrap
{
	/// <summary>
	/// BeginClass and EndClass bracket the registrations, with System.Object as the base type.
	/// Every name registered between them becomes a member of the Lua-side class, spelled exactly
	/// like the C# member.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(VSBattleLoot), typeof(System.Object));
		L.RegFunction("Init", Init);
		L.RegFunction("TP_Check", TP_Check);
		// Binds the constructor callback, so Lua creates instances with VSBattleLoot.New().
		L.RegFunction("New", _CreateVSBattleLoot);
		// Routes Lua's tostring on an instance through ToLua.op_ToString.
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("dropLootRandom", get_dropLootRandom, set_dropLootRandom);
		L.RegVar("bossDropLootRandom", get_bossDropLootRandom, set_bossDropLootRandom);
		// Unlike the two ConfigRewardRandom fields, this field's callbacks push with PushValue and
		// read with StackTraits.
		L.RegVar("pointForDrop", get_pointForDrop, set_pointForDrop);
		L.RegVar("bossDropMoneyBase", get_bossDropMoneyBase, set_bossDropMoneyBase);
		L.RegVar("moneyRewardBase", get_moneyRewardBase, set_moneyRewardBase);
		L.RegVar("playerBaseExpReward", get_playerBaseExpReward, set_playerBaseExpReward);
		L.RegVar("moneyBattleGet", get_moneyBattleGet, set_moneyBattleGet);
		L.RegVar("partFragmentCountBattleGet", get_partFragmentCountBattleGet, set_partFragmentCountBattleGet);
		L.RegVar("partBattleGet", get_partBattleGet, set_partBattleGet);
		L.RegVar("partDesignBattleGet", get_partDesignBattleGet, set_partDesignBattleGet);
		L.RegVar("billBattleGet", get_billBattleGet, set_billBattleGet);
		L.RegVar("productPointBattleGet", get_productPointBattleGet, set_productPointBattleGet);
		L.RegVar("blueprintBattleGet", get_blueprintBattleGet, set_blueprintBattleGet);
		L.RegVar("moneyQuest", get_moneyQuest, set_moneyQuest);
		L.RegVar("doubleRewardGotton", get_doubleRewardGotton, set_doubleRewardGotton);
		L.RegVar("fastFightTokenGet", get_fastFightTokenGet, set_fastFightTokenGet);
		L.RegVar("hqPartBattleGet", get_hqPartBattleGet, set_hqPartBattleGet);
		L.RegVar("hqBlueprintBattleGet", get_hqBlueprintBattleGet, set_hqBlueprintBattleGet);
		L.RegVar("dropBlueprintTypeMaxCount", get_dropBlueprintTypeMaxCount, set_dropBlueprintTypeMaxCount);
		// CLevel and MFLevel are properties in C# but register the same way as fields, so Lua can
		// overwrite what TP_Check stored.
		L.RegVar("CLevel", get_CLevel, set_CLevel);
		L.RegVar("MFLevel", get_MFLevel, set_MFLevel);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a LuaCSFunction callback that native Lua code can
	/// invoke; every callback in this class carries it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateVSBattleLoot(IntPtr L)
	{
		try
		{
			// New accepts no arguments. For example, VSBattleLoot.New() builds an object, while
			// VSBattleLoot.New(1) sees a count of 1 and raises an error instead.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				VSBattleLoot obj = new VSBattleLoot();
				// Pushes the new instance and returns 1, the number of results Lua receives.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// The error text names VSBattleLoot.New, so a bad call from Lua points back to
				// this constructor.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: VSBattleLoot.New");
			}
		}
		catch (Exception e)
		{
			// An exception thrown while constructing the object is converted into a Lua error
			// here.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		try
		{
			// Exactly one argument is required: the instance itself, as a colon call such as
			// loot:Init() passes it. Any other count fails before Init runs.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject confirms that slot 1 holds a VSBattleLoot before the cast, unlike the
			// ToObject reads used by the field callbacks.
			VSBattleLoot obj = (VSBattleLoot)ToLua.CheckObject<VSBattleLoot>(L, 1);
			// Rebuilds both reward tables and clears the counters on the existing instance.
			// Nothing is pushed, hence the 0 return.
			obj.Init();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int TP_Check(IntPtr L)
	{
		try
		{
			// Same one-argument rule as Init, so loot:TP_Check() is the expected call form.
			ToLua.CheckArgsCount(L, 1);
			VSBattleLoot obj = (VSBattleLoot)ToLua.CheckObject<VSBattleLoot>(L, 1);
			// After this returns, Lua sees the refreshed values through the CLevel and MFLevel
			// getters.
			obj.TP_Check();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_dropLootRandom(IntPtr L)
	{
		// o is declared before the try so the catch can pass whatever ToObject returned to
		// toluaL_exception, together with a message naming the field.
		object o = null;

		try
		{
			// A non-VSBattleLoot object makes the following cast throw, and a null o passes the
			// cast but throws on the field access; both cases land in the catch.
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			ConfigRewardRandom ret = obj.dropLootRandom;
			// Pushes the map reward table and returns one result.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// The message names the field, so a failed read from Lua identifies which member was
			// being indexed.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dropLootRandom on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_bossDropLootRandom(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			// Mirrors get_dropLootRandom but returns the table built from the BOSS probability
			// constants.
			ConfigRewardRandom ret = obj.bossDropLootRandom;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bossDropLootRandom on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_pointForDrop(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			CibaXmlValueGrowthFloat ret = obj.pointForDrop;
			// Pushed with PushValue to match the StackTraits read in set_pointForDrop; the two
			// need to stay in step if the field's type changes.
			ToLua.PushValue(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index pointForDrop on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_bossDropMoneyBase(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			int ret = obj.bossDropMoneyBase;
			// Integer members are pushed with lua_pushinteger, so Lua receives whole numbers.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bossDropMoneyBase on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_moneyRewardBase(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			int ret = obj.moneyRewardBase;
			// Returns the BASE_MONEY_DROP value copied in Init, or any value Lua has since
			// assigned.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index moneyRewardBase on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_playerBaseExpReward(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			int ret = obj.playerBaseExpReward;
			// Before Init runs, this and every other int member read back as the C# default of 0.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index playerBaseExpReward on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_moneyBattleGet(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			int ret = obj.moneyBattleGet;
			// Counters such as this one read 0 right after Init, because Init ends by calling
			// ClearValue.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index moneyBattleGet on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_partFragmentCountBattleGet(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			int ret = obj.partFragmentCountBattleGet;
			// Same getter pattern as moneyBattleGet: read self, read the field, push one integer.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index partFragmentCountBattleGet on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_partBattleGet(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			int ret = obj.partBattleGet;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index partBattleGet on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_partDesignBattleGet(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			int ret = obj.partDesignBattleGet;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index partDesignBattleGet on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_billBattleGet(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			int ret = obj.billBattleGet;
			// Zeroed by ClearValue like the other counters, although Init never assigns it
			// otherwise.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index billBattleGet on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_productPointBattleGet(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			int ret = obj.productPointBattleGet;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index productPointBattleGet on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_blueprintBattleGet(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			int ret = obj.blueprintBattleGet;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index blueprintBattleGet on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_moneyQuest(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			int ret = obj.moneyQuest;
			// Also cleared by ClearValue during Init.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index moneyQuest on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_doubleRewardGotton(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			bool ret = obj.doubleRewardGotton;
			// The only bool member, pushed with lua_pushboolean so Lua gets true or false rather
			// than a number.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index doubleRewardGotton on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_fastFightTokenGet(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			int ret = obj.fastFightTokenGet;
			// Returns the count ClearValue zeroes during Init.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fastFightTokenGet on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_hqPartBattleGet(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			int ret = obj.hqPartBattleGet;
			// Both hq counters start at 0 after Init, like the other counters.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index hqPartBattleGet on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_hqBlueprintBattleGet(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			int ret = obj.hqBlueprintBattleGet;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index hqBlueprintBattleGet on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_dropBlueprintTypeMaxCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			// Reads 0 after Init, which sets it directly rather than through ClearValue.
			int ret = obj.dropBlueprintTypeMaxCount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dropBlueprintTypeMaxCount on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_CLevel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			int ret = obj.CLevel;
			// Reflects the last TP_Check or Lua assignment, and is 0 if neither has happened yet.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CLevel on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_MFLevel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			int ret = obj.MFLevel;
			// Same source as CLevel: the last TP_Check call or a direct assignment.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index MFLevel on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_dropLootRandom(IntPtr L)
	{
		object o = null;

		try
		{
			// Setters read self from slot 1 and the new value from slot 2, then assign. Returning
			// 0 means nothing is pushed back to Lua.
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			// Requires a ConfigRewardRandom in slot 2. The assignment replaces the table Init
			// built, and a later Init replaces it again with a freshly built one.
			ConfigRewardRandom arg0 = (ConfigRewardRandom)ToLua.CheckObject<ConfigRewardRandom>(L, 2);
			obj.dropLootRandom = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dropLootRandom on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_bossDropLootRandom(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			// Same rule for the boss table: a later Init discards whatever Lua assigned here.
			ConfigRewardRandom arg0 = (ConfigRewardRandom)ToLua.CheckObject<ConfigRewardRandom>(L, 2);
			obj.bossDropLootRandom = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bossDropLootRandom on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_pointForDrop(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			// StackTraits reads slot 2 as the field's type, the counterpart of the PushValue used
			// in get_pointForDrop.
			CibaXmlValueGrowthFloat arg0 = StackTraits<CibaXmlValueGrowthFloat>.Check(L, 2);
			obj.pointForDrop = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index pointForDrop on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_bossDropMoneyBase(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			// luaL_checknumber raises a Lua error for a non-number, and the cast truncates the
			// double toward zero, so 2.9 stores 2 and -2.9 stores -2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.bossDropMoneyBase = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bossDropMoneyBase on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_moneyRewardBase(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			// Stores the number as given with no range check. A later Init restores
			// BASE_MONEY_DROP.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.moneyRewardBase = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index moneyRewardBase on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_playerBaseExpReward(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			// A later Init overwrites this with BASE_PLAYEREXP_DROP.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.playerBaseExpReward = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index playerBaseExpReward on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_moneyBattleGet(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			// Lua can set a counter directly; the number is truncated like the other int setters,
			// and negatives are stored as given.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.moneyBattleGet = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index moneyBattleGet on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_partFragmentCountBattleGet(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.partFragmentCountBattleGet = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index partFragmentCountBattleGet on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_partBattleGet(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			// Uses the same truncating conversion as set_moneyBattleGet.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.partBattleGet = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index partBattleGet on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_partDesignBattleGet(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.partDesignBattleGet = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index partDesignBattleGet on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_billBattleGet(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.billBattleGet = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index billBattleGet on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_productPointBattleGet(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.productPointBattleGet = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index productPointBattleGet on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_blueprintBattleGet(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.blueprintBattleGet = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index blueprintBattleGet on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_moneyQuest(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			// The value persists until the next Init, whose ClearValue resets it to 0.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.moneyQuest = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index moneyQuest on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_doubleRewardGotton(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			// Reads slot 2 as a boolean for the only bool member; ClearValue resets it to false on
			// Init.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.doubleRewardGotton = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index doubleRewardGotton on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_fastFightTokenGet(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			// Kept only until the next Init clears the counters.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.fastFightTokenGet = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fastFightTokenGet on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_hqPartBattleGet(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			// Both hq counters are reset by the same ClearValue call in Init.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.hqPartBattleGet = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index hqPartBattleGet on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_hqBlueprintBattleGet(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.hqBlueprintBattleGet = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index hqBlueprintBattleGet on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_dropBlueprintTypeMaxCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			// Lua has to set this after Init, because Init resets it to 0.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.dropBlueprintTypeMaxCount = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dropBlueprintTypeMaxCount on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_CLevel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			// The next TP_Check overwrites this with the GameTools attack count.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.CLevel = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CLevel on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_MFLevel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleLoot obj = (VSBattleLoot)o;
			// The next TP_Check overwrites this with the GameTools produce count.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.MFLevel = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index MFLevel on a nil value");
		}
	}
}
