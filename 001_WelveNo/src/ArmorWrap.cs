/*
 * Binds the game's Armor type to Lua through tolua so scripts can call its methods and read or
 * write its fields. Register builds the Lua class table once, mapping each script-visible name to
 * one of the static callbacks below. Lua later invokes those callbacks with its raw state pointer.
 * Each callback reads self and its arguments from the Lua stack by position, calls into Armor,
 * pushes any result, and returns how many values it pushed. Exceptions are caught and turned into
 * Lua errors, so C# failures surface in the calling script instead of unwinding across the native
 * boundary. The wrapper holds no state of its own; all state lives in the Armor instances.
 */
using System;
using LuaInterface;

/// <summary>
/// Static-only holder of callbacks; the stack positions each callback reads are fixed by how tolua
/// invokes methods, field reads and field writes.
/// </summary>
public class ArmorWrap
{
	/// <summary>
	/// Every RegFunction and RegVar call must sit between BeginClass and EndClass, because they add
	/// entries to the class table that BeginClass opened.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Naming PartImp as the base chains Armor's Lua class to PartImp's, so scripts can still
		// reach inherited members that are not listed here.
		L.BeginClass(typeof(Armor), typeof(PartImp), null);
		L.RegFunction("MC_CalAttributeAtPart", new LuaCSFunction(ArmorWrap.MC_CalAttributeAtPart));
		L.RegFunction("MC_CalAttributeAtUnit", new LuaCSFunction(ArmorWrap.MC_CalAttributeAtUnit));
		L.RegFunction("MC_WriteInfoText", new LuaCSFunction(ArmorWrap.MC_WriteInfoText));
		L.RegFunction("ToArmorText", new LuaCSFunction(ArmorWrap.ToArmorText));
		L.RegFunction("ToArmorHpText", new LuaCSFunction(ArmorWrap.ToArmorHpText));
		L.RegFunction("ToArmorRpsText", new LuaCSFunction(ArmorWrap.ToArmorRpsText));
		L.RegFunction("Update", new LuaCSFunction(ArmorWrap.Update));
		L.RegFunction("TakeDamage", new LuaCSFunction(ArmorWrap.TakeDamage));
		L.RegFunction("DestoryArmor", new LuaCSFunction(ArmorWrap.DestoryArmor));
		L.RegFunction("RepairComplete", new LuaCSFunction(ArmorWrap.RepairComplete));
		L.RegFunction("Broken", new LuaCSFunction(ArmorWrap.Broken));
		L.RegFunction("IsWork", new LuaCSFunction(ArmorWrap.IsWork));
		// Routes Lua's == operator for Armor values through op_Equality below.
		L.RegFunction("__eq", new LuaCSFunction(ArmorWrap.op_Equality));
		// Uses the shared tolua helper, which formats the value through its ToString.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter, so reads such as armor.armorHp and assignments
		// such as armor.armorHp = 5 are dispatched to these callbacks instead of touching a plain
		// Lua table field.
		L.RegVar("armorAttr", new LuaCSFunction(ArmorWrap.get_armorAttr), new LuaCSFunction(ArmorWrap.set_armorAttr));
		L.RegVar("armorHpAttr", new LuaCSFunction(ArmorWrap.get_armorHpAttr), new LuaCSFunction(ArmorWrap.set_armorHpAttr));
		L.RegVar("armorRpsAttr", new LuaCSFunction(ArmorWrap.get_armorRpsAttr), new LuaCSFunction(ArmorWrap.set_armorRpsAttr));
		L.RegVar("armor", new LuaCSFunction(ArmorWrap.get_armor), new LuaCSFunction(ArmorWrap.set_armor));
		L.RegVar("armorBuffAdd", new LuaCSFunction(ArmorWrap.get_armorBuffAdd), new LuaCSFunction(ArmorWrap.set_armorBuffAdd));
		L.RegVar("armorHp", new LuaCSFunction(ArmorWrap.get_armorHp), new LuaCSFunction(ArmorWrap.set_armorHp));
		L.RegVar("armorRps", new LuaCSFunction(ArmorWrap.get_armorRps), new LuaCSFunction(ArmorWrap.set_armorRps));
		L.RegVar("armorRpsBuffAdd", new LuaCSFunction(ArmorWrap.get_armorRpsBuffAdd), new LuaCSFunction(ArmorWrap.set_armorRpsBuffAdd));
		L.RegVar("genericLevel", new LuaCSFunction(ArmorWrap.get_genericLevel), new LuaCSFunction(ArmorWrap.set_genericLevel));
		L.RegVar("resistanceList", new LuaCSFunction(ArmorWrap.get_resistanceList), new LuaCSFunction(ArmorWrap.set_resistanceList));
		L.RegVar("curArmorHp", new LuaCSFunction(ArmorWrap.get_curArmorHp), new LuaCSFunction(ArmorWrap.set_curArmorHp));
		L.RegVar("inRepiar", new LuaCSFunction(ArmorWrap.get_inRepiar), new LuaCSFunction(ArmorWrap.set_inRepiar));
		// No setter is registered for armorBuffed or armorRpsBuffed, so scripts can read these two
		// values but not assign them.
		L.RegVar("armorBuffed", new LuaCSFunction(ArmorWrap.get_armorBuffed), null);
		L.RegVar("armorRpsBuffed", new LuaCSFunction(ArmorWrap.get_armorRpsBuffed), null);
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback lets ahead-of-time builds such as IL2CPP create a native entry point for
	/// this static method, so native Lua can call back into it; every callback below carries it for
	/// the same reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int MC_CalAttributeAtPart(IntPtr L)
	{
		int result;
		try
		{
			// Exactly one argument, the Armor itself: a script writes
			// armor:MC_CalAttributeAtPart(), and the colon syntax supplies self as argument 1. Any
			// other count raises a Lua error before Armor is touched.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject raises a Lua argument error when slot 1 holds a value of another type.
			Armor armor = (Armor)ToLua.CheckObject<Armor>(L, 1);
			armor.MC_CalAttributeAtPart();
			// Returning zero tells Lua that no values were pushed, so the script call yields
			// nothing.
			result = 0;
		}
		catch (Exception e)
		{
			// Turns the caught exception into a Lua error that carries its message, so the failure
			// reaches the calling script as an error and does not cross the native boundary as a
			// C# exception.
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int MC_CalAttributeAtUnit(IntPtr L)
	{
		int result;
		try
		{
			// Two slots: self plus the attribute data. Slot 2 must hold an XmlDocument object that
			// was handed to Lua from C#. A Lua table or string in that slot fails CheckObject.
			ToLua.CheckArgsCount(L, 2);
			Armor armor = (Armor)ToLua.CheckObject<Armor>(L, 1);
			System.Xml.XmlDocument attrData = (System.Xml.XmlDocument)ToLua.CheckObject<System.Xml.XmlDocument>(L, 2);
			armor.MC_CalAttributeAtUnit(attrData);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int MC_WriteInfoText(IntPtr L)
	{
		int result;
		try
		{
			// Two slots: self plus a PartInfoCollector object. The callback pushes nothing back.
			ToLua.CheckArgsCount(L, 2);
			Armor armor = (Armor)ToLua.CheckObject<Armor>(L, 1);
			PartInfoCollector collector = (PartInfoCollector)ToLua.CheckObject<PartInfoCollector>(L, 2);
			armor.MC_WriteInfoText(collector);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ToArmorText(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Armor armor = (Armor)ToLua.CheckObject<Armor>(L, 1);
			string o = armor.ToArmorText();
			// The Armor text is pushed as a Lua string, and returning 1 tells Lua that one result
			// is on the stack.
			LuaDLL.lua_pushstring(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ToArmorHpText(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Armor armor = (Armor)ToLua.CheckObject<Armor>(L, 1);
			// Same shape as ToArmorText; only the Armor method called differs.
			string o = armor.ToArmorHpText();
			LuaDLL.lua_pushstring(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ToArmorRpsText(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Armor armor = (Armor)ToLua.CheckObject<Armor>(L, 1);
			// Same shape as ToArmorText; only the Armor method called differs.
			string o = armor.ToArmorRpsText();
			LuaDLL.lua_pushstring(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Update(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Armor armor = (Armor)ToLua.CheckObject<Armor>(L, 1);
			// Calls Armor.Update directly whenever a script asks for it; nothing in this callback
			// ties it to a frame loop.
			armor.Update();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int TakeDamage(IntPtr L)
	{
		int result;
		try
		{
			// Nine slots: self plus eight parameters. For example, armor:TakeDamage(target, pick,
			// dir, attack, true, 3, 10, src) fills slots 1 to 9. Leaving out any trailing argument
			// fails this count check before any conversion runs.
			ToLua.CheckArgsCount(L, 9);
			Armor armor = (Armor)ToLua.CheckObject<Armor>(L, 1);
			Unit target = (Unit)ToLua.CheckObject<Unit>(L, 2);
			TargetPick pickInfo = (TargetPick)ToLua.CheckObject<TargetPick>(L, 3);
			// Slot 4 is read with ToVector3 as a Lua-side Vector3 value, not as a wrapped object
			// like the neighbouring slots.
			UnityEngine.Vector3 rayDir = ToLua.ToVector3(L, 4);
			AttackInfo attackInfo = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 5);
			bool addHurtCD = LuaDLL.luaL_checkboolean(L, 6);
			// luaL_checknumber errors on non-numbers. The int cast truncates toward zero, so 2.9
			// becomes 2 and -2.9 becomes -2.
			int range = (int)LuaDLL.luaL_checknumber(L, 7);
			// Truncated the same way as range, so an animTime of 10.5 reaches Armor as 10.
			int animTime = (int)LuaDLL.luaL_checknumber(L, 8);
			// CheckObject against an interface type accepts any wrapped object that implements
			// IDamageSource.
			IDamageSource damageSource = (IDamageSource)ToLua.CheckObject<IDamageSource>(L, 9);
			int o = armor.TakeDamage(target, pickInfo, rayDir, attackInfo, addHurtCD, range, animTime, damageSource);
			// The integer returned by Armor.TakeDamage becomes the script call's single return
			// value.
			LuaDLL.lua_pushinteger(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DestoryArmor(IntPtr L)
	{
		int result;
		try
		{
			// Takes self only; the call's effect is left entirely to Armor.DestoryArmor.
			ToLua.CheckArgsCount(L, 1);
			Armor armor = (Armor)ToLua.CheckObject<Armor>(L, 1);
			armor.DestoryArmor();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RepairComplete(IntPtr L)
	{
		int result;
		try
		{
			// Takes self only; nothing is returned to the script.
			ToLua.CheckArgsCount(L, 1);
			Armor armor = (Armor)ToLua.CheckObject<Armor>(L, 1);
			armor.RepairComplete();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Broken(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Armor armor = (Armor)ToLua.CheckObject<Armor>(L, 1);
			// The position comes from slot 2 as a Lua-side Vector3 and is passed on to
			// Armor.Broken unchanged.
			UnityEngine.Vector3 deadPos = ToLua.ToVector3(L, 2);
			armor.Broken(deadPos);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsWork(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Armor armor = (Armor)ToLua.CheckObject<Armor>(L, 1);
			bool o = armor.IsWork();
			// Pushed as a real Lua boolean, so a script can test armor:IsWork() directly in an if.
			LuaDLL.lua_pushboolean(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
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
			// ToObject does no type check. A nil slot gives null, and a wrapped object that is not
			// a UnityEngine.Object makes the cast throw, which the catch reports as a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// This is UnityEngine.Object's == overload, which also counts a destroyed object as
			// equal to null. Two different Armor objects that have both been destroyed therefore
			// compare equal.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_armorAttr(IntPtr L)
	{
		// obj is declared outside the try so the catch can pass it along and show whether self was
		// nil when it builds the error.
		object obj = null;
		int result;
		try
		{
			// No count check here: tolua calls a getter with the indexed object in slot 1 when a
			// script reads armor.armorAttr.
			obj = ToLua.ToObject(L, 1);
			Armor armor = (Armor)obj;
			PartAttributeInt armorAttr = armor.armorAttr;
			// PushObject wraps the attribute value as userdata so the script gets an object it can
			// index.
			ToLua.PushObject(L, armorAttr);
			result = 1;
		}
		catch (Exception e)
		{
			// When slot 1 was nil, the cast gives null and the field access throws. The error
			// raised in Lua then carries this message naming the field.
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index armorAttr on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_armorHpAttr(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Armor armor = (Armor)obj;
			PartAttributeInt armorHpAttr = armor.armorHpAttr;
			ToLua.PushObject(L, armorHpAttr);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index armorHpAttr on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_armorRpsAttr(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Armor armor = (Armor)obj;
			PartAttributeInt armorRpsAttr = armor.armorRpsAttr;
			ToLua.PushObject(L, armorRpsAttr);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index armorRpsAttr on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_armor(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Armor armor = (Armor)obj;
			int ret = armor.armor;
			// Pushed as a Lua integer, so the script sees a whole number.
			LuaDLL.lua_pushinteger(L, ret);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index armor on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_armorBuffAdd(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Armor armor = (Armor)obj;
			int armorBuffAdd = armor.armorBuffAdd;
			LuaDLL.lua_pushinteger(L, armorBuffAdd);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index armorBuffAdd on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_armorHp(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Armor armor = (Armor)obj;
			// Read straight from the field; the wrapper adds no computation of its own.
			int armorHp = armor.armorHp;
			LuaDLL.lua_pushinteger(L, armorHp);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index armorHp on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_armorRps(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Armor armor = (Armor)obj;
			int armorRps = armor.armorRps;
			LuaDLL.lua_pushinteger(L, armorRps);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index armorRps on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_armorRpsBuffAdd(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Armor armor = (Armor)obj;
			int armorRpsBuffAdd = armor.armorRpsBuffAdd;
			LuaDLL.lua_pushinteger(L, armorRpsBuffAdd);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index armorRpsBuffAdd on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_genericLevel(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Armor armor = (Armor)obj;
			float genericLevel = armor.genericLevel;
			// The float is widened to double for Lua, and widening from float to double loses no
			// precision.
			LuaDLL.lua_pushnumber(L, (double)genericLevel);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index genericLevel on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_resistanceList(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Armor armor = (Armor)obj;
			ResistanceList resistanceList = armor.resistanceList;
			// Wrapped with PushObject like the attribute getters, so the script receives an
			// indexable object, not a number.
			ToLua.PushObject(L, resistanceList);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index resistanceList on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_curArmorHp(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Armor armor = (Armor)obj;
			// Read straight from the field, so the script sees whatever value Armor currently
			// holds.
			int curArmorHp = armor.curArmorHp;
			LuaDLL.lua_pushinteger(L, curArmorHp);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index curArmorHp on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_inRepiar(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Armor armor = (Armor)obj;
			bool inRepiar = armor.inRepiar;
			// Pushed as a Lua boolean for direct use in conditions.
			LuaDLL.lua_pushboolean(L, inRepiar);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index inRepiar on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_armorBuffed(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Armor armor = (Armor)obj;
			// The value comes straight from Armor.armorBuffed; scripts have only this read path
			// because no setter was registered.
			int armorBuffed = armor.armorBuffed;
			LuaDLL.lua_pushinteger(L, armorBuffed);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index armorBuffed on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_armorRpsBuffed(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Armor armor = (Armor)obj;
			// Read-only on the script side, like armorBuffed.
			int armorRpsBuffed = armor.armorRpsBuffed;
			LuaDLL.lua_pushinteger(L, armorRpsBuffed);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index armorRpsBuffed on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_armorAttr(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// Slot 1 is the object being assigned to and slot 2 the new value, as in
			// armor.armorAttr = attr.
			obj = ToLua.ToObject(L, 1);
			Armor armor = (Armor)obj;
			// A value of the wrong type in slot 2 raises a Lua argument error, and the field keeps
			// its old value.
			PartAttributeInt armorAttr = (PartAttributeInt)ToLua.CheckObject<PartAttributeInt>(L, 2);
			armor.armorAttr = armorAttr;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index armorAttr on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_armorHpAttr(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Armor armor = (Armor)obj;
			PartAttributeInt armorHpAttr = (PartAttributeInt)ToLua.CheckObject<PartAttributeInt>(L, 2);
			armor.armorHpAttr = armorHpAttr;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index armorHpAttr on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_armorRpsAttr(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Armor armor = (Armor)obj;
			PartAttributeInt armorRpsAttr = (PartAttributeInt)ToLua.CheckObject<PartAttributeInt>(L, 2);
			armor.armorRpsAttr = armorRpsAttr;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index armorRpsAttr on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_armor(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Armor armor = (Armor)obj;
			// The number is truncated toward zero, so assigning 7.8 from a script stores 7.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			armor.armor = arg0;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index armor on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_armorBuffAdd(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Armor armor = (Armor)obj;
			// Truncated toward zero like armor, so 4.6 stores 4.
			int armorBuffAdd = (int)LuaDLL.luaL_checknumber(L, 2);
			armor.armorBuffAdd = armorBuffAdd;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index armorBuffAdd on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_armorHp(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Armor armor = (Armor)obj;
			// Truncated toward zero; the wrapper itself does no range check before storing.
			int armorHp = (int)LuaDLL.luaL_checknumber(L, 2);
			armor.armorHp = armorHp;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index armorHp on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_armorRps(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Armor armor = (Armor)obj;
			// Truncated toward zero like the other integer fields.
			int armorRps = (int)LuaDLL.luaL_checknumber(L, 2);
			armor.armorRps = armorRps;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index armorRps on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_armorRpsBuffAdd(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Armor armor = (Armor)obj;
			// Truncated toward zero, so -1.5 stores -1.
			int armorRpsBuffAdd = (int)LuaDLL.luaL_checknumber(L, 2);
			armor.armorRpsBuffAdd = armorRpsBuffAdd;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index armorRpsBuffAdd on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_genericLevel(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Armor armor = (Armor)obj;
			// Narrowing Lua's double to float can round, so a value such as 0.1 is stored as the
			// nearest float and can read back slightly different.
			float genericLevel = (float)LuaDLL.luaL_checknumber(L, 2);
			armor.genericLevel = genericLevel;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index genericLevel on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_resistanceList(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Armor armor = (Armor)obj;
			// Slot 2 must hold a ResistanceList object that was handed to Lua from C#.
			ResistanceList resistanceList = (ResistanceList)ToLua.CheckObject<ResistanceList>(L, 2);
			armor.resistanceList = resistanceList;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index resistanceList on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_curArmorHp(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Armor armor = (Armor)obj;
			// Truncated toward zero. The wrapper applies no bound against armorHp or zero, so any
			// limits come from Armor itself.
			int curArmorHp = (int)LuaDLL.luaL_checknumber(L, 2);
			armor.curArmorHp = curArmorHp;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index curArmorHp on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_inRepiar(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Armor armor = (Armor)obj;
			// Only an actual Lua boolean is accepted here; a number or a string in slot 2 raises
			// an argument error.
			bool inRepiar = LuaDLL.luaL_checkboolean(L, 2);
			armor.inRepiar = inRepiar;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index inRepiar on a nil value");
		}
		return result;
	}
}
