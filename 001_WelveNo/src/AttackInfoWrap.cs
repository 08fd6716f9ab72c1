/*
 * Exposes the game's AttackInfo type to Lua scripts through ToLua: a static Register call declares
 * the class, its methods, one constant and a getter/setter pair for each property. Every other
 * method is a Lua-callable C function that reads its arguments from the Lua stack, calls the
 * matching AttackInfo member, pushes any results back and returns how many values it pushed.
 * Overloaded C# methods are reached through one Lua name: the wrapper picks a branch from the
 * argument count and the types in specific stack slots. Errors never escape as managed exceptions.
 * Each wrapper catches them and hands them to ToLua so they surface as Lua errors.
 */
using System;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Holds only static members. Register must run against a LuaState before any script uses
/// AttackInfo, because the function pointers below are reachable from Lua only through the names
/// bound there.
/// </summary>
public class AttackInfoWrap
{
	/// <summary>
	/// Binds every Lua-visible name for AttackInfo. Each RegFunction name maps to one wrapper
	/// below. Each RegVar pairs a getter with a setter, so reading obj.attack in Lua calls
	/// get_attack and assigning it calls set_attack. Renaming a string here changes the
	/// script-facing API without any compile error, so Lua callers would break silently.
	/// </summary>
	public static void Register(LuaState L)
	{
		// All registrations must sit between BeginClass and EndClass, because they are attached to
		// the class opened here. The base type is object, so Lua sees no inherited members from a
		// more specific C# base.
		L.BeginClass(typeof(AttackInfo), typeof(object));
		L.RegFunction("IsIgnore", IsIgnore);
		L.RegFunction("Copy", Copy);
		L.RegFunction("MiniCopyTo", MiniCopyTo);
		L.RegFunction("IsAttackBack", IsAttackBack);
		L.RegFunction("GetCritAttack", GetCritAttack);
		L.RegFunction("GetAttackDamage", GetAttackDamage);
		L.RegFunction("AttackOn", AttackOn);
		// Lua constructs instances as AttackInfo.New(); the C# constructor is not reachable under
		// any other name.
		L.RegFunction("New", _CreateAttackInfo);
		// Lets tostring() on an AttackInfo in Lua produce text through ToLua's shared helper
		// instead of a userdata address.
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("damageType", get_damageType, set_damageType);
		L.RegVar("damageMode", get_damageMode, set_damageMode);
		L.RegVar("antiList", get_antiList, set_antiList);
		// Registered as a fixed number that Lua can read but cannot assign, unlike the dsc field
		// below, which has both a getter and a setter.
		L.RegConstant("DEFAULT_DSC", 0.5);
		L.RegVar("attack", get_attack, set_attack);
		L.RegVar("dsc", get_dsc, set_dsc);
		L.RegVar("armorPenetration", get_armorPenetration, set_armorPenetration);
		L.RegVar("defencePenetration", get_defencePenetration, set_defencePenetration);
		L.RegVar("resistancePenetration", get_resistancePenetration, set_resistancePenetration);
		L.RegVar("critProb", get_critProb, set_critProb);
		L.RegVar("critAttackAddPercent", get_critAttackAddPercent, set_critAttackAddPercent);
		L.RegVar("hitStrengthAddPercent", get_hitStrengthAddPercent, set_hitStrengthAddPercent);
		L.RegVar("bulletSpeed", get_bulletSpeed, set_bulletSpeed);
		L.RegVar("bulletRotateSpeed", get_bulletRotateSpeed, set_bulletRotateSpeed);
		L.RegVar("bulletDistance", get_bulletDistance, set_bulletDistance);
		L.RegVar("missileType", get_missileType, set_missileType);
		L.RegVar("aoeRadius", get_aoeRadius, set_aoeRadius);
		L.RegVar("hitEffect", get_hitEffect, set_hitEffect);
		L.RegVar("aoeEffect", get_aoeEffect, set_aoeEffect);
		L.RegVar("ignoreUnitType", get_ignoreUnitType, set_ignoreUnitType);
		L.RegVar("infoAE", get_infoAE, set_infoAE);
		L.RegVar("armorDestroyAddPercent", get_armorDestroyAddPercent, set_armorDestroyAddPercent);
		L.RegVar("armorIgnore", get_armorIgnore, set_armorIgnore);
		L.RegVar("targetLocked", get_targetLocked, set_targetLocked);
		L.RegVar("positionDest", get_positionDest, set_positionDest);
		L.RegVar("srcWeapon", get_srcWeapon, set_srcWeapon);
		L.RegVar("srcSkill", get_srcSkill, set_srcSkill);
		L.RegVar("srcBuff", get_srcBuff, set_srcBuff);
		L.RegVar("genericLevel", get_genericLevel, set_genericLevel);
		L.RegVar("triggerAttackEffect", get_triggerAttackEffect, set_triggerAttackEffect);
		// Closes the class table; registrations made after this point would not attach to
		// AttackInfo.
		L.EndClass();
	}

	/// <summary>
	/// Backs AttackInfo.New. Only the zero-argument form exists, so New(x) with any argument raises
	/// a Lua error instead of being ignored.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateAttackInfo(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of values the caller passed. For New() that is 0,
			// because there is no self argument on a constructor call.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				AttackInfo obj = new AttackInfo();
				// Returns 1 so Lua receives exactly the one new object pushed here.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: AttackInfo.New");
			}
		}
		catch (Exception e)
		{
			// Turns any C# exception into a Lua error. The return value is what ToLua's error path
			// gives back, not a normal result count.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Backs obj:IsIgnore(x), which has two C# overloads. Slot 1 is self because of the colon call,
	/// so count 2 means one real argument. The branch is chosen by the type of slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsIgnore(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The Unit test runs before the UnitType test. A value that passes the first test
			// never reaches the second branch, so the branch order decides the overload whenever
			// both tests would pass.
			if (count == 2 && TypeChecker.CheckTypes<Unit>(L, 2))
			{
				// CheckObject raises a Lua error if slot 1 is not an AttackInfo, for example when
				// the method is called with a dot instead of a colon and self is missing.
				AttackInfo obj = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 1);
				// ToObject is used without further checking because CheckTypes has already
				// verified slot 2 for this branch.
				Unit _unit = (Unit)ToLua.ToObject(L, 2);
				bool o = obj.IsIgnore(_unit);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnitType>(L, 2))
			{
				AttackInfo obj = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 1);
				UnitType _unitType = (UnitType)ToLua.ToObject(L, 2);
				bool o = obj.IsIgnore(_unitType);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else
			{
				// Reached for any other count, or when slot 2 is neither type, such as
				// obj:IsIgnore() or obj:IsIgnore(5).
				return LuaDLL.luaL_throw(L, "invalid arguments to method: AttackInfo.IsIgnore");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Backs obj:Copy(). CheckArgsCount(L, 1) accepts only self, so any extra argument is an error.
	/// The result of the C# Copy call is pushed as the single return value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Copy(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			AttackInfo obj = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 1);
			AttackInfo o = obj.Copy();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Backs src:MiniCopyTo(dest). Both slots must hold an AttackInfo. The call writes into dest
	/// and returns nothing to Lua, hence the 0 result count.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MiniCopyTo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			AttackInfo obj = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 1);
			AttackInfo _to = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 2);
			obj.MiniCopyTo(_to);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Backs AttackInfo.IsAttackBack(position, unit), a static member called with a dot, so slot 1
	/// is the position rather than self. Calling it with a colon would shift the arguments and fail
	/// the count or type checks.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsAttackBack(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// The position goes through ToVector3 with no explicit type check, while the unit in
			// slot 2 is type-checked by CheckObject.
			Vector3 _position = ToLua.ToVector3(L, 1);
			Unit _unit = (Unit)ToLua.CheckObject<Unit>(L, 2);
			bool o = AttackInfo.IsAttackBack(_position, _unit);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCritAttack(IntPtr L)
	{
		try
		{
			// Takes exactly one argument, self. The integer result of GetCritAttack is returned as
			// a Lua integer.
			ToLua.CheckArgsCount(L, 1);
			AttackInfo obj = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 1);
			int o = obj.GetCritAttack();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Backs obj:GetAttackDamage(tp, x). C# returns the damage and fills an out flag, and Lua
	/// receives both as two return values: damage, isCrit.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAttackDamage(IntPtr L)
	{
		try
		{
			// The count check demands three stack values. Only slots 1 and 2 are read, so the
			// caller must pass a third argument whose value is never used.
			ToLua.CheckArgsCount(L, 3);
			AttackInfo obj = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 1);
			TargetPick _tp = (TargetPick)ToLua.CheckObject<TargetPick>(L, 2);
			bool _isCrit;
			// _isCrit needs no initial value because the C# out parameter guarantees the method
			// assigns it before returning.
			int o = obj.GetAttackDamage(_tp, out _isCrit);
			LuaDLL.lua_pushinteger(L, o);
			LuaDLL.lua_pushboolean(L, _isCrit);
			// Pushes the damage first and the flag second, so in Lua local dmg, crit =
			// obj:GetAttackDamage(tp, 0) binds them in that order.
			return 2;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Backs obj:AttackOn(...), which maps to six C# overloads. Slots 1 to 4 are always self,
	/// TargetPick, position and Unit. The total count, then the types in slots 5 to 7, pick the
	/// overload. For example, obj:AttackOn(tp, pos, unit, 30, src) puts 6 values on the stack with
	/// a number in slot 5 and a damage source in slot 6, so it takes the int/IDamageSource branch.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AttackOn(IntPtr L)
	{
		try
		{
			// The count includes self, so each branch's count is one more than the number of C#
			// parameters.
			int count = LuaDLL.lua_gettop(L);

			// The five-value form has no type pre-check. Slot 5 is validated by luaL_checknumber,
			// which raises a Lua error if it is not a number.
			if (count == 5)
			{
				AttackInfo obj = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 1);
				TargetPick arg0 = (TargetPick)ToLua.CheckObject<TargetPick>(L, 2);
				Vector3 arg1 = ToLua.ToVector3(L, 3);
				Unit arg2 = (Unit)ToLua.CheckObject<Unit>(L, 4);
				// The cast truncates toward zero, so a Lua value of 12.9 passes 12 and -3.7 passes
				// -3.
				int arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
				obj.AttackOn(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 6 && TypeChecker.CheckTypes<string, int>(L, 5))
			{
				// Two branches share count 6. The (string, int) test on slots 5 and 6 runs first,
				// so a call that satisfies both tests is always routed here rather than to the
				// damage-source overload.
				AttackInfo obj = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 1);
				TargetPick arg0 = (TargetPick)ToLua.CheckObject<TargetPick>(L, 2);
				Vector3 arg1 = ToLua.ToVector3(L, 3);
				Unit arg2 = (Unit)ToLua.CheckObject<Unit>(L, 4);
				string arg3 = ToLua.ToString(L, 5);
				// lua_tonumber is used without a check because CheckTypes has already verified
				// slot 6 as a number for this branch.
				int arg4 = (int)LuaDLL.lua_tonumber(L, 6);
				obj.AttackOn(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else if (count == 6 && TypeChecker.CheckTypes<int, IDamageSource>(L, 5))
			{
				// Slot 5 is the numeric value and slot 6 the damage source, the reverse of where
				// the string sits in the previous branch.
				AttackInfo obj = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 1);
				TargetPick arg0 = (TargetPick)ToLua.CheckObject<TargetPick>(L, 2);
				Vector3 arg1 = ToLua.ToVector3(L, 3);
				Unit arg2 = (Unit)ToLua.CheckObject<Unit>(L, 4);
				int arg3 = (int)LuaDLL.lua_tonumber(L, 5);
				IDamageSource arg4 = (IDamageSource)ToLua.ToObject(L, 6);
				obj.AttackOn(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else if (count == 7 && TypeChecker.CheckTypes<Color>(L, 7))
			{
				// Two branches share count 7 and differ only in the type of slot 7. A Color there
				// selects the hit-colour overload, which is tested first.
				AttackInfo obj = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 1);
				TargetPick arg0 = (TargetPick)ToLua.CheckObject<TargetPick>(L, 2);
				Vector3 arg1 = ToLua.ToVector3(L, 3);
				Unit arg2 = (Unit)ToLua.CheckObject<Unit>(L, 4);
				// Slots 5 and 6 are not covered by the type pre-check in this branch, so they are
				// validated here by CheckString and luaL_checknumber.
				string arg3 = ToLua.CheckString(L, 5);
				int arg4 = (int)LuaDLL.luaL_checknumber(L, 6);
				Color arg5 = ToLua.ToColor(L, 7);
				obj.AttackOn(arg0, arg1, arg2, arg3, arg4, arg5);
				return 0;
			}
			else if (count == 7 && TypeChecker.CheckTypes<IDamageSource>(L, 7))
			{
				// Same argument layout as the Color branch, but slot 7 carries a damage source
				// instead of a colour.
				AttackInfo obj = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 1);
				TargetPick arg0 = (TargetPick)ToLua.CheckObject<TargetPick>(L, 2);
				Vector3 arg1 = ToLua.ToVector3(L, 3);
				Unit arg2 = (Unit)ToLua.CheckObject<Unit>(L, 4);
				string arg3 = ToLua.CheckString(L, 5);
				int arg4 = (int)LuaDLL.luaL_checknumber(L, 6);
				IDamageSource arg5 = (IDamageSource)ToLua.ToObject(L, 7);
				obj.AttackOn(arg0, arg1, arg2, arg3, arg4, arg5);
				return 0;
			}
			else if (count == 8)
			{
				// The eight-value form has no type pre-check and carries both the hit colour and
				// the damage source. Slot 8 is validated by CheckObject, while the colour in slot
				// 7 is only converted with ToColor.
				AttackInfo obj = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 1);
				TargetPick arg0 = (TargetPick)ToLua.CheckObject<TargetPick>(L, 2);
				Vector3 arg1 = ToLua.ToVector3(L, 3);
				Unit arg2 = (Unit)ToLua.CheckObject<Unit>(L, 4);
				string arg3 = ToLua.CheckString(L, 5);
				int arg4 = (int)LuaDLL.luaL_checknumber(L, 6);
				Color arg5 = ToLua.ToColor(L, 7);
				IDamageSource arg6 = (IDamageSource)ToLua.CheckObject<IDamageSource>(L, 8);
				obj.AttackOn(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
				return 0;
			}
			else
			{
				// Reached for counts other than 5 to 8, or when count 6 or 7 matches neither type
				// pattern.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: AttackInfo.AttackOn");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Every property getter below follows this shape. Slot 1 is the receiver, cast straight to
	/// AttackInfo. A nil receiver makes the field access throw, and the handler reports it as an
	/// indexing error that names the property.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_damageType(IntPtr L)
	{
		// Declared outside the try so the catch block still sees whether the receiver was
		// resolved, which lets the error report tell a nil object apart from other failures.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			DamageType ret = obj.damageType;
			// Enum values such as DamageType go through ToLua.Push, which has overloads for the
			// value's type, rather than the integer or number push functions.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// Passes the receiver and a property-specific message so ToLua can report a nil
			// receiver with this text.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index damageType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_damageMode(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			DamageMode ret = obj.damageMode;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index damageMode on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_antiList(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			AntiList ret = obj.antiList;
			// The AntiList reference is pushed with PushObject, so Lua receives it as an object
			// rather than a plain number or string.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index antiList on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_attack(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			int ret = obj.attack;
			// attack is an int and goes to Lua as an integer. The float fields that follow are
			// pushed with lua_pushnumber.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attack on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_dsc(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			float ret = obj.dsc;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dsc on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_armorPenetration(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			float ret = obj.armorPenetration;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index armorPenetration on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_defencePenetration(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			float ret = obj.defencePenetration;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defencePenetration on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_resistancePenetration(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			float ret = obj.resistancePenetration;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index resistancePenetration on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_critProb(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			float ret = obj.critProb;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index critProb on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_critAttackAddPercent(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			float ret = obj.critAttackAddPercent;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index critAttackAddPercent on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_hitStrengthAddPercent(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			float ret = obj.hitStrengthAddPercent;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index hitStrengthAddPercent on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_bulletSpeed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			float ret = obj.bulletSpeed;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bulletSpeed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_bulletRotateSpeed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			float ret = obj.bulletRotateSpeed;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bulletRotateSpeed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_bulletDistance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			float ret = obj.bulletDistance;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bulletDistance on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_missileType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			MissileType ret = obj.missileType;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index missileType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_aoeRadius(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			float ret = obj.aoeRadius;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index aoeRadius on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_hitEffect(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			string ret = obj.hitEffect;
			// Strings go straight to Lua with lua_pushstring.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index hitEffect on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_aoeEffect(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			string ret = obj.aoeEffect;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index aoeEffect on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ignoreUnitType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			UnitType ret = obj.ignoreUnitType;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ignoreUnitType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_infoAE(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			// infoAE has the same AttackInfo type as its owner, so Lua can index its properties
			// through this same wrapper, for example obj.infoAE.aoeRadius.
			AttackInfo ret = obj.infoAE;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index infoAE on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_armorDestroyAddPercent(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			float ret = obj.armorDestroyAddPercent;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index armorDestroyAddPercent on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_armorIgnore(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			bool ret = obj.armorIgnore;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index armorIgnore on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_targetLocked(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			Unit ret = obj.targetLocked;
			// The Unit reference uses ToLua.Push, like srcWeapon below, while srcSkill and srcBuff
			// use PushObject.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index targetLocked on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_positionDest(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			Vector2 ret = obj.positionDest;
			// positionDest is a Vector2 and is pushed as one, although AttackOn takes a Vector3
			// position.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index positionDest on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_srcWeapon(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			Weapon ret = obj.srcWeapon;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index srcWeapon on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_srcSkill(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			Skill ret = obj.srcSkill;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index srcSkill on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_srcBuff(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			Buff ret = obj.srcBuff;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index srcBuff on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_genericLevel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			float ret = obj.genericLevel;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index genericLevel on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_triggerAttackEffect(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			bool ret = obj.triggerAttackEffect;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index triggerAttackEffect on a nil value");
		}
	}

	/// <summary>
	/// Setters mirror the getters: slot 1 is the receiver and slot 2 the new value. Each setter
	/// returns 0 because an assignment gives Lua no value back.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_damageType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			// The non-generic CheckObject with an explicit Type validates slot 2 as a DamageType
			// before the cast. The enum setters for damageMode, missileType and ignoreUnitType
			// follow the same pattern.
			DamageType arg0 = (DamageType)ToLua.CheckObject(L, 2, typeof(DamageType));
			obj.damageType = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index damageType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_damageMode(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			DamageMode arg0 = (DamageMode)ToLua.CheckObject(L, 2, typeof(DamageMode));
			obj.damageMode = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index damageMode on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_antiList(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			// Reference-typed setters use the generic CheckObject, which raises a Lua error if
			// slot 2 holds a value of another type.
			AntiList arg0 = (AntiList)ToLua.CheckObject<AntiList>(L, 2);
			obj.antiList = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index antiList on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_attack(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			// luaL_checknumber rejects non-numbers, and the int cast truncates toward zero, so
			// assigning 7.9 stores 7.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.attack = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attack on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_dsc(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			// Lua numbers arrive as double and are narrowed to float here and in the other float
			// setters, so values beyond float precision are rounded on storage.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.dsc = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dsc on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_armorPenetration(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.armorPenetration = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index armorPenetration on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_defencePenetration(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.defencePenetration = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defencePenetration on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_resistancePenetration(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.resistancePenetration = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index resistancePenetration on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_critProb(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.critProb = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index critProb on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_critAttackAddPercent(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.critAttackAddPercent = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index critAttackAddPercent on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_hitStrengthAddPercent(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.hitStrengthAddPercent = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index hitStrengthAddPercent on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_bulletSpeed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.bulletSpeed = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bulletSpeed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_bulletRotateSpeed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.bulletRotateSpeed = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bulletRotateSpeed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_bulletDistance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.bulletDistance = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bulletDistance on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_missileType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			MissileType arg0 = (MissileType)ToLua.CheckObject(L, 2, typeof(MissileType));
			obj.missileType = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index missileType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_aoeRadius(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.aoeRadius = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index aoeRadius on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_hitEffect(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			// CheckString validates slot 2 before the string is stored. aoeEffect is set the same
			// way.
			string arg0 = ToLua.CheckString(L, 2);
			obj.hitEffect = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index hitEffect on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_aoeEffect(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.aoeEffect = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index aoeEffect on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ignoreUnitType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			UnitType arg0 = (UnitType)ToLua.CheckObject(L, 2, typeof(UnitType));
			obj.ignoreUnitType = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ignoreUnitType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_infoAE(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			// Accepts any AttackInfo made in Lua, for example from AttackInfo.New() or obj:Copy().
			AttackInfo arg0 = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 2);
			obj.infoAE = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index infoAE on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_armorDestroyAddPercent(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.armorDestroyAddPercent = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index armorDestroyAddPercent on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_armorIgnore(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			// luaL_checkboolean reads slot 2 as the stored flag. triggerAttackEffect uses the same
			// call.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.armorIgnore = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index armorIgnore on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_targetLocked(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			// Slot 2 must hold a Unit. srcWeapon, srcSkill and srcBuff are validated against their
			// own types in the same way.
			Unit arg0 = (Unit)ToLua.CheckObject<Unit>(L, 2);
			obj.targetLocked = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index targetLocked on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_positionDest(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			// Slot 2 is converted with ToVector2 and has no separate type check, unlike the
			// reference-typed setters.
			Vector2 arg0 = ToLua.ToVector2(L, 2);
			obj.positionDest = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index positionDest on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_srcWeapon(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			Weapon arg0 = (Weapon)ToLua.CheckObject<Weapon>(L, 2);
			obj.srcWeapon = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index srcWeapon on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_srcSkill(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			Skill arg0 = (Skill)ToLua.CheckObject<Skill>(L, 2);
			obj.srcSkill = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index srcSkill on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_srcBuff(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			Buff arg0 = (Buff)ToLua.CheckObject<Buff>(L, 2);
			obj.srcBuff = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index srcBuff on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_genericLevel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			// genericLevel is stored as a float, so a fractional value from Lua is narrowed to
			// float precision rather than truncated.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.genericLevel = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index genericLevel on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_triggerAttackEffect(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AttackInfo obj = (AttackInfo)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.triggerAttackEffect = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index triggerAttackEffect on a nil value");
		}
	}
}
