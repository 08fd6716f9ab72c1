/*
 * Lets Lua scripts use the Shield component through tolua. Register opens a Lua class for Shield
 * whose base is the MonoBehaviour class, then binds each script-visible name to one of the static
 * callbacks below. Every callback follows the Lua C-function contract: it reads its arguments from
 * the Lua stack (index 1 is the shield itself), calls the matching Shield member, pushes any
 * result and returns how many values it pushed. Any exception is turned into a Lua error instead
 * of unwinding into native code. The bindings hold no state of their own, and all shield data
 * lives on the Shield instance.
 */
using System;
using UnityEngine;
using LuaInterface;

/// <summary>
/// Holds only static glue; nothing here keeps data between calls, so one Register call per LuaState
/// is enough to expose the whole Shield surface.
/// </summary>
public class ShieldWrap
{
	/// <summary>
	/// Must run while the LuaState is being set up, before any script touches Shield. BeginClass
	/// and EndClass bracket the registrations, so every RegFunction and RegVar must stay between
	/// them.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Naming MonoBehaviour as the base lets scripts reach inherited Unity members through the
		// base class bindings, so this class registers only Shield's own members.
		L.BeginClass(typeof(Shield), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("CreateShield", CreateShield);
		L.RegFunction("Reinit", Reinit);
		L.RegFunction("Renew", Renew);
		L.RegFunction("Invincible", Invincible);
		L.RegFunction("EnableShield", EnableShield);
		L.RegFunction("Init", Init);
		L.RegFunction("Recalc", Recalc);
		L.RegFunction("TakeDamage", TakeDamage);
		L.RegFunction("Update", Update);
		L.RegFunction("IsWork", IsWork);
		L.RegFunction("RepairComplete", RepairComplete);
		L.RegFunction("Broken", Broken);
		// Binding __eq makes Lua's == run op_Equality below instead of comparing raw userdata.
		L.RegFunction("__eq", op_Equality);
		// __tostring goes to tolua's shared helper, so print and tostring on a shield need no code
		// of their own here.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a getter with a setter; from Lua these read and write like plain
		// fields, but every access crosses into C# through the callbacks further down.
		L.RegVar("curHp", get_curHp, set_curHp);
		L.RegVar("hp", get_hp, set_hp);
		L.RegVar("defence", get_defence, set_defence);
		L.RegVar("defenceBuffAdd", get_defenceBuffAdd, set_defenceBuffAdd);
		L.RegVar("rps", get_rps, set_rps);
		L.RegVar("rpsBuffAdd", get_rpsBuffAdd, set_rpsBuffAdd);
		L.RegVar("genericLevel", get_genericLevel, set_genericLevel);
		L.RegVar("resistanceList", get_resistanceList, set_resistanceList);
		L.RegVar("inRepiar", get_inRepiar, set_inRepiar);
		L.RegVar("shieldRadiusX", get_shieldRadiusX, set_shieldRadiusX);
		L.RegVar("shieldRadiusY", get_shieldRadiusY, set_shieldRadiusY);
		L.RegVar("shieldOffsetX", get_shieldOffsetX, set_shieldOffsetX);
		L.RegVar("shieldOffsetY", get_shieldOffsetY, set_shieldOffsetY);
		L.RegVar("unit", get_unit, set_unit);
		L.RegVar("shineEffectProto", get_shineEffectProto, set_shineEffectProto);
		L.RegVar("onEffectProto", get_onEffectProto, set_onEffectProto);
		// Registering null as the setter makes defenceBuffed and rpsBuffed readable from scripts
		// but not assignable.
		L.RegVar("defenceBuffed", get_defenceBuffed, null);
		L.RegVar("rpsBuffed", get_rpsBuffed, null);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets this static method be handed to native Lua as a callback when the runtime
	/// compiles ahead of time; every callback in this class carries it for the same reason.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateShield(IntPtr L)
	{
		try
		{
			// Any other argument count raises a Lua error before the shield is created, so a
			// script can't pass extra values by mistake.
			ToLua.CheckArgsCount(L, 0);
			Shield o = Shield.CreateShield();
			// Exactly one value is pushed, so the 1 returned below tells Lua that one result is on
			// the stack.
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			// Converts the exception into a Lua error raised in the calling script. The Lua call
			// then fails with that error rather than getting a normal return value.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Reinit(IntPtr L)
	{
		try
		{
			// The one expected argument is the receiver, which is what a script passes when it
			// calls shield:Reinit().
			ToLua.CheckArgsCount(L, 1);
			// CheckObject raises a Lua error when argument 1 isn't a Shield, so obj is of the
			// right type past this point.
			Shield obj = (Shield)ToLua.CheckObject<Shield>(L, 1);
			obj.Reinit();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Renew(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Shield obj = (Shield)ToLua.CheckObject<Shield>(L, 1);
			obj.Renew();
			// Returning 0 tells Lua that no results were pushed, so the script sees the call as
			// returning nothing.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Invincible(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Shield obj = (Shield)ToLua.CheckObject<Shield>(L, 1);
			// luaL_checkboolean raises an argument error when the value isn't a Lua boolean, so
			// nil and numbers are rejected rather than read as truthy.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.Invincible(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int EnableShield(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Shield obj = (Shield)ToLua.CheckObject<Shield>(L, 1);
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.EnableShield(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Shield obj = (Shield)ToLua.CheckObject<Shield>(L, 1);
			// The unit must already exist as a Unit object on the Lua side, since CheckObject
			// rejects anything else at argument 2.
			Unit arg0 = (Unit)ToLua.CheckObject<Unit>(L, 2);
			obj.Init(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Recalc(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Shield obj = (Shield)ToLua.CheckObject<Shield>(L, 1);
			obj.Recalc();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int TakeDamage(IntPtr L)
	{
		try
		{
			// Nine counts the receiver plus the eight TakeDamage parameters. Lua positions 2 to 9
			// map in order to arg0 to arg7, so reordering the reads below changes which value each
			// parameter gets.
			ToLua.CheckArgsCount(L, 9);
			Shield obj = (Shield)ToLua.CheckObject<Shield>(L, 1);
			Unit arg0 = (Unit)ToLua.CheckObject<Unit>(L, 2);
			TargetPick arg1 = (TargetPick)ToLua.CheckObject<TargetPick>(L, 3);
			// Position 4 is converted straight to a Vector3 struct, so the shield receives a copy
			// of the position rather than a reference shared with Lua.
			Vector3 arg2 = ToLua.ToVector3(L, 4);
			AttackInfo arg3 = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 5);
			System.Boolean arg4 = LuaDLL.luaL_checkboolean(L, 6);
			// luaL_checknumber also accepts numeric strings, so "12" reads as 12. The C# cast
			// truncates toward zero, so 7.9 becomes 7 and -7.9 becomes -7, and a value outside the
			// int range gives an unspecified result.
			System.Int32 arg5 = (int)LuaDLL.luaL_checknumber(L, 7);
			System.Int32 arg6 = (int)LuaDLL.luaL_checknumber(L, 8);
			IDamageSource arg7 = (IDamageSource)ToLua.CheckObject<IDamageSource>(L, 9);
			// The int that TakeDamage returns is handed back to the script unchanged as a Lua
			// integer.
			System.Int32 o = obj.TakeDamage(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Update(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Shield obj = (Shield)ToLua.CheckObject<Shield>(L, 1);
			obj.Update();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsWork(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Shield obj = (Shield)ToLua.CheckObject<Shield>(L, 1);
			// Pushed as a real Lua boolean, so scripts can test it directly in an if statement.
			System.Boolean o = obj.IsWork();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RepairComplete(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Shield obj = (Shield)ToLua.CheckObject<Shield>(L, 1);
			obj.RepairComplete();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Broken(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Shield obj = (Shield)ToLua.CheckObject<Shield>(L, 1);
			// The point is read from Lua position 2 and passed by value into Broken.
			Vector3 arg0 = ToLua.ToVector3(L, 2);
			obj.Broken(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so a value that isn't a UnityEngine.Object fails at
			// this cast and ends up in the catch block as a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// This is UnityEngine.Object's overloaded ==, so two references to the same component
			// compare equal. A destroyed object also compares equal to nil, following Unity's own
			// rule.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_curHp(IntPtr L)
	{
		// Declared outside the try so the catch block can still see what was read from slot 1.
		// Every accessor below follows this same pattern.
		object o = null;

		try
		{
			// ToObject is used without a type check, so a nil receiver gives a null obj and the
			// field read on the next line throws.
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			System.Int32 ret = obj.curHp;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// Passing o lets tolua pick the message. When the receiver was nil the script sees
			// this readable "attempt to index" text; otherwise the original exception message is
			// kept.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index curHp on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_hp(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			System.Int32 ret = obj.hp;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index hp on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_defence(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			System.Int32 ret = obj.defence;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defence on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_defenceBuffAdd(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			System.Int32 ret = obj.defenceBuffAdd;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defenceBuffAdd on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_rps(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			System.Int32 ret = obj.rps;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rps on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_rpsBuffAdd(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			System.Int32 ret = obj.rpsBuffAdd;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rpsBuffAdd on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_genericLevel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			// genericLevel is a float. Widening it for Lua adds float rounding noise, so 0.1f is
			// pushed as about 0.100000001490116.
			System.Single ret = obj.genericLevel;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index genericLevel on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_resistanceList(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			ResistanceList ret = obj.resistanceList;
			// ResistanceList is pushed as an object reference, so changes a script makes to the
			// returned list act on the same instance the shield holds.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index resistanceList on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_inRepiar(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			// inRepiar is read under the exact spelling it has on Shield, and it is registered
			// under the same name, so scripts must use that spelling too.
			System.Boolean ret = obj.inRepiar;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index inRepiar on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_shieldRadiusX(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			System.Single ret = obj.shieldRadiusX;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shieldRadiusX on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_shieldRadiusY(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			System.Single ret = obj.shieldRadiusY;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shieldRadiusY on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_shieldOffsetX(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			System.Single ret = obj.shieldOffsetX;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shieldOffsetX on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_shieldOffsetY(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			System.Single ret = obj.shieldOffsetY;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shieldOffsetY on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_unit(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			Unit ret = obj.unit;
			// Push hands back the Unit the shield currently points at. If the field is null the
			// script receives nil.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index unit on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_shineEffectProto(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			UnityEngine.GameObject ret = obj.shineEffectProto;
			// GameObject is a sealed Unity type, so PushSealed can attach its metatable without
			// looking up the runtime type of the value.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shineEffectProto on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_onEffectProto(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			UnityEngine.GameObject ret = obj.onEffectProto;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onEffectProto on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_defenceBuffed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			// This getter is only reachable through RegVar with a null setter, so it has no set_
			// counterpart further down.
			System.Int32 ret = obj.defenceBuffed;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defenceBuffed on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_rpsBuffed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			System.Int32 ret = obj.rpsBuffed;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rpsBuffed on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_curHp(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			// Writing curHp stores the truncated value and nothing else; no check against hp or
			// below zero happens in this binding, so 150.6 is stored as 150.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.curHp = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index curHp on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_hp(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			// The same truncation applies as for curHp, and hp and curHp are written
			// independently, so setting one leaves the other unchanged.
			obj.hp = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index hp on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_defence(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.defence = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defence on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_defenceBuffAdd(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.defenceBuffAdd = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defenceBuffAdd on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_rps(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.rps = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rps on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_rpsBuffAdd(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.rpsBuffAdd = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rpsBuffAdd on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_genericLevel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			// Narrowing the Lua double to float rounds to the nearest float, so 0.1 becomes 0.1f,
			// and huge values become infinity.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.genericLevel = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index genericLevel on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_resistanceList(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			// CheckObject rejects anything but a ResistanceList, and the shield then holds the
			// very object the script passed, not a copy.
			ResistanceList arg0 = (ResistanceList)ToLua.CheckObject<ResistanceList>(L, 2);
			obj.resistanceList = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index resistanceList on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_inRepiar(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			// As with Invincible, only a true Lua boolean is accepted here.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.inRepiar = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index inRepiar on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_shieldRadiusX(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			// The radius is narrowed to float with no range check, so zero or negative values are
			// stored exactly as given.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.shieldRadiusX = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shieldRadiusX on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_shieldRadiusY(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.shieldRadiusY = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shieldRadiusY on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_shieldOffsetX(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			// The offset gets the same float narrowing as the radii, and it is stored with no
			// clamping.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.shieldOffsetX = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shieldOffsetX on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_shieldOffsetY(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.shieldOffsetY = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shieldOffsetY on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_unit(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			// Reassigning unit only changes this field; it does not call Init, so anything Init
			// sets up for a unit is not redone here.
			Unit arg0 = (Unit)ToLua.CheckObject<Unit>(L, 2);
			obj.unit = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index unit on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_shineEffectProto(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			// Uses the non-generic CheckObject with an explicit type, which requires a GameObject
			// at argument 2 before the prototype reference is replaced.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.shineEffectProto = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shineEffectProto on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_onEffectProto(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Shield obj = (Shield)o;
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.onEffectProto = arg0;
			return 0;
		}
		catch (Exception e)
		{
			// If the receiver was nil, the script gets the readable "attempt to index" message;
			// any other failure keeps its own exception text.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onEffectProto on a nil value");
		}
	}
}
