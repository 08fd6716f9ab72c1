/*
 * Exposes the Weapon type to Lua scripts through ToLua's binding layer, so scripts can call its
 * methods and read or write its fields. Register opens a Lua class for Weapon with PartImp as its
 * base. It binds each Lua-visible name to a static callback, caching every delegate in a static
 * field. Each callback takes the Weapon from Lua stack slot 1 and any argument from slot 2, calls
 * into the instance, and pushes the result back. Managed exceptions inside a callback are caught
 * and turned into Lua errors rather than left to escape into the native Lua frames.
 */
using System;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Holds no per-instance state; every member is static, and the Lua values it serves are Weapon
/// instances handed across as userdata.
/// </summary>
public class WeaponWrap
{
	/// <summary>
	/// Each cached delegate field keeps its callback reachable from a static root, so the garbage
	/// collector cannot reclaim a delegate whose function pointer the Lua side still holds; the
	/// field is filled the first time Register runs.
	/// </summary>
	private static LuaCSFunction fireRotateStopCDFunction;

	private static LuaCSFunction loadWeaponInfoFunction;

	private static LuaCSFunction loadWeaponInfoSimpleUnitFunction;

	private static LuaCSFunction fireFunction;

	private static LuaCSFunction aimToFunction;

	private static LuaCSFunction equalityFunction;

	private static LuaCSFunction toStringFunction;

	private static LuaCSFunction bulletTypeGetter;

	private static LuaCSFunction bulletTypeSetter;

	private static LuaCSFunction fireDistanceGetter;

	private static LuaCSFunction fireDistanceSetter;

	private static LuaCSFunction cooldownGetter;

	private static LuaCSFunction cooldownSetter;

	private static LuaCSFunction durationGetter;

	private static LuaCSFunction durationSetter;

	private static LuaCSFunction fireRateGetter;

	private static LuaCSFunction fireRateSetter;

	private static LuaCSFunction infoAttackCountGetter;

	private static LuaCSFunction infoAttackCountSetter;

	private static LuaCSFunction fireDistanceBuffAddGetter;

	private static LuaCSFunction fireDistanceBuffAddSetter;

	private static LuaCSFunction cooldownBuffAddGetter;

	private static LuaCSFunction cooldownBuffAddSetter;

	private static LuaCSFunction durationBuffAddGetter;

	private static LuaCSFunction durationBuffAddSetter;

	private static LuaCSFunction fireRateBuffAddGetter;

	private static LuaCSFunction fireRateBuffAddSetter;

	private static LuaCSFunction rotateSpeedGetter;

	private static LuaCSFunction rotateSpeedSetter;

	private static LuaCSFunction fireRotateStopCDGetter;

	private static LuaCSFunction fireRotateStopCDSetter;

	private static LuaCSFunction fireEffectGetter;

	private static LuaCSFunction fireEffectSetter;

	private static LuaCSFunction fireGuidingEffectGetter;

	private static LuaCSFunction fireGuidingEffectSetter;

	/// <summary>
	/// This field and the getter fields after it, through dphGetter, back read-only properties;
	/// Register pairs each of them with a null setter.
	/// </summary>
	private static LuaCSFunction fireDistanceBuffedGetter;

	private static LuaCSFunction cooldownBuffedGetter;

	private static LuaCSFunction durationBuffedGetter;

	private static LuaCSFunction fireRateBuffedGetter;

	private static LuaCSFunction isFireReadyGetter;

	private static LuaCSFunction isInAttackingGetter;

	private static LuaCSFunction attackCountGetter;

	private static LuaCSFunction attackCountCharGetter;

	private static LuaCSFunction attackModeGetter;

	private static LuaCSFunction defaulDamageModeGetter;

	private static LuaCSFunction partGetter;

	private static LuaCSFunction attackInfoGetter;

	private static LuaCSFunction attackInfoBuffedGetter;

	private static LuaCSFunction weaponInfoGetter;

	private static LuaCSFunction dpsGetter;

	private static LuaCSFunction dphGetter;

	/// <summary>
	/// Must run before any script touches Weapon members. Only registrations made between
	/// BeginClass and EndClass attach to the Weapon class, so exposing a new member takes three
	/// edits: a cached field, a callback, and a RegFunction or RegVar line inside that bracket.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Passing PartImp as the base type lets Lua-side lookups of members not registered here
		// resolve through PartImp's binding.
		L.BeginClass(typeof(Weapon), typeof(PartImp));
		// The ?? stores the method group in its field only while the field is still null, so
		// calling Register again reuses one delegate per callback instead of creating new ones.
		L.RegFunction("FireRotateStopCD", fireRotateStopCDFunction ?? (fireRotateStopCDFunction = FireRotateStopCD));
		L.RegFunction("LoadWeaponInfo", loadWeaponInfoFunction ?? (loadWeaponInfoFunction = LoadWeaponInfo));
		L.RegFunction("LoadWeaponInfoSimpleUnit", loadWeaponInfoSimpleUnitFunction ?? (loadWeaponInfoSimpleUnitFunction = LoadWeaponInfoSimpleUnit));
		L.RegFunction("Fire", fireFunction ?? (fireFunction = Fire));
		L.RegFunction("AimTo", aimToFunction ?? (aimToFunction = AimTo));
		// __eq and __tostring are Lua metamethod names, so the == operator between two Weapon
		// values and tostring(weapon) in a script are routed to these callbacks.
		L.RegFunction("__eq", equalityFunction ?? (equalityFunction = op_Equality));
		L.RegFunction("__tostring", toStringFunction ?? (toStringFunction = ToLua.op_ToString));
		// The string is the name scripts use; which Weapon member is read or written depends only
		// on the getter and setter passed alongside it, not on this string.
		L.RegVar("bulletType", bulletTypeGetter ?? (bulletTypeGetter = get_bulletType), bulletTypeSetter ?? (bulletTypeSetter = set_bulletType));
		L.RegVar("fireDistance", fireDistanceGetter ?? (fireDistanceGetter = get_fireDistance), fireDistanceSetter ?? (fireDistanceSetter = set_fireDistance));
		L.RegVar("cooldown", cooldownGetter ?? (cooldownGetter = get_cooldown), cooldownSetter ?? (cooldownSetter = set_cooldown));
		L.RegVar("duration", durationGetter ?? (durationGetter = get_duration), durationSetter ?? (durationSetter = set_duration));
		L.RegVar("fireRate", fireRateGetter ?? (fireRateGetter = get_fireRate), fireRateSetter ?? (fireRateSetter = set_fireRate));
		L.RegVar("infoAttackCount", infoAttackCountGetter ?? (infoAttackCountGetter = get_infoAttackCount), infoAttackCountSetter ?? (infoAttackCountSetter = set_infoAttackCount));
		L.RegVar("fireDistanceBuffAdd", fireDistanceBuffAddGetter ?? (fireDistanceBuffAddGetter = get_fireDistanceBuffAdd), fireDistanceBuffAddSetter ?? (fireDistanceBuffAddSetter = set_fireDistanceBuffAdd));
		L.RegVar("cooldownBuffAdd", cooldownBuffAddGetter ?? (cooldownBuffAddGetter = get_cooldownBuffAdd), cooldownBuffAddSetter ?? (cooldownBuffAddSetter = set_cooldownBuffAdd));
		L.RegVar("durationBuffAdd", durationBuffAddGetter ?? (durationBuffAddGetter = get_durationBuffAdd), durationBuffAddSetter ?? (durationBuffAddSetter = set_durationBuffAdd));
		L.RegVar("fireRateBuffAdd", fireRateBuffAddGetter ?? (fireRateBuffAddGetter = get_fireRateBuffAdd), fireRateBuffAddSetter ?? (fireRateBuffAddSetter = set_fireRateBuffAdd));
		L.RegVar("rotateSpeed", rotateSpeedGetter ?? (rotateSpeedGetter = get_rotateSpeed), rotateSpeedSetter ?? (rotateSpeedSetter = set_rotateSpeed));
		L.RegVar("fireRotateStopCD", fireRotateStopCDGetter ?? (fireRotateStopCDGetter = get_fireRotateStopCD), fireRotateStopCDSetter ?? (fireRotateStopCDSetter = set_fireRotateStopCD));
		L.RegVar("fireEffect", fireEffectGetter ?? (fireEffectGetter = get_fireEffect), fireEffectSetter ?? (fireEffectSetter = set_fireEffect));
		L.RegVar("fireGuidingEffect", fireGuidingEffectGetter ?? (fireGuidingEffectGetter = get_fireGuidingEffect), fireGuidingEffectSetter ?? (fireGuidingEffectSetter = set_fireGuidingEffect));
		// A null setter registers no write path, so this property and the ones registered after it
		// in this block are read-only from Lua.
		L.RegVar("fireDistanceBuffed", fireDistanceBuffedGetter ?? (fireDistanceBuffedGetter = get_fireDistanceBuffed), null);
		L.RegVar("cooldownBuffed", cooldownBuffedGetter ?? (cooldownBuffedGetter = get_cooldownBuffed), null);
		L.RegVar("durationBuffed", durationBuffedGetter ?? (durationBuffedGetter = get_durationBuffed), null);
		L.RegVar("fireRateBuffed", fireRateBuffedGetter ?? (fireRateBuffedGetter = get_fireRateBuffed), null);
		L.RegVar("isFireReady", isFireReadyGetter ?? (isFireReadyGetter = get_isFireReady), null);
		L.RegVar("isInAttacking", isInAttackingGetter ?? (isInAttackingGetter = get_isInAttacking), null);
		L.RegVar("attackCount", attackCountGetter ?? (attackCountGetter = get_attackCount), null);
		L.RegVar("attackCountChar", attackCountCharGetter ?? (attackCountCharGetter = get_attackCountChar), null);
		L.RegVar("attackMode", attackModeGetter ?? (attackModeGetter = get_attackMode), null);
		// The Lua name copies the member's spelling exactly, so scripts must use defaulDamageMode
		// as written here.
		L.RegVar("defaulDamageMode", defaulDamageModeGetter ?? (defaulDamageModeGetter = get_defaulDamageMode), null);
		L.RegVar("part", partGetter ?? (partGetter = get_part), null);
		L.RegVar("attackInfo", attackInfoGetter ?? (attackInfoGetter = get_attackInfo), null);
		L.RegVar("attackInfoBuffed", attackInfoBuffedGetter ?? (attackInfoBuffedGetter = get_attackInfoBuffed), null);
		L.RegVar("weaponInfo", weaponInfoGetter ?? (weaponInfoGetter = get_weaponInfo), null);
		L.RegVar("dps", dpsGetter ?? (dpsGetter = get_dps), null);
		L.RegVar("dph", dphGetter ?? (dphGetter = get_dph), null);
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the static method as callable from native code, which
	/// ahead-of-time compiled Unity builds need for methods handed to Lua as function pointers.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FireRotateStopCD(IntPtr L)
	{
		try
		{
			// The stack count includes the Weapon itself, so w:FireRotateStopCD() gives 1 and
			// selects the parameterless overload, while w:FireRotateStopCD(0.5) gives 2 and passes
			// 0.5.
			int count = LuaDLL.lua_gettop(L);
			if (count == 1)
			{
				Weapon obj = (Weapon)ToLua.CheckObject<Weapon>(L, 1);
				obj.FireRotateStopCD();
				return 0;
			}
			if (count == 2)
			{
				Weapon obj = (Weapon)ToLua.CheckObject<Weapon>(L, 1);
				// luaL_checknumber rejects a non-number in slot 2 with a Lua error; the double it
				// returns is narrowed to float before the call.
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				obj.FireRotateStopCD(arg0);
				return 0;
			}
			// Any other count, such as three arguments, raises a Lua error with this message, and
			// no overload is called.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: Weapon.FireRotateStopCD");
		}
		catch (Exception e)
		{
			// Turns the managed exception into a Lua error, so the failure reaches the calling
			// script instead of unwinding through native Lua frames.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadWeaponInfo(IntPtr L)
	{
		try
		{
			// Requires exactly one stack value, the Weapon itself as passed by w:LoadWeaponInfo();
			// an extra argument raises a Lua error before the load runs.
			ToLua.CheckArgsCount(L, 1);
			Weapon obj = (Weapon)ToLua.CheckObject<Weapon>(L, 1);
			obj.LoadWeaponInfo();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadWeaponInfoSimpleUnit(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Weapon obj = (Weapon)ToLua.CheckObject<Weapon>(L, 1);
			// Slot 2 must hold an XmlDocument userdata; any other value raises an error before
			// LoadWeaponInfoSimpleUnit is called, so the Weapon is left untouched.
			System.Xml.XmlDocument arg0 = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 2);
			obj.LoadWeaponInfoSimpleUnit(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Fire(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Weapon obj = (Weapon)ToLua.CheckObject<Weapon>(L, 1);
			// Unlike the other arguments, this one is checked through the CheckObject overload
			// that takes a Type object rather than the generic form.
			FireControl arg0 = (FireControl)ToLua.CheckObject(L, 2, typeof(FireControl));
			obj.Fire(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AimTo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Weapon obj = (Weapon)ToLua.CheckObject<Weapon>(L, 1);
			// Vector3 is a struct, so the Weapon receives a copy of the position read from slot 2;
			// later changes to the Lua value do not reach the aim target.
			Vector3 arg0 = ToLua.ToVector3(L, 2);
			obj.AimTo(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so a nil operand arrives as null and any non-Object
			// value fails the cast and goes to the catch block.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Uses UnityEngine.Object's overloaded ==, which also treats a destroyed object as
			// equal to null, so comparing a destroyed weapon with nil yields true in Lua.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			// Returning 1 tells Lua that one value, the boolean just pushed, is the call's result.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_bulletType(IntPtr L)
	{
		// Declared outside the try so the catch block can hand the possibly null instance to
		// toluaL_exception, which uses it to pick the nil-index message given in each getter and
		// setter.
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			// A null instance makes the field read throw NullReferenceException, and a value of
			// another type makes this cast throw InvalidCastException; the catch block reports
			// both.
			Weapon obj = (Weapon)o;
			string ret = obj.bulletType;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bulletType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_fireDistance(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			float ret = obj.fireDistance;
			// The float widens to a double Lua number without loss, so a fireDistance of 12.5
			// reads back in Lua as exactly 12.5.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fireDistance on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_cooldown(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			float ret = obj.cooldown;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cooldown on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_duration(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			float ret = obj.duration;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index duration on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_fireRate(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			float ret = obj.fireRate;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fireRate on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_infoAttackCount(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			// Pushed with lua_pushinteger rather than lua_pushnumber because the field is an int,
			// so Lua receives a whole number.
			int ret = obj.infoAttackCount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index infoAttackCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_fireDistanceBuffAdd(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			float ret = obj.fireDistanceBuffAdd;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fireDistanceBuffAdd on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_cooldownBuffAdd(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			float ret = obj.cooldownBuffAdd;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cooldownBuffAdd on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_durationBuffAdd(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			float ret = obj.durationBuffAdd;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index durationBuffAdd on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_fireRateBuffAdd(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			float ret = obj.fireRateBuffAdd;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fireRateBuffAdd on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_rotateSpeed(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			float ret = obj.rotateSpeed;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rotateSpeed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_fireRotateStopCD(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			float ret = obj.fireRotateStopCD;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fireRotateStopCD on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_fireEffect(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			string ret = obj.fireEffect;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fireEffect on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_fireGuidingEffect(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			string ret = obj.fireGuidingEffect;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fireGuidingEffect on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_fireDistanceBuffed(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			// The buffed value is computed by Weapon itself; this wrapper only reads it and does
			// not combine fireDistance with fireDistanceBuffAdd on its own.
			float ret = obj.fireDistanceBuffed;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fireDistanceBuffed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_cooldownBuffed(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			float ret = obj.cooldownBuffed;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cooldownBuffed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_durationBuffed(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			float ret = obj.durationBuffed;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index durationBuffed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_fireRateBuffed(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			float ret = obj.fireRateBuffed;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fireRateBuffed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isFireReady(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			// The bool becomes a Lua boolean, so scripts can test it directly in an if without
			// comparing it to a number.
			bool ret = obj.isFireReady;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isFireReady on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isInAttacking(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			bool ret = obj.isInAttacking;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isInAttacking on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_attackCount(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			int ret = obj.attackCount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attackCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_attackCountChar(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			int ret = obj.attackCountChar;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attackCountChar on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_attackMode(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			AttackMode ret = obj.attackMode;
			// ToLua.Push picks its overload from the static type of ret, here AttackMode, and that
			// decides how the value is represented in Lua.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attackMode on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_defaulDamageMode(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			DamageMode ret = obj.defaulDamageMode;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defaulDamageMode on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_part(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			Part ret = obj.part;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index part on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_attackInfo(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			AttackInfo ret = obj.attackInfo;
			// PushObject hands Lua a userdata wrapping this AttackInfo reference instead of
			// converting it into a Lua table.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attackInfo on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_attackInfoBuffed(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			AttackInfo ret = obj.attackInfoBuffed;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attackInfoBuffed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_weaponInfo(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			WeaponInfo ret = obj.weaponInfo;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index weaponInfo on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_dps(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			// dps is an int on Weapon and crosses into Lua as an integer.
			int ret = obj.dps;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dps on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_dph(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			int ret = obj.dph;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dph on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_bulletType(IntPtr L)
	{
		object o = null;
		try
		{
			// A script assignment such as w.bulletType = "x" calls this with the instance in slot
			// 1 and the new value in slot 2.
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			// The string in slot 2 is checked before the assignment, so a rejected value raises an
			// error and leaves bulletType as it was.
			string arg0 = ToLua.CheckString(L, 2);
			obj.bulletType = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bulletType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_fireDistance(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			// The Lua number is a double and is narrowed to float here, so values with more
			// precision than float can hold are rounded on the way in.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.fireDistance = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fireDistance on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_cooldown(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.cooldown = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cooldown on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_duration(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.duration = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index duration on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_fireRate(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.fireRate = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fireRate on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_infoAttackCount(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			// The (int) cast truncates toward zero, so assigning 3.9 from Lua stores 3 and
			// assigning -2.7 stores -2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.infoAttackCount = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index infoAttackCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_fireDistanceBuffAdd(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.fireDistanceBuffAdd = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fireDistanceBuffAdd on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_cooldownBuffAdd(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.cooldownBuffAdd = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cooldownBuffAdd on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_durationBuffAdd(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.durationBuffAdd = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index durationBuffAdd on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_fireRateBuffAdd(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.fireRateBuffAdd = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fireRateBuffAdd on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_rotateSpeed(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.rotateSpeed = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rotateSpeed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_fireRotateStopCD(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			// This writes the fireRotateStopCD field; the method registered as FireRotateStopCD is
			// a separate binding, and because Lua names are case-sensitive the two never clash.
			obj.fireRotateStopCD = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fireRotateStopCD on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_fireEffect(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.fireEffect = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fireEffect on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_fireGuidingEffect(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Weapon obj = (Weapon)o;
			// Like every setter here, this pushes nothing and returns 0, because a Lua assignment
			// produces no values.
			string arg0 = ToLua.CheckString(L, 2);
			obj.fireGuidingEffect = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fireGuidingEffect on a nil value");
		}
	}
}
