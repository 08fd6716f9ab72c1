/*
 * Makes AssembleUnit usable from Lua through ToLua. Register builds a class table whose base is
 * Unit's binding, attaches method callbacks and getter/setter pairs, then closes the table. Every
 * callback follows the same steps: read self and any arguments from the Lua stack, call or access
 * the matching member, push any result, and return how many values it pushed. Each callback is
 * wrapped in a try, so a failing call becomes a Lua error through toluaL_exception and the
 * exception never leaves the callback.
 */
using System;
using LuaInterface;
using UnityEngine;

public class AssembleUnitWrap
{
	/// <summary>
	/// Each static field caches one callback delegate. It is created on the first Register and
	/// reused on later calls. The static reference also keeps the delegate reachable by the garbage
	/// collector while native Lua code may still call it.
	/// </summary>
	private static LuaCSFunction reinitFunc;

	private static LuaCSFunction updateFunc;

	private static LuaCSFunction dieFunc;

	private static LuaCSFunction setLevelFunc;

	private static LuaCSFunction recalcFunc;

	private static LuaCSFunction deleteFunc;

	private static LuaCSFunction equalityFunc;

	private static LuaCSFunction toStringFunc;

	private static LuaCSFunction getRootPartFunc;

	private static LuaCSFunction setRootPartFunc;

	private static LuaCSFunction getRootSlotFunc;

	private static LuaCSFunction setRootSlotFunc;

	private static LuaCSFunction getAllPartsFunc;

	private static LuaCSFunction setAllPartsFunc;

	private static LuaCSFunction getShieldGenFunc;

	private static LuaCSFunction setShieldGenFunc;

	private static LuaCSFunction getArmorLeftFunc;

	private static LuaCSFunction setArmorLeftFunc;

	private static LuaCSFunction getArmorRightFunc;

	private static LuaCSFunction setArmorRightFunc;

	private static LuaCSFunction getArmorBackFunc;

	private static LuaCSFunction setArmorBackFunc;

	private static LuaCSFunction getPartErrorFunc;

	private static LuaCSFunction setPartErrorFunc;

	private static LuaCSFunction getPowerSupplyFunc;

	private static LuaCSFunction setPowerSupplyFunc;

	private static LuaCSFunction getCurPowerUsedFunc;

	private static LuaCSFunction setCurPowerUsedFunc;

	private static LuaCSFunction getLeftPowerFunc;

	private static LuaCSFunction getModelFunc;

	private static LuaCSFunction getIsErrorFunc;

	private static LuaCSFunction getDataAssembleUnitFunc;

	/// <summary>
	/// BeginClass must come before any RegFunction or RegVar, and EndClass must come after all of
	/// them. Every registration in between is attached to the AssembleUnit table that BeginClass
	/// opened.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Giving Unit as the base type lets a Lua lookup for a name not registered here fall
		// through to Unit's binding.
		L.BeginClass(typeof(AssembleUnit), typeof(Unit));
		L.RegFunction("Reinit", reinitFunc ?? (reinitFunc = new LuaCSFunction(Reinit)));
		L.RegFunction("Update", updateFunc ?? (updateFunc = new LuaCSFunction(Update)));
		L.RegFunction("Die", dieFunc ?? (dieFunc = new LuaCSFunction(Die)));
		L.RegFunction("SetLevel", setLevelFunc ?? (setLevelFunc = new LuaCSFunction(SetLevel)));
		L.RegFunction("Recalc", recalcFunc ?? (recalcFunc = new LuaCSFunction(Recalc)));
		L.RegFunction("Delete", deleteFunc ?? (deleteFunc = new LuaCSFunction(Delete)));
		// The equality metamethod compares both sides as UnityEngine.Object with Unity's
		// overloaded ==. Two references to the same object therefore compare true, and a destroyed
		// object compares equal to null.
		L.RegFunction("__eq", equalityFunc ?? (equalityFunc = new LuaCSFunction(op_Equality)));
		// String conversion uses ToLua's shared op_ToString, so nothing specific to AssembleUnit
		// is registered for it.
		L.RegFunction("__tostring", toStringFunc ?? (toStringFunc = new LuaCSFunction(ToLua.op_ToString)));
		L.RegVar("rootPart", getRootPartFunc ?? (getRootPartFunc = new LuaCSFunction(get_rootPart)), setRootPartFunc ?? (setRootPartFunc = new LuaCSFunction(set_rootPart)));
		L.RegVar("rootSlot", getRootSlotFunc ?? (getRootSlotFunc = new LuaCSFunction(get_rootSlot)), setRootSlotFunc ?? (setRootSlotFunc = new LuaCSFunction(set_rootSlot)));
		L.RegVar("allParts", getAllPartsFunc ?? (getAllPartsFunc = new LuaCSFunction(get_allParts)), setAllPartsFunc ?? (setAllPartsFunc = new LuaCSFunction(set_allParts)));
		L.RegVar("shieldGen", getShieldGenFunc ?? (getShieldGenFunc = new LuaCSFunction(get_shieldGen)), setShieldGenFunc ?? (setShieldGenFunc = new LuaCSFunction(set_shieldGen)));
		L.RegVar("armorLeft", getArmorLeftFunc ?? (getArmorLeftFunc = new LuaCSFunction(get_armorLeft)), setArmorLeftFunc ?? (setArmorLeftFunc = new LuaCSFunction(set_armorLeft)));
		L.RegVar("armorRight", getArmorRightFunc ?? (getArmorRightFunc = new LuaCSFunction(get_armorRight)), setArmorRightFunc ?? (setArmorRightFunc = new LuaCSFunction(set_armorRight)));
		L.RegVar("armorBack", getArmorBackFunc ?? (getArmorBackFunc = new LuaCSFunction(get_armorBack)), setArmorBackFunc ?? (setArmorBackFunc = new LuaCSFunction(set_armorBack)));
		L.RegVar("partError", getPartErrorFunc ?? (getPartErrorFunc = new LuaCSFunction(get_partError)), setPartErrorFunc ?? (setPartErrorFunc = new LuaCSFunction(set_partError)));
		L.RegVar("powerSupply", getPowerSupplyFunc ?? (getPowerSupplyFunc = new LuaCSFunction(get_powerSupply)), setPowerSupplyFunc ?? (setPowerSupplyFunc = new LuaCSFunction(set_powerSupply)));
		L.RegVar("curPowerUsed", getCurPowerUsedFunc ?? (getCurPowerUsedFunc = new LuaCSFunction(get_curPowerUsed)), setCurPowerUsedFunc ?? (setCurPowerUsedFunc = new LuaCSFunction(set_curPowerUsed)));
		// A null setter makes the field read-only from Lua, so an assignment to it raises an
		// error. The same applies to model, isError and dataAssembleUnit below.
		L.RegVar("leftPower", getLeftPowerFunc ?? (getLeftPowerFunc = new LuaCSFunction(get_leftPower)), null);
		L.RegVar("model", getModelFunc ?? (getModelFunc = new LuaCSFunction(get_model)), null);
		L.RegVar("isError", getIsErrorFunc ?? (getIsErrorFunc = new LuaCSFunction(get_isError)), null);
		L.RegVar("dataAssembleUnit", getDataAssembleUnitFunc ?? (getDataAssembleUnitFunc = new LuaCSFunction(get_dataAssembleUnit)), null);
		L.EndClass();
	}

	/// <summary>
	/// Reinit takes exactly one argument, the unit itself, so a call written as unit:Reinit()
	/// passes CheckArgsCount. CheckObject raises a Lua error if the first argument is not an
	/// AssembleUnit. The callback returns 0 because it pushes nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Reinit(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)ToLua.CheckObject<AssembleUnit>(L, 1);
			assembleUnit.Reinit();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Update follows the same one-argument pattern as Reinit and returns no values to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Update(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)ToLua.CheckObject<AssembleUnit>(L, 1);
			assembleUnit.Update();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Die follows the same one-argument pattern: the unit is type-checked, Die is called, and
	/// nothing is pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Die(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)ToLua.CheckObject<AssembleUnit>(L, 1);
			assembleUnit.Die();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// SetLevel expects four stack values: the unit, two numbers, and a boolean, as in
	/// unit:SetLevel(a, b, true).
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetLevel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			AssembleUnit assembleUnit = (AssembleUnit)ToLua.CheckObject<AssembleUnit>(L, 1);
			// A Lua number arrives as a double, and the cast truncates it toward zero. For
			// example, 3.9 becomes 3 and -1.5 becomes -1, so a fractional level from a script is
			// silently dropped rather than rounded.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			// luaL_checkboolean raises a Lua error when the fourth argument is not a boolean. Zero
			// or nil therefore do not count as false here.
			bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
			assembleUnit.SetLevel(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Recalc uses the same one-argument pattern and pushes no result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Recalc(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)ToLua.CheckObject<AssembleUnit>(L, 1);
			assembleUnit.Recalc();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Delete uses the same one-argument pattern. It only forwards to AssembleUnit.Delete and does
	/// nothing else to the Lua-side reference.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Delete(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)ToLua.CheckObject<AssembleUnit>(L, 1);
			assembleUnit.Delete();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// ToObject does no type check of its own. An argument that is not a UnityEngine.Object makes
	/// the cast throw, and the catch reports that as a Lua error. The callback returns 1 because it
	/// pushes exactly one boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Getters read self with ToObject and cast it themselves. A nil self gives null, and the
	/// member access then throws. A value of the wrong type makes the cast throw.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_rootPart(IntPtr L)
	{
		// arg is declared outside the try so the catch can pass toluaL_exception whatever self was
		// read, together with a message naming the field. A nil self is then reported as an
		// attempt to index this field on a nil value.
		object arg = null;
		try
		{
			arg = ToLua.ToObject(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)arg;
			Part rootPart = assembleUnit.rootPart;
			ToLua.Push(L, rootPart);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, arg, "attempt to index rootPart on a nil value");
		}
	}

	/// <summary>
	/// The rootSlot getter has the same shape as the rootPart getter and pushes the Slot through
	/// ToLua's typed Push.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_rootSlot(IntPtr L)
	{
		object arg = null;
		try
		{
			arg = ToLua.ToObject(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)arg;
			Slot rootSlot = assembleUnit.rootSlot;
			ToLua.Push(L, rootSlot);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, arg, "attempt to index rootSlot on a nil value");
		}
	}

	/// <summary>
	/// The whole Part array is pushed as a single value. A script indexes the result instead of
	/// receiving one value per part.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_allParts(IntPtr L)
	{
		object arg = null;
		try
		{
			arg = ToLua.ToObject(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)arg;
			Part[] allParts = assembleUnit.allParts;
			ToLua.Push(L, allParts);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, arg, "attempt to index allParts on a nil value");
		}
	}

	/// <summary>
	/// The shieldGen getter pushes the ShieldGen through ToLua's typed Push, following the rootPart
	/// pattern.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_shieldGen(IntPtr L)
	{
		object arg = null;
		try
		{
			arg = ToLua.ToObject(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)arg;
			ShieldGen shieldGen = assembleUnit.shieldGen;
			ToLua.Push(L, shieldGen);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, arg, "attempt to index shieldGen on a nil value");
		}
	}

	/// <summary>
	/// The three armor getters share one shape, and only the field read differs. Each pushes an
	/// Armor value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_armorLeft(IntPtr L)
	{
		object arg = null;
		try
		{
			arg = ToLua.ToObject(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)arg;
			Armor armorLeft = assembleUnit.armorLeft;
			ToLua.Push(L, armorLeft);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, arg, "attempt to index armorLeft on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_armorRight(IntPtr L)
	{
		object arg = null;
		try
		{
			arg = ToLua.ToObject(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)arg;
			Armor armorRight = assembleUnit.armorRight;
			ToLua.Push(L, armorRight);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, arg, "attempt to index armorRight on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_armorBack(IntPtr L)
	{
		object arg = null;
		try
		{
			arg = ToLua.ToObject(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)arg;
			Armor armorBack = assembleUnit.armorBack;
			ToLua.Push(L, armorBack);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, arg, "attempt to index armorBack on a nil value");
		}
	}

	/// <summary>
	/// Boolean fields are pushed as plain Lua booleans with lua_pushboolean rather than wrapped as
	/// objects.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_partError(IntPtr L)
	{
		object arg = null;
		try
		{
			arg = ToLua.ToObject(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)arg;
			bool partError = assembleUnit.partError;
			LuaDLL.lua_pushboolean(L, partError);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, arg, "attempt to index partError on a nil value");
		}
	}

	/// <summary>
	/// Integer fields are pushed with lua_pushinteger, so scripts receive a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_powerSupply(IntPtr L)
	{
		object arg = null;
		try
		{
			arg = ToLua.ToObject(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)arg;
			int powerSupply = assembleUnit.powerSupply;
			LuaDLL.lua_pushinteger(L, powerSupply);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, arg, "attempt to index powerSupply on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_curPowerUsed(IntPtr L)
	{
		object arg = null;
		try
		{
			arg = ToLua.ToObject(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)arg;
			int curPowerUsed = assembleUnit.curPowerUsed;
			LuaDLL.lua_pushinteger(L, curPowerUsed);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, arg, "attempt to index curPowerUsed on a nil value");
		}
	}

	/// <summary>
	/// leftPower has a getter only, so scripts can read it but cannot assign it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_leftPower(IntPtr L)
	{
		object arg = null;
		try
		{
			arg = ToLua.ToObject(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)arg;
			int leftPower = assembleUnit.leftPower;
			LuaDLL.lua_pushinteger(L, leftPower);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, arg, "attempt to index leftPower on a nil value");
		}
	}

	/// <summary>
	/// The model getter uses the same typed Push as the part getters.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_model(IntPtr L)
	{
		object arg = null;
		try
		{
			arg = ToLua.ToObject(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)arg;
			Model model = assembleUnit.model;
			ToLua.Push(L, model);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, arg, "attempt to index model on a nil value");
		}
	}

	/// <summary>
	/// isError is pushed as a Lua boolean and is read-only from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isError(IntPtr L)
	{
		object arg = null;
		try
		{
			arg = ToLua.ToObject(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)arg;
			bool isError = assembleUnit.isError;
			LuaDLL.lua_pushboolean(L, isError);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, arg, "attempt to index isError on a nil value");
		}
	}

	/// <summary>
	/// dataAssembleUnit is pushed through ToLua's general PushObject path rather than a typed Push
	/// overload.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_dataAssembleUnit(IntPtr L)
	{
		object arg = null;
		try
		{
			arg = ToLua.ToObject(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)arg;
			DataAssembleUnit dataAssembleUnit = assembleUnit.dataAssembleUnit;
			ToLua.PushObject(L, dataAssembleUnit);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, arg, "attempt to index dataAssembleUnit on a nil value");
		}
	}

	/// <summary>
	/// Setters take self at stack index 1 and the new value at index 2, matching how Lua calls a
	/// field setter for unit.rootPart = value. CheckObject&lt;Part&gt; raises a Lua error when the
	/// value is not a Part, and the field is left unchanged.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_rootPart(IntPtr L)
	{
		object arg = null;
		try
		{
			arg = ToLua.ToObject(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)arg;
			Part rootPart = (Part)ToLua.CheckObject<Part>(L, 2);
			assembleUnit.rootPart = rootPart;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, arg, "attempt to index rootPart on a nil value");
		}
	}

	/// <summary>
	/// The rootSlot setter type-checks the new value as a Slot before assigning it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_rootSlot(IntPtr L)
	{
		object arg = null;
		try
		{
			arg = ToLua.ToObject(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)arg;
			Slot rootSlot = (Slot)ToLua.CheckObject<Slot>(L, 2);
			assembleUnit.rootSlot = rootSlot;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, arg, "attempt to index rootSlot on a nil value");
		}
	}

	/// <summary>
	/// CheckObjectArray turns the Lua value at index 2 into a Part[] and raises an error if it
	/// cannot. The resulting array is what gets stored on the unit.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_allParts(IntPtr L)
	{
		object arg = null;
		try
		{
			arg = ToLua.ToObject(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)arg;
			Part[] allParts = ToLua.CheckObjectArray<Part>(L, 2);
			assembleUnit.allParts = allParts;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, arg, "attempt to index allParts on a nil value");
		}
	}

	/// <summary>
	/// The shieldGen setter checks the value as a ShieldGen, then assigns it to the unit.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_shieldGen(IntPtr L)
	{
		object arg = null;
		try
		{
			arg = ToLua.ToObject(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)arg;
			ShieldGen shieldGen = (ShieldGen)ToLua.CheckObject<ShieldGen>(L, 2);
			assembleUnit.shieldGen = shieldGen;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, arg, "attempt to index shieldGen on a nil value");
		}
	}

	/// <summary>
	/// The three armor setters are identical apart from the field they assign. Each checks the
	/// value as an Armor first.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_armorLeft(IntPtr L)
	{
		object arg = null;
		try
		{
			arg = ToLua.ToObject(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)arg;
			Armor armorLeft = (Armor)ToLua.CheckObject<Armor>(L, 2);
			assembleUnit.armorLeft = armorLeft;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, arg, "attempt to index armorLeft on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_armorRight(IntPtr L)
	{
		object arg = null;
		try
		{
			arg = ToLua.ToObject(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)arg;
			Armor armorRight = (Armor)ToLua.CheckObject<Armor>(L, 2);
			assembleUnit.armorRight = armorRight;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, arg, "attempt to index armorRight on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_armorBack(IntPtr L)
	{
		object arg = null;
		try
		{
			arg = ToLua.ToObject(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)arg;
			Armor armorBack = (Armor)ToLua.CheckObject<Armor>(L, 2);
			assembleUnit.armorBack = armorBack;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, arg, "attempt to index armorBack on a nil value");
		}
	}

	/// <summary>
	/// luaL_checkboolean raises an error for any non-boolean value, so a script must assign true or
	/// false here.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_partError(IntPtr L)
	{
		object arg = null;
		try
		{
			arg = ToLua.ToObject(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)arg;
			bool partError = LuaDLL.luaL_checkboolean(L, 2);
			assembleUnit.partError = partError;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, arg, "attempt to index partError on a nil value");
		}
	}

	/// <summary>
	/// The number is truncated toward zero before storing. For example, assigning 7.8 stores 7.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_powerSupply(IntPtr L)
	{
		object arg = null;
		try
		{
			arg = ToLua.ToObject(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)arg;
			int powerSupply = (int)LuaDLL.luaL_checknumber(L, 2);
			assembleUnit.powerSupply = powerSupply;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, arg, "attempt to index powerSupply on a nil value");
		}
	}

	/// <summary>
	/// The curPowerUsed setter truncates the same way as the powerSupply setter. For example, 2.5
	/// stores 2, so the two fields can be set independently from scripts.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_curPowerUsed(IntPtr L)
	{
		object arg = null;
		try
		{
			arg = ToLua.ToObject(L, 1);
			AssembleUnit assembleUnit = (AssembleUnit)arg;
			int curPowerUsed = (int)LuaDLL.luaL_checknumber(L, 2);
			assembleUnit.curPowerUsed = curPowerUsed;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, arg, "attempt to index curPowerUsed on a nil value");
		}
	}
}
