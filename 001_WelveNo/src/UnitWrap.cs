/*
 * Lets Lua scripts reach a game unit (Unit, a MonoBehaviour) through ToLua: Register builds a Lua
 * class table whose functions and fields map to the static callbacks below. Each callback reads
 * its arguments from the Lua stack, with slot 1 always the unit itself. It calls the matching Unit
 * member or reads or writes the matching field, pushes any result and returns how many values it
 * pushed. Any exception is turned into a Lua error instead of crossing back into native code.
 * Register must run once on a LuaState before any script touches a Unit, since the callbacks only
 * become reachable through the table it builds; the callbacks share no state.
 */
using System;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Static bridge only: it holds no fields, so every call works purely on the Lua stack passed in
/// and the Unit object found in slot 1.
/// </summary>
public class UnitWrap
{
	/// <summary>
	/// Builds Unit's Lua class table. Every RegFunction, RegConstant and RegVar call must sit
	/// between BeginClass and EndClass, because each one adds to the class that BeginClass opened.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Giving MonoBehaviour as the base type lets Lua look up members that are not registered
		// here on the base class's table, so names such as gameObject or transform come from
		// there.
		L.BeginClass(typeof(Unit), typeof(UnityEngine.MonoBehaviour), null);
		// The string is the name scripts use; the delegate is the static wrapper below. Renaming a
		// string changes the script API without touching any C# method.
		L.RegFunction("IsTypeUnit", IsTypeUnit);
		L.RegFunction("Recalc", Recalc);
		L.RegFunction("SetLevel", SetLevel);
		L.RegFunction("Fluxable", Fluxable);
		L.RegFunction("IsOverload", IsOverload);
		L.RegFunction("FluxAddCoolabe", FluxAddCoolabe);
		L.RegFunction("FluxSetPersistence", FluxSetPersistence);
		L.RegFunction("Valid", Valid);
		L.RegFunction("Delete", Delete);
		L.RegFunction("RegFire", RegFire);
		L.RegFunction("RegMove", RegMove);
		L.RegFunction("RegFaceTo", RegFaceTo);
		L.RegFunction("RegAimTo", RegAimTo);
		L.RegFunction("RegAimTarget", RegAimTarget);
		L.RegFunction("RegMoveTo", RegMoveTo);
		L.RegFunction("OnDamageBy", OnDamageBy);
		L.RegFunction("OnShieldDamageBy", OnShieldDamageBy);
		L.RegFunction("OnArmorDamageBy", OnArmorDamageBy);
		L.RegFunction("TakeDamage", TakeDamage);
		L.RegFunction("OnKillEnemy", OnKillEnemy);
		L.RegFunction("OnKillAssist", OnKillAssist);
		L.RegFunction("Update", Update);
		L.RegFunction("IsProjectByOtherShield", IsProjectByOtherShield);
		L.RegFunction("MoveTo", MoveTo);
		L.RegFunction("Fire", Fire);
		L.RegFunction("Move", Move);
		L.RegFunction("FaceTo", FaceTo);
		L.RegFunction("AimTo", AimTo);
		L.RegFunction("AimTarget", AimTarget);
		L.RegFunction("Teleport", Teleport);
		L.RegFunction("ResetPosition", ResetPosition);
		L.RegFunction("StartSmoke", StartSmoke);
		L.RegFunction("StopSmoke", StopSmoke);
		L.RegFunction("StartHullDamage", StartHullDamage);
		L.RegFunction("StopHullDamage", StopHullDamage);
		L.RegFunction("Free", Free);
		L.RegFunction("Reinit", Reinit);
		L.RegFunction("Init", Init);
		// __eq is Lua's equality metamethod, so == between two values of this class runs
		// op_Equality. __tostring reuses ToLua's shared formatter.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Constants are stored as Lua numbers, so scripts see 1 and 0. They are fixed values on
		// the class table and are not tied to any unit.
		L.RegConstant("FLUX_PERSISTENCE_TYPE_COUNT", 1.0);
		L.RegConstant("FLUX_PERSISTENCE_TYPE_ENGINE", 0.0);
		// Each RegVar pairs a getter and a setter: reading unit.state in Lua runs get_state and
		// assigning it runs set_state.
		L.RegVar("state", get_state, set_state);
		L.RegVar("player", get_player, set_player);
		L.RegVar("channel", get_channel, set_channel);
		L.RegVar("unitName", get_unitName, set_unitName);
		L.RegVar("level", get_level, set_level);
		L.RegVar("genericLevel", get_genericLevel, set_genericLevel);
		L.RegVar("style", get_style, set_style);
		L.RegVar("curHp", get_curHp, set_curHp);
		L.RegVar("hp", get_hp, set_hp);
		L.RegVar("hpRps", get_hpRps, set_hpRps);
		L.RegVar("defence", get_defence, set_defence);
		L.RegVar("defenceBuffAdd", get_defenceBuffAdd, set_defenceBuffAdd);
		L.RegVar("hpRpsBuffAdd", get_hpRpsBuffAdd, set_hpRpsBuffAdd);
		L.RegVar("resistanceList", get_resistanceList, set_resistanceList);
		L.RegVar("engine", get_engine, set_engine);
		L.RegVar("engineInfo", get_engineInfo, set_engineInfo);
		L.RegVar("mainInfo", get_mainInfo, set_mainInfo);
		L.RegVar("shieldInfo", get_shieldInfo, set_shieldInfo);
		L.RegVar("skillList", get_skillList, set_skillList);
		L.RegVar("buffList", get_buffList, set_buffList);
		L.RegVar("shield", get_shield, set_shield);
		L.RegVar("boundRadius", get_boundRadius, set_boundRadius);
		L.RegVar("bound", get_bound, set_bound);
		L.RegVar("targetLocked", get_targetLocked, set_targetLocked);
		L.RegVar("inTelport", get_inTelport, set_inTelport);
		L.RegVar("mainFrame", get_mainFrame, set_mainFrame);
		L.RegVar("defenceType", get_defenceType, set_defenceType);
		L.RegVar("unitType", get_unitType, set_unitType);
		L.RegVar("unitSize", get_unitSize, set_unitSize);
		L.RegVar("unitClass", get_unitClass, set_unitClass);
		L.RegVar("statPoint", get_statPoint, set_statPoint);
		L.RegVar("statPointGrowth", get_statPointGrowth, set_statPointGrowth);
		L.RegVar("summaryAttr", get_summaryAttr, set_summaryAttr);
		L.RegVar("dieTime", get_dieTime, set_dieTime);
		L.RegVar("dodge", get_dodge, set_dodge);
		L.RegVar("onDie", get_onDie, set_onDie);
		L.RegVar("position", get_position, set_position);
		L.RegVar("rotateZ", get_rotateZ, set_rotateZ);
		L.RegVar("up", get_up, set_up);
		// From here most entries pass null for the setter, so scripts can read these values but
		// cannot assign them through this binding.
		L.RegVar("isValid", get_isValid, null);
		L.RegVar("isAlive", get_isAlive, null);
		L.RegVar("isDie", get_isDie, null);
		L.RegVar("isFree", get_isFree, null);
		L.RegVar("faction", get_faction, null);
		L.RegVar("playerId", get_playerId, null);
		L.RegVar("defenceBuffed", get_defenceBuffed, null);
		L.RegVar("hpRpsBuffed", get_hpRpsBuffed, null);
		// powerSupply sits among the read-only entries but does have a setter; set_powerSupply, at
		// the end of the class, handles its writes.
		L.RegVar("powerSupply", get_powerSupply, set_powerSupply);
		L.RegVar("tempEffectNode", get_tempEffectNode, null);
		L.RegVar("model", get_model, null);
		L.RegVar("score", get_score, null);
		L.RegVar("isBase", get_isBase, null);
		L.RegVar("isHuge", get_isHuge, null);
		L.RegVar("isVeryLarge", get_isVeryLarge, null);
		L.RegVar("isSpecial", get_isSpecial, null);
		L.RegVar("isAssemblyUnit", get_isAssemblyUnit, null);
		L.RegVar("front", get_front, null);
		L.RegVar("faceAngle", get_faceAngle, null);
		L.RegVar("faceDir", get_faceDir, null);
		L.RegVar("inMoving", get_inMoving, null);
		L.RegVar("velocity", get_velocity, null);
		L.RegVar("speed", get_speed, null);
		L.EndClass();
	}

	/// <summary>
	/// Lua form unit:IsTypeUnit(type). It needs exactly two stack slots (self, then a UnitType
	/// value), pushes one boolean and so returns 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsTypeUnit(IntPtr L)
	{
		int result;
		try
		{
			// CheckArgsCount includes self in the count, so the colon call with one argument gives
			// 2. A dot call that leaves out the unit fails here with a Lua error.
			ToLua.CheckArgsCount(L, 2);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			// The enum goes through the non-generic CheckObject overload that takes a Type. This
			// file uses that overload for every enum-typed value.
			UnitType unitType = (UnitType)ToLua.CheckObject(L, 2, typeof(UnitType));
			bool o = unit.IsTypeUnit(unitType);
			LuaDLL.lua_pushboolean(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			// Argument errors and exceptions thrown inside Unit all end here. toluaL_exception
			// turns them into a Lua error, and its return value is passed back as the result
			// count.
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// unit:Recalc() takes only self, calls Unit.Recalc and returns 0 because nothing is pushed
	/// back to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Recalc(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			unit.Recalc();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// Two overloads are chosen by stack size. With 3 slots (self, level, levelType), doEvent is
	/// forced to true; with 4 slots, the script's boolean is passed on. Any other count raises
	/// "invalid arguments".
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetLevel(IntPtr L)
	{
		int result;
		try
		{
			// lua_gettop is the number of values on the stack, self included, so unit:SetLevel(5,
			// 1) gives 3.
			int count = LuaDLL.lua_gettop(L);
			if (count == 3)
			{
				Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
				// The cast to int drops the fraction toward zero, so a level of 2.9 becomes 2 and
				// -2.9 becomes -2.
				int level = (int)LuaDLL.luaL_checknumber(L, 2);
				int levelType = (int)LuaDLL.luaL_checknumber(L, 3);
				unit.SetLevel(level, levelType, true);
				result = 0;
			}
			else
			{
				if (count == 4)
				{
					Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
					int level = (int)LuaDLL.luaL_checknumber(L, 2);
					int levelType = (int)LuaDLL.luaL_checknumber(L, 3);
					// luaL_checkboolean requires a boolean in slot 4. A number or string there
					// raises a Lua error rather than being coerced.
					bool doEvent = LuaDLL.luaL_checkboolean(L, 4);
					unit.SetLevel(level, levelType, doEvent);
					result = 0;
				}
				else
				{
					// Reached for 2 slots (no levelType) or 5 or more. The message names
					// Unit.SetLevel so the script error points at the Lua-side call.
					result = LuaDLL.luaL_throw(L, "invalid arguments to method: Unit.SetLevel");
				}
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// unit:Fluxable() takes only self and pushes the boolean that Unit.Fluxable returns.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Fluxable(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			bool o = unit.Fluxable();
			LuaDLL.lua_pushboolean(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// unit:IsOverload() takes only self and returns one boolean from Unit.IsOverload.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsOverload(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			bool o = unit.IsOverload();
			LuaDLL.lua_pushboolean(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// unit:FluxAddCoolabe(amount) needs two slots. The Lua number, a double, is narrowed to float
	/// before the call, so values beyond float precision are rounded.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FluxAddCoolabe(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			float coolabe = (float)LuaDLL.luaL_checknumber(L, 2);
			unit.FluxAddCoolabe(coolabe);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// unit:FluxSetPersistence(type, amount) needs three slots. type is truncated to int (1.8
	/// becomes 1) and amount is narrowed to float.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FluxSetPersistence(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			int type = (int)LuaDLL.luaL_checknumber(L, 2);
			float coolabe = (float)LuaDLL.luaL_checknumber(L, 3);
			unit.FluxSetPersistence(type, coolabe);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// unit:Valid() calls Unit.Valid and pushes nothing back. Scripts that need a yes/no answer
	/// read the isValid field, served by get_isValid.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Valid(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			unit.Valid();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// unit:Delete() takes only self and pushes nothing. Any follow-up on the unit's state is left
	/// to Unit.Delete.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Delete(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			unit.Delete();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// Registers a Lua function as the unit's fire callback. With 2 slots, last defaults to true;
	/// with 3 slots, the script's boolean is used; any other count raises an error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RegFire(IntPtr L)
	{
		int result;
		try
		{
			int count = LuaDLL.lua_gettop(L);
			if (count == 2)
			{
				Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
				// CheckDelegate wraps the Lua function in slot 2 as a UnitFireDelegate, so Unit
				// stores and later invokes a C# delegate backed by the script function.
				UnitFireDelegate fire = (UnitFireDelegate)ToLua.CheckDelegate<UnitFireDelegate>(L, 2);
				unit.RegFire(fire, true);
				result = 0;
			}
			else
			{
				if (count == 3)
				{
					Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
					UnitFireDelegate fire = (UnitFireDelegate)ToLua.CheckDelegate<UnitFireDelegate>(L, 2);
					bool last = LuaDLL.luaL_checkboolean(L, 3);
					unit.RegFire(fire, last);
					result = 0;
				}
				else
				{
					// A call with only self, or with extra arguments, ends here with a Lua error
					// naming Unit.RegFire.
					result = LuaDLL.luaL_throw(L, "invalid arguments to method: Unit.RegFire");
				}
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// Same shape as RegFire, for the move callback: unit:RegMove(fn) passes last = true, and
	/// unit:RegMove(fn, flag) passes flag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RegMove(IntPtr L)
	{
		int result;
		try
		{
			int count = LuaDLL.lua_gettop(L);
			if (count == 2)
			{
				Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
				// Slot 2 must be something ToLua can turn into a UnitMoveDelegate; anything else
				// raises a Lua error before Unit is touched.
				UnitMoveDelegate move = (UnitMoveDelegate)ToLua.CheckDelegate<UnitMoveDelegate>(L, 2);
				unit.RegMove(move, true);
				result = 0;
			}
			else
			{
				if (count == 3)
				{
					Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
					UnitMoveDelegate move = (UnitMoveDelegate)ToLua.CheckDelegate<UnitMoveDelegate>(L, 2);
					bool last = LuaDLL.luaL_checkboolean(L, 3);
					unit.RegMove(move, last);
					result = 0;
				}
				else
				{
					result = LuaDLL.luaL_throw(L, "invalid arguments to method: Unit.RegMove");
				}
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// Registers a face-to callback. Two slots use last = true; three slots take last from the
	/// script.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RegFaceTo(IntPtr L)
	{
		int result;
		try
		{
			int count = LuaDLL.lua_gettop(L);
			if (count == 2)
			{
				Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
				// The Lua function becomes a UnitFaceToDelegate held by Unit, so it can run later
				// from C#, outside this call.
				UnitFaceToDelegate faceTo = (UnitFaceToDelegate)ToLua.CheckDelegate<UnitFaceToDelegate>(L, 2);
				unit.RegFaceTo(faceTo, true);
				result = 0;
			}
			else
			{
				if (count == 3)
				{
					Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
					UnitFaceToDelegate faceTo = (UnitFaceToDelegate)ToLua.CheckDelegate<UnitFaceToDelegate>(L, 2);
					bool last = LuaDLL.luaL_checkboolean(L, 3);
					unit.RegFaceTo(faceTo, last);
					result = 0;
				}
				else
				{
					result = LuaDLL.luaL_throw(L, "invalid arguments to method: Unit.RegFaceTo");
				}
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// Registers an aim-to callback with the same 2-or-3 slot rule as the other Reg wrappers; last
	/// defaults to true.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RegAimTo(IntPtr L)
	{
		int result;
		try
		{
			int count = LuaDLL.lua_gettop(L);
			if (count == 2)
			{
				Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
				// Slot 2 is converted to UnitAimToDelegate; a wrong type raises a Lua error from
				// CheckDelegate.
				UnitAimToDelegate aimTo = (UnitAimToDelegate)ToLua.CheckDelegate<UnitAimToDelegate>(L, 2);
				unit.RegAimTo(aimTo, true);
				result = 0;
			}
			else
			{
				if (count == 3)
				{
					Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
					UnitAimToDelegate aimTo = (UnitAimToDelegate)ToLua.CheckDelegate<UnitAimToDelegate>(L, 2);
					bool last = LuaDLL.luaL_checkboolean(L, 3);
					unit.RegAimTo(aimTo, last);
					result = 0;
				}
				else
				{
					result = LuaDLL.luaL_throw(L, "invalid arguments to method: Unit.RegAimTo");
				}
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// Registers a callback for aiming at a unit target (UnitAimTargetDelegate), not at a position;
	/// last defaults to true.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RegAimTarget(IntPtr L)
	{
		int result;
		try
		{
			int count = LuaDLL.lua_gettop(L);
			if (count == 2)
			{
				Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
				UnitAimTargetDelegate aimTarget = (UnitAimTargetDelegate)ToLua.CheckDelegate<UnitAimTargetDelegate>(L, 2);
				unit.RegAimTarget(aimTarget, true);
				result = 0;
			}
			else
			{
				if (count == 3)
				{
					Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
					UnitAimTargetDelegate aimTarget = (UnitAimTargetDelegate)ToLua.CheckDelegate<UnitAimTargetDelegate>(L, 2);
					bool last = LuaDLL.luaL_checkboolean(L, 3);
					unit.RegAimTarget(aimTarget, last);
					result = 0;
				}
				else
				{
					result = LuaDLL.luaL_throw(L, "invalid arguments to method: Unit.RegAimTarget");
				}
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// Registers a move-to callback; two slots give last = true, three slots take the script's
	/// boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RegMoveTo(IntPtr L)
	{
		int result;
		try
		{
			int count = LuaDLL.lua_gettop(L);
			if (count == 2)
			{
				Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
				// CheckDelegate builds a UnitMoveToDelegate from the Lua function, which Unit
				// keeps for later calls.
				UnitMoveToDelegate moveTo = (UnitMoveToDelegate)ToLua.CheckDelegate<UnitMoveToDelegate>(L, 2);
				unit.RegMoveTo(moveTo, true);
				result = 0;
			}
			else
			{
				if (count == 3)
				{
					Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
					UnitMoveToDelegate moveTo = (UnitMoveToDelegate)ToLua.CheckDelegate<UnitMoveToDelegate>(L, 2);
					bool last = LuaDLL.luaL_checkboolean(L, 3);
					unit.RegMoveTo(moveTo, last);
					result = 0;
				}
				else
				{
					result = LuaDLL.luaL_throw(L, "invalid arguments to method: Unit.RegMoveTo");
				}
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// Needs exactly 9 slots, in this order: self, attacker, targetPick, hitPoint, attack info,
	/// isCritical, baseDamage, damage, source. Damage passes by ref, so Unit may change it, and the
	/// final value is pushed back as the single result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnDamageBy(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 9);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			Unit attacker = (Unit)ToLua.CheckObject<Unit>(L, 2);
			TargetPick targetPick = (TargetPick)ToLua.CheckObject<TargetPick>(L, 3);
			// The hit point is read with ToVector3 rather than a Check call, unlike the object
			// slots around it.
			Vector3 hitPoint = ToLua.ToVector3(L, 4);
			AttackInfo ai = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 5);
			bool isCritical = LuaDLL.luaL_checkboolean(L, 6);
			// Both damage numbers are truncated to int before the call, so 49.9 becomes 49.
			int baseDamage = (int)LuaDLL.luaL_checknumber(L, 7);
			int damage = (int)LuaDLL.luaL_checknumber(L, 8);
			IDamageSource source = (IDamageSource)ToLua.CheckObject<IDamageSource>(L, 9);
			unit.OnDamageBy(attacker, targetPick, hitPoint, ai, isCritical, baseDamage, ref damage, source);
			// Pushing the adjusted damage as an integer is the only way Lua sees the change,
			// because Lua numbers are passed by value.
			LuaDLL.lua_pushinteger(L, damage);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// Same 9-slot layout and ref-damage round trip as OnDamageBy, but it calls
	/// Unit.OnShieldDamageBy. The returned integer is the damage after the shield step.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnShieldDamageBy(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 9);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			Unit attacker = (Unit)ToLua.CheckObject<Unit>(L, 2);
			TargetPick targetPick = (TargetPick)ToLua.CheckObject<TargetPick>(L, 3);
			Vector3 hitPoint = ToLua.ToVector3(L, 4);
			AttackInfo ai = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 5);
			bool isCritical = LuaDLL.luaL_checkboolean(L, 6);
			int baseDamage = (int)LuaDLL.luaL_checknumber(L, 7);
			int damage = (int)LuaDLL.luaL_checknumber(L, 8);
			IDamageSource source = (IDamageSource)ToLua.CheckObject<IDamageSource>(L, 9);
			// Whatever OnShieldDamageBy leaves in damage (for example 40 in, 0 out) is the value
			// pushed back on the next line.
			unit.OnShieldDamageBy(attacker, targetPick, hitPoint, ai, isCritical, baseDamage, ref damage, source);
			LuaDLL.lua_pushinteger(L, damage);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// Same 9-slot layout as OnDamageBy, calling Unit.OnArmorDamageBy; it returns the damage value
	/// as Unit left it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnArmorDamageBy(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 9);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			Unit attacker = (Unit)ToLua.CheckObject<Unit>(L, 2);
			TargetPick targetPick = (TargetPick)ToLua.CheckObject<TargetPick>(L, 3);
			Vector3 hitPoint = ToLua.ToVector3(L, 4);
			AttackInfo ai = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 5);
			bool isCritical = LuaDLL.luaL_checkboolean(L, 6);
			int baseDamage = (int)LuaDLL.luaL_checknumber(L, 7);
			int damage = (int)LuaDLL.luaL_checknumber(L, 8);
			IDamageSource source = (IDamageSource)ToLua.CheckObject<IDamageSource>(L, 9);
			// The ref parameter lets the armor step rewrite the incoming damage; the rewritten
			// value, not slot 8's original, is returned.
			unit.OnArmorDamageBy(attacker, targetPick, hitPoint, ai, isCritical, baseDamage, ref damage, source);
			LuaDLL.lua_pushinteger(L, damage);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// Needs 9 slots but returns nothing. Slot 7 is hp and slot 8 is baseDamage, the reverse of the
	/// OnDamageBy wrappers, where slot 7 is baseDamage; scripts must order them to match.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int TakeDamage(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 9);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			Unit attacker = (Unit)ToLua.CheckObject<Unit>(L, 2);
			TargetPick targetPick = (TargetPick)ToLua.CheckObject<TargetPick>(L, 3);
			Vector3 position = ToLua.ToVector3(L, 4);
			AttackInfo ai = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 5);
			bool isCritical = LuaDLL.luaL_checkboolean(L, 6);
			// Slot 7 goes to the hp parameter of Unit.TakeDamage and slot 8 to baseDamage. Both
			// are truncated to int.
			int hp = (int)LuaDLL.luaL_checknumber(L, 7);
			int baseDamage = (int)LuaDLL.luaL_checknumber(L, 8);
			IDamageSource source = (IDamageSource)ToLua.CheckObject<IDamageSource>(L, 9);
			unit.TakeDamage(attacker, targetPick, position, ai, isCritical, hp, baseDamage, source);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// unit:OnKillEnemy(victim) needs self and a Unit victim, forwards the kill to Unit and returns
	/// nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnKillEnemy(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			// CheckObject<Unit> rejects nil and non-Unit values in slot 2 with a Lua error before
			// OnKillEnemy runs.
			Unit victim = (Unit)ToLua.CheckObject<Unit>(L, 2);
			unit.OnKillEnemy(victim);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// unit:OnKillAssist(victim): same two-slot shape as OnKillEnemy, calling Unit.OnKillAssist.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnKillAssist(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			Unit victim = (Unit)ToLua.CheckObject<Unit>(L, 2);
			unit.OnKillAssist(victim);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// Lets a script run Unit.Update on demand with only self on the stack; nothing is pushed back.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Update(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			unit.Update();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// unit:IsProjectByOtherShield() takes only self and pushes the boolean from Unit.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsProjectByOtherShield(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			bool o = unit.IsProjectByOtherShield();
			LuaDLL.lua_pushboolean(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// unit:MoveTo(pos) needs two slots. The Lua value in slot 2 is converted to a Vector3 and
	/// handed to Unit.MoveTo; nothing is returned.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int MoveTo(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			Vector3 targetPos = ToLua.ToVector3(L, 2);
			unit.MoveTo(targetPos);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// unit:Fire(control) takes a FireControl value, read with the Type-taking CheckObject
	/// overload, and returns nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Fire(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			FireControl info = (FireControl)ToLua.CheckObject(L, 2, typeof(FireControl));
			unit.Fire(info);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// unit:Move(control) takes a MoveControl value, checked like FireControl in Fire, and returns
	/// nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Move(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			MoveControl info = (MoveControl)ToLua.CheckObject(L, 2, typeof(MoveControl));
			unit.Move(info);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// unit:FaceTo(pos) converts slot 2 to a Vector3 and passes it to Unit.FaceTo.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FaceTo(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			Vector3 targetPos = ToLua.ToVector3(L, 2);
			unit.FaceTo(targetPos);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// unit:AimTo(pos) needs two slots; the target point is read with ToVector3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AimTo(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			Vector3 targetPos = ToLua.ToVector3(L, 2);
			unit.AimTo(targetPos);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// unit:AimTarget(target) takes a second Unit in slot 2 rather than a point; a nil target fails
	/// CheckObject&lt;Unit&gt;.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AimTarget(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			Unit target = (Unit)ToLua.CheckObject<Unit>(L, 2);
			unit.AimTarget(target);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// unit:Teleport(inPos, outPos) needs three slots. Both points are converted with ToVector3 and
	/// passed in that order.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Teleport(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			Vector3 inPos = ToLua.ToVector3(L, 2);
			Vector3 outPos = ToLua.ToVector3(L, 3);
			unit.Teleport(inPos, outPos);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// unit:ResetPosition(pos, rotateZ) needs three slots. The angle is narrowed from a Lua double
	/// to float.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ResetPosition(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			Vector3 position = ToLua.ToVector3(L, 2);
			float rotateZ = (float)LuaDLL.luaL_checknumber(L, 3);
			unit.ResetPosition(position, rotateZ);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// unit:StartSmoke() takes only self and returns nothing to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StartSmoke(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			unit.StartSmoke();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// unit:StopSmoke() takes only self; it is the counterpart call to StartSmoke.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StopSmoke(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			unit.StopSmoke();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// unit:StartHullDamage() takes only self and returns nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StartHullDamage(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			unit.StartHullDamage();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// unit:StopHullDamage() takes only self; it pairs with StartHullDamage.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StopHullDamage(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			unit.StopHullDamage();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// unit:Free() takes only self. Afterwards, scripts can read the isFree field through
	/// get_isFree.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Free(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			unit.Free();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// unit:Reinit() takes only self and returns nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Reinit(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			unit.Reinit();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// unit:Init() takes only self and returns nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Init(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
			unit.Init();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// Runs for Lua's == on two values of this class. Both sides are read with ToObject, without a
	/// type check, and then compared with UnityEngine.Object's == operator.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// A value in either slot that is not a UnityEngine.Object makes this cast throw
			// InvalidCastException, which becomes a Lua error.
			UnityEngine.Object x = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object y = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Unity's overloaded == also treats a destroyed object as equal to null, so a Lua
			// reference to a destroyed unit compares equal to nil-backed values.
			bool o = x == y;
			LuaDLL.lua_pushboolean(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	/// <summary>
	/// Field getters share this shape: slot 1 holds the unit, the value is pushed and 1 is
	/// returned. state is pushed with ToLua.Push, which picks the overload that fits its type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_state(IntPtr L)
	{
		// obj is declared outside the try so that the catch can hand it to the exception handler
		// together with the nil-index message.
		object obj = null;
		int result;
		try
		{
			// ToObject, not CheckObject, is used here, so a nil receiver gives a null Unit and the
			// field access throws, ending in the catch below.
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			UnitState state = unit.state;
			ToLua.Push(L, state);
			result = 1;
		}
		catch (Exception e)
		{
			// The message names the field, so a script that reads state from nil gets an error
			// mentioning state.
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index state on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads unit.player and pushes it with PushObject, the call this file uses for plain class
	/// references such as PlayerData.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_player(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			PlayerData player = unit.player;
			ToLua.PushObject(L, player);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index player on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads unit.channel and pushes it as a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_channel(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			int channel = unit.channel;
			LuaDLL.lua_pushinteger(L, channel);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index channel on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads unit.unitName and pushes it with lua_pushstring.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_unitName(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			string unitName = unit.unitName;
			LuaDLL.lua_pushstring(L, unitName);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index unitName on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads unit.level and pushes it as a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_level(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			int level = unit.level;
			LuaDLL.lua_pushinteger(L, level);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index level on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads unit.genericLevel, a float; lua_pushnumber widens it to a Lua double without loss.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_genericLevel(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			float genericLevel = unit.genericLevel;
			LuaDLL.lua_pushnumber(L, genericLevel);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index genericLevel on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads unit.style and pushes it with ToLua.Push, the path used here for Style values.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_style(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			Style style = unit.style;
			ToLua.Push(L, style);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index style on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads unit.curHp and pushes it as an integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_curHp(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			int curHp = unit.curHp;
			LuaDLL.lua_pushinteger(L, curHp);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index curHp on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads unit.hp and pushes it as an integer. It is a separate field from curHp, and each has
	/// its own setter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_hp(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			int hp = unit.hp;
			LuaDLL.lua_pushinteger(L, hp);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index hp on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads unit.hpRps and pushes it as an integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_hpRps(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			int hpRps = unit.hpRps;
			LuaDLL.lua_pushinteger(L, hpRps);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index hpRps on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads unit.defence as an integer. The read-only defenceBuffed has its own getter further
	/// down.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_defence(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			int defence = unit.defence;
			LuaDLL.lua_pushinteger(L, defence);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index defence on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads unit.defenceBuffAdd and pushes it as an integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_defenceBuffAdd(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			int defenceBuffAdd = unit.defenceBuffAdd;
			LuaDLL.lua_pushinteger(L, defenceBuffAdd);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index defenceBuffAdd on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads unit.hpRpsBuffAdd and pushes it as an integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_hpRpsBuffAdd(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			int hpRpsBuffAdd = unit.hpRpsBuffAdd;
			LuaDLL.lua_pushinteger(L, hpRpsBuffAdd);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index hpRpsBuffAdd on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes the unit's ResistanceList object reference with PushObject, so Lua works on that same
	/// object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_resistanceList(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			ResistanceList resistanceList = unit.resistanceList;
			ToLua.PushObject(L, resistanceList);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index resistanceList on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes unit.engine, an Engine, with PushObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_engine(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			Engine engine = unit.engine;
			ToLua.PushObject(L, engine);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index engine on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes unit.engineInfo, an EngineMainInfo, with PushObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_engineInfo(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			EngineMainInfo engineInfo = unit.engineInfo;
			ToLua.PushObject(L, engineInfo);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index engineInfo on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes unit.mainInfo, a UnitMainInfo, with PushObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_mainInfo(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			UnitMainInfo mainInfo = unit.mainInfo;
			ToLua.PushObject(L, mainInfo);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index mainInfo on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes unit.shieldInfo, a ShieldMainInfo, with PushObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_shieldInfo(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			ShieldMainInfo shieldInfo = unit.shieldInfo;
			ToLua.PushObject(L, shieldInfo);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index shieldInfo on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes unit.skillList with PushObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_skillList(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			SkillList skillList = unit.skillList;
			ToLua.PushObject(L, skillList);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index skillList on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes unit.buffList with PushObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_buffList(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			BuffList buffList = unit.buffList;
			ToLua.PushObject(L, buffList);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index buffList on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads unit.shield and pushes it with ToLua.Push, not PushObject, the split this file uses
	/// between Unity-side types and plain class references.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_shield(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			Shield shield = unit.shield;
			ToLua.Push(L, shield);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index shield on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads unit.boundRadius, a float, and pushes it as a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_boundRadius(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			float boundRadius = unit.boundRadius;
			LuaDLL.lua_pushnumber(L, boundRadius);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index boundRadius on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads unit.bound, a UnityEngine.Bounds, and pushes it with ToLua.Push; set_bound reads it
	/// back with ToBounds.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_bound(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			Bounds bounds = unit.bound;
			ToLua.Push(L, bounds);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index bound on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes the unit's targetLocked, itself a Unit, so scripts can chain field reads on the
	/// target.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_targetLocked(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			Unit targetLocked = unit.targetLocked;
			ToLua.Push(L, targetLocked);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index targetLocked on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads the inTelport flag as a Lua boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_inTelport(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			bool inTelport = unit.inTelport;
			LuaDLL.lua_pushboolean(L, inTelport);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index inTelport on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes unit.mainFrame, a MainFrame, with ToLua.Push.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_mainFrame(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			MainFrame mainFrame = unit.mainFrame;
			ToLua.Push(L, mainFrame);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index mainFrame on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes the DefenceType enum value; set_defenceType reads it back with the Type-taking
	/// CheckObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_defenceType(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			DefenceType defenceType = unit.defenceType;
			ToLua.Push(L, defenceType);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index defenceType on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes the UnitType enum value, the same type that IsTypeUnit takes.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_unitType(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			UnitType unitType = unit.unitType;
			ToLua.Push(L, unitType);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index unitType on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes the UnitSize enum value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_unitSize(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			UnitSize unitSize = unit.unitSize;
			ToLua.Push(L, unitSize);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index unitSize on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes the UnitClass enum value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_unitClass(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			UnitClass unitClass = unit.unitClass;
			ToLua.Push(L, unitClass);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index unitClass on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes unit.statPoint with PushObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_statPoint(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			StatPoint statPoint = unit.statPoint;
			ToLua.PushObject(L, statPoint);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index statPoint on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes unit.statPointGrowth with PushObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_statPointGrowth(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			StatPointGrowth statPointGrowth = unit.statPointGrowth;
			ToLua.PushObject(L, statPointGrowth);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index statPointGrowth on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes the int array unit.summaryAttr with the array overload of ToLua.Push; set_summaryAttr
	/// replaces the whole array.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_summaryAttr(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			int[] summaryAttr = unit.summaryAttr;
			ToLua.Push(L, summaryAttr);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index summaryAttr on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads unit.dieTime, a float, and pushes it as a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_dieTime(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			float dieTime = unit.dieTime;
			LuaDLL.lua_pushnumber(L, dieTime);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index dieTime on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads unit.dodge, a float, and pushes it as a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_dodge(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			float dodge = unit.dodge;
			LuaDLL.lua_pushnumber(L, dodge);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index dodge on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes the unit's onDie delegate; set_onDie replaces it with one built from a Lua function.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_onDie(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			UnitDieDelegate onDie = unit.onDie;
			ToLua.Push(L, onDie);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index onDie on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads unit.position, a Vector3, and pushes it with ToLua.Push.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_position(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			Vector3 position = unit.position;
			ToLua.Push(L, position);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index position on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads unit.rotateZ, a float, and pushes it as a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_rotateZ(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			float rotateZ = unit.rotateZ;
			LuaDLL.lua_pushnumber(L, rotateZ);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index rotateZ on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads the unit's up vector and pushes it as a Vector3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_up(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			Vector3 up = unit.up;
			ToLua.Push(L, up);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index up on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Read-only: pushes unit.isValid as a boolean. The Valid method wrapper above returns nothing,
	/// so this is how scripts test validity.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isValid(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			bool isValid = unit.isValid;
			LuaDLL.lua_pushboolean(L, isValid);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index isValid on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Read-only: pushes unit.isAlive as a boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isAlive(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			bool isAlive = unit.isAlive;
			LuaDLL.lua_pushboolean(L, isAlive);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index isAlive on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Read-only: pushes unit.isDie as a boolean. It is a separate Unit member from isAlive.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isDie(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			bool isDie = unit.isDie;
			LuaDLL.lua_pushboolean(L, isDie);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index isDie on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Read-only: pushes unit.isFree as a boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isFree(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			bool isFree = unit.isFree;
			LuaDLL.lua_pushboolean(L, isFree);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index isFree on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Read-only: pushes unit.faction as an integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_faction(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			int faction = unit.faction;
			LuaDLL.lua_pushinteger(L, faction);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index faction on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Read-only: pushes unit.playerId as an integer. It is separate from the writable player
	/// field.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_playerId(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			int playerId = unit.playerId;
			LuaDLL.lua_pushinteger(L, playerId);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index playerId on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Read-only: pushes unit.defenceBuffed as an integer. Scripts change the inputs (defence,
	/// defenceBuffAdd), not this value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_defenceBuffed(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			int defenceBuffed = unit.defenceBuffed;
			LuaDLL.lua_pushinteger(L, defenceBuffed);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index defenceBuffed on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Read-only: pushes unit.hpRpsBuffed as an integer. Its writable inputs are hpRps and
	/// hpRpsBuffAdd.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_hpRpsBuffed(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			int hpRpsBuffed = unit.hpRpsBuffed;
			LuaDLL.lua_pushinteger(L, hpRpsBuffed);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index hpRpsBuffed on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads unit.powerSupply as an integer. Unlike its read-only neighbours in Register, it is
	/// writable through set_powerSupply.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_powerSupply(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			int powerSupply = unit.powerSupply;
			LuaDLL.lua_pushinteger(L, powerSupply);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index powerSupply on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Read-only: pushes the tempEffectNode Transform with ToLua.Push.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_tempEffectNode(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			Transform tempEffectNode = unit.tempEffectNode;
			ToLua.Push(L, tempEffectNode);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index tempEffectNode on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Read-only: pushes unit.model with ToLua.Push.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_model(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			Model model = unit.model;
			ToLua.Push(L, model);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index model on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Read-only: pushes unit.score as an integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_score(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			int score = unit.score;
			LuaDLL.lua_pushinteger(L, score);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index score on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Read-only: pushes unit.isBase as a boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isBase(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			bool isBase = unit.isBase;
			LuaDLL.lua_pushboolean(L, isBase);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index isBase on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Read-only: pushes unit.isHuge as a boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isHuge(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			bool isHuge = unit.isHuge;
			LuaDLL.lua_pushboolean(L, isHuge);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index isHuge on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Read-only: pushes unit.isVeryLarge as a boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isVeryLarge(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			bool isVeryLarge = unit.isVeryLarge;
			LuaDLL.lua_pushboolean(L, isVeryLarge);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index isVeryLarge on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Read-only: pushes unit.isSpecial as a boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isSpecial(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			bool isSpecial = unit.isSpecial;
			LuaDLL.lua_pushboolean(L, isSpecial);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index isSpecial on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Read-only: pushes unit.isAssemblyUnit as a boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isAssemblyUnit(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			bool isAssemblyUnit = unit.isAssemblyUnit;
			LuaDLL.lua_pushboolean(L, isAssemblyUnit);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index isAssemblyUnit on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Read-only: pushes the unit's front vector as a Vector3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_front(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			Vector3 front = unit.front;
			ToLua.Push(L, front);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index front on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Read-only: pushes unit.faceAngle as a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_faceAngle(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			float faceAngle = unit.faceAngle;
			LuaDLL.lua_pushnumber(L, faceAngle);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index faceAngle on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Read-only: pushes unit.faceDir as a Vector3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_faceDir(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			Vector3 faceDir = unit.faceDir;
			ToLua.Push(L, faceDir);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index faceDir on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Read-only: pushes unit.inMoving as a boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_inMoving(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			bool inMoving = unit.inMoving;
			LuaDLL.lua_pushboolean(L, inMoving);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index inMoving on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Read-only: pushes unit.velocity as a Vector3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_velocity(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			Vector3 velocity = unit.velocity;
			ToLua.Push(L, velocity);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index velocity on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Read-only: pushes unit.speed as a Lua number. It is a separate member from velocity, not
	/// computed here.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_speed(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			float speed = unit.speed;
			LuaDLL.lua_pushnumber(L, speed);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index speed on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Field setters share this shape: slot 1 holds the unit, slot 2 the new value, and 0 is
	/// returned. The value is checked before it is assigned, so a bad value leaves the field
	/// unchanged.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_state(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			// The Type-taking CheckObject overload reads and checks the UnitState enum value; a
			// mismatched type raises a Lua error before the assignment.
			UnitState state = (UnitState)ToLua.CheckObject(L, 2, typeof(UnitState));
			unit.state = state;
			result = 0;
		}
		catch (Exception e)
		{
			// The message reuses the getter's wording, so writing to a field of nil also reports
			// "attempt to index state on a nil value".
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index state on a nil value");
		}
		return result;
	}

	/// <summary>
	/// CheckObject&lt;PlayerData&gt; makes slot 2 a PlayerData before it is stored on the unit.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_player(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			PlayerData player = (PlayerData)ToLua.CheckObject<PlayerData>(L, 2);
			unit.player = player;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index player on a nil value");
		}
		return result;
	}

	/// <summary>
	/// The channel number is truncated to int before it is stored, so 2.7 becomes 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_channel(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			int channel = (int)LuaDLL.luaL_checknumber(L, 2);
			unit.channel = channel;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index channel on a nil value");
		}
		return result;
	}

	/// <summary>
	/// CheckString requires slot 2 to be a string-compatible value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_unitName(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			string unitName = ToLua.CheckString(L, 2);
			unit.unitName = unitName;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index unitName on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Writes level directly as a truncated int. It takes no levelType and no doEvent, unlike the
	/// SetLevel method wrapper.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_level(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			int level = (int)LuaDLL.luaL_checknumber(L, 2);
			unit.level = level;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index level on a nil value");
		}
		return result;
	}

	/// <summary>
	/// genericLevel is stored as a float narrowed from the Lua double.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_genericLevel(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			float genericLevel = (float)LuaDLL.luaL_checknumber(L, 2);
			unit.genericLevel = genericLevel;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index genericLevel on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Style is read with the Type-taking CheckObject overload and assigned as is.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_style(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			Style style = (Style)ToLua.CheckObject(L, 2, typeof(Style));
			unit.style = style;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index style on a nil value");
		}
		return result;
	}

	/// <summary>
	/// curHp is truncated to int and assigned directly; any range handling is left to Unit's curHp
	/// member.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_curHp(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			int curHp = (int)LuaDLL.luaL_checknumber(L, 2);
			unit.curHp = curHp;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index curHp on a nil value");
		}
		return result;
	}

	/// <summary>
	/// hp is truncated to int and assigned; 99.5 is stored as 99.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_hp(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			int hp = (int)LuaDLL.luaL_checknumber(L, 2);
			unit.hp = hp;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index hp on a nil value");
		}
		return result;
	}

	/// <summary>
	/// hpRps is truncated to int and assigned.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_hpRps(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			int hpRps = (int)LuaDLL.luaL_checknumber(L, 2);
			unit.hpRps = hpRps;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index hpRps on a nil value");
		}
		return result;
	}

	/// <summary>
	/// defence is truncated to int and assigned; defenceBuffed stays read-only from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_defence(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			int defence = (int)LuaDLL.luaL_checknumber(L, 2);
			unit.defence = defence;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index defence on a nil value");
		}
		return result;
	}

	/// <summary>
	/// defenceBuffAdd is truncated to int and assigned.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_defenceBuffAdd(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			int defenceBuffAdd = (int)LuaDLL.luaL_checknumber(L, 2);
			unit.defenceBuffAdd = defenceBuffAdd;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index defenceBuffAdd on a nil value");
		}
		return result;
	}

	/// <summary>
	/// hpRpsBuffAdd is truncated to int and assigned.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_hpRpsBuffAdd(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			int hpRpsBuffAdd = (int)LuaDLL.luaL_checknumber(L, 2);
			unit.hpRpsBuffAdd = hpRpsBuffAdd;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index hpRpsBuffAdd on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Replaces the unit's ResistanceList reference with the checked object from slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_resistanceList(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			ResistanceList resistanceList = (ResistanceList)ToLua.CheckObject<ResistanceList>(L, 2);
			unit.resistanceList = resistanceList;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index resistanceList on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Replaces unit.engine with the Engine from slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_engine(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			Engine engine = (Engine)ToLua.CheckObject<Engine>(L, 2);
			unit.engine = engine;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index engine on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Replaces unit.engineInfo with the EngineMainInfo from slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_engineInfo(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			EngineMainInfo engineInfo = (EngineMainInfo)ToLua.CheckObject<EngineMainInfo>(L, 2);
			unit.engineInfo = engineInfo;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index engineInfo on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Replaces unit.mainInfo with the UnitMainInfo from slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_mainInfo(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			UnitMainInfo mainInfo = (UnitMainInfo)ToLua.CheckObject<UnitMainInfo>(L, 2);
			unit.mainInfo = mainInfo;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index mainInfo on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Replaces unit.shieldInfo with the ShieldMainInfo from slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_shieldInfo(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			ShieldMainInfo shieldInfo = (ShieldMainInfo)ToLua.CheckObject<ShieldMainInfo>(L, 2);
			unit.shieldInfo = shieldInfo;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index shieldInfo on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Replaces unit.skillList with the SkillList from slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_skillList(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			SkillList skillList = (SkillList)ToLua.CheckObject<SkillList>(L, 2);
			unit.skillList = skillList;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index skillList on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Replaces unit.buffList with the BuffList from slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_buffList(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			BuffList buffList = (BuffList)ToLua.CheckObject<BuffList>(L, 2);
			unit.buffList = buffList;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index buffList on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Replaces unit.shield with the Shield from slot 2, checked with CheckObject&lt;Shield&gt;.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_shield(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			Shield shield = (Shield)ToLua.CheckObject<Shield>(L, 2);
			unit.shield = shield;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index shield on a nil value");
		}
		return result;
	}

	/// <summary>
	/// boundRadius is narrowed from the Lua double to float before it is stored.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_boundRadius(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			float boundRadius = (float)LuaDLL.luaL_checknumber(L, 2);
			unit.boundRadius = boundRadius;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index boundRadius on a nil value");
		}
		return result;
	}

	/// <summary>
	/// The Bounds value is read with ToBounds and assigned to unit.bound.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_bound(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			Bounds bound = ToLua.ToBounds(L, 2);
			unit.bound = bound;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index bound on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Sets targetLocked to the Unit in slot 2. CheckObject&lt;Unit&gt; is used here, so passing
	/// nil raises a Lua error instead of clearing the target.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_targetLocked(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			Unit targetLocked = (Unit)ToLua.CheckObject<Unit>(L, 2);
			unit.targetLocked = targetLocked;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index targetLocked on a nil value");
		}
		return result;
	}

	/// <summary>
	/// inTelport needs a real boolean in slot 2; luaL_checkboolean rejects numbers and strings.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_inTelport(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			bool inTelport = LuaDLL.luaL_checkboolean(L, 2);
			unit.inTelport = inTelport;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index inTelport on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Replaces unit.mainFrame with the MainFrame from slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_mainFrame(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			MainFrame mainFrame = (MainFrame)ToLua.CheckObject<MainFrame>(L, 2);
			unit.mainFrame = mainFrame;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index mainFrame on a nil value");
		}
		return result;
	}

	/// <summary>
	/// DefenceType is read with the Type-taking CheckObject overload and assigned.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_defenceType(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			DefenceType defenceType = (DefenceType)ToLua.CheckObject(L, 2, typeof(DefenceType));
			unit.defenceType = defenceType;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index defenceType on a nil value");
		}
		return result;
	}

	/// <summary>
	/// UnitType is read with the Type-taking CheckObject overload; later IsTypeUnit calls work on
	/// whatever value Unit now holds.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_unitType(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			UnitType unitType = (UnitType)ToLua.CheckObject(L, 2, typeof(UnitType));
			unit.unitType = unitType;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index unitType on a nil value");
		}
		return result;
	}

	/// <summary>
	/// UnitSize is read with the Type-taking CheckObject overload and assigned.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_unitSize(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			UnitSize unitSize = (UnitSize)ToLua.CheckObject(L, 2, typeof(UnitSize));
			unit.unitSize = unitSize;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index unitSize on a nil value");
		}
		return result;
	}

	/// <summary>
	/// UnitClass is read with the Type-taking CheckObject overload and assigned.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_unitClass(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			UnitClass unitClass = (UnitClass)ToLua.CheckObject(L, 2, typeof(UnitClass));
			unit.unitClass = unitClass;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index unitClass on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Replaces unit.statPoint with the StatPoint from slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_statPoint(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			StatPoint statPoint = (StatPoint)ToLua.CheckObject<StatPoint>(L, 2);
			unit.statPoint = statPoint;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index statPoint on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Replaces unit.statPointGrowth with the StatPointGrowth from slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_statPointGrowth(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			StatPointGrowth statPointGrowth = (StatPointGrowth)ToLua.CheckObject<StatPointGrowth>(L, 2);
			unit.statPointGrowth = statPointGrowth;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index statPointGrowth on a nil value");
		}
		return result;
	}

	/// <summary>
	/// CheckNumberArray&lt;int&gt; turns slot 2 into an int array, and that whole array replaces
	/// summaryAttr rather than being merged into it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_summaryAttr(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			int[] summaryAttr = ToLua.CheckNumberArray<int>(L, 2);
			unit.summaryAttr = summaryAttr;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index summaryAttr on a nil value");
		}
		return result;
	}

	/// <summary>
	/// dieTime is narrowed from the Lua double to float before it is stored.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_dieTime(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			float dieTime = (float)LuaDLL.luaL_checknumber(L, 2);
			unit.dieTime = dieTime;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index dieTime on a nil value");
		}
		return result;
	}

	/// <summary>
	/// dodge is narrowed from the Lua double to float before it is stored.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_dodge(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			float dodge = (float)LuaDLL.luaL_checknumber(L, 2);
			unit.dodge = dodge;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index dodge on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Builds a UnitDieDelegate from the Lua value in slot 2 and stores it as the unit's onDie,
	/// replacing any delegate already there.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_onDie(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			UnitDieDelegate onDie = (UnitDieDelegate)ToLua.CheckDelegate<UnitDieDelegate>(L, 2);
			unit.onDie = onDie;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index onDie on a nil value");
		}
		return result;
	}

	/// <summary>
	/// The position is read with ToVector3 and assigned to unit.position.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_position(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			Vector3 position = ToLua.ToVector3(L, 2);
			unit.position = position;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index position on a nil value");
		}
		return result;
	}

	/// <summary>
	/// rotateZ is narrowed to float and assigned.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_rotateZ(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			float rotateZ = (float)LuaDLL.luaL_checknumber(L, 2);
			unit.rotateZ = rotateZ;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index rotateZ on a nil value");
		}
		return result;
	}

	/// <summary>
	/// The up vector is read with ToVector3 and assigned to unit.up.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_up(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			Vector3 up = ToLua.ToVector3(L, 2);
			unit.up = up;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index up on a nil value");
		}
		return result;
	}

	/// <summary>
	/// The one writable entry among the read-only group in Register: the value is truncated to int
	/// and stored in unit.powerSupply.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_powerSupply(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Unit unit = (Unit)obj;
			int powerSupply = (int)LuaDLL.luaL_checknumber(L, 2);
			unit.powerSupply = powerSupply;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index powerSupply on a nil value");
		}
		return result;
	}
}
