/*
 * Lets Lua scripts create, load, combine, apply and read a unit's main statistics record through
 * tolua. Register runs first, inside a BeginClass/EndClass pair, and ties each Lua-visible name to
 * one static callback. Every callback reads its arguments from the Lua stack, forwards them to the
 * matching UnitMainInfo member, and returns how many values it pushed back. C# exceptions are
 * caught and turned into Lua errors, so a failed call reports an error in the script rather than
 * unwinding through native Lua code.
 */
using System;
using LuaInterface;


/// <summary>
/// Holds no state of its own; every call acts only on the UnitMainInfo passed in as the first stack
/// slot.
/// </summary>
public class UnitMainInfoWrap
{
	/// <summary>
	/// Must be called once on the LuaState before any script touches UnitMainInfo, because the
	/// names below exist in Lua only after registration.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Registers UnitMainInfo with System.Object as its base, so Lua finds no inherited members
		// beyond what tolua gives every object.
		L.BeginClass(typeof(UnitMainInfo), typeof(System.Object));
		L.RegFunction("Clear", Clear);
		L.RegFunction("LoadInfo", LoadInfo);
		L.RegFunction("Add", Add);
		L.RegFunction("LoadChar", LoadChar);
		L.RegFunction("Apply", Apply);
		L.RegFunction("ToInfoText", ToInfoText);
		L.RegFunction("ToHpText", ToHpText);
		L.RegFunction("ToDefenceText", ToDefenceText);
		L.RegFunction("ToPowerSupplyText", ToPowerSupplyText);
		// Scripts construct through UnitMainInfo.New, which maps to the ctor wrapper rather than a
		// member of the same name.
		L.RegFunction("New", _CreateUnitMainInfo);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a getter and setter, so scripts read and assign these as plain fields,
		// for example info.hp or info.unitSize = x.
		L.RegVar("hp", get_hp, set_hp);
		L.RegVar("hpRps", get_hpRps, set_hpRps);
		L.RegVar("defence", get_defence, set_defence);
		L.RegVar("powerSupply", get_powerSupply, set_powerSupply);
		L.RegVar("dodge", get_dodge, set_dodge);
		L.RegVar("resistanceListInfo", get_resistanceListInfo, set_resistanceListInfo);
		L.RegVar("defenceType", get_defenceType, set_defenceType);
		L.RegVar("unitSize", get_unitSize, set_unitSize);
		L.RegVar("unitType", get_unitType, set_unitType);
		L.RegVar("unitClass", get_unitClass, set_unitClass);
		L.EndClass();
	}

	/// <summary>
	/// The callback attribute is the Mono form that lets ahead-of-time builds hand this static
	/// method to native Lua as a function pointer; every wrapper here carries it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateUnitMainInfo(IntPtr L)
	{
		try
		{
			// New is called with dot syntax, so no self is on the stack and a valid call has a
			// count of 0.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				UnitMainInfo obj = new UnitMainInfo();
				// Returns 1 because exactly one value, the new object, is left on the stack for
				// the caller.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Any argument at all, such as UnitMainInfo:New() with colon syntax, which adds
				// one, is rejected here instead of being ignored.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnitMainInfo.New");
			}
		}
		catch(Exception e)
		{
			// Converts the C# exception into a Lua error so the script sees the message.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		try
		{
			// Colon syntax puts self in slot 1, so Clear takes exactly that one argument.
			ToLua.CheckArgsCount(L, 1);
			UnitMainInfo obj = (UnitMainInfo)ToLua.CheckObject<UnitMainInfo>(L, 1);
			obj.Clear();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadInfo(IntPtr L)
	{
		try
		{
			// The stack count picks the overload: info:LoadInfo(elem) gives 2 (self plus element),
			// and info:LoadInfo(elem, size) gives 3.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				UnitMainInfo obj = (UnitMainInfo)ToLua.CheckObject<UnitMainInfo>(L, 1);
				System.Xml.XmlElement arg0 = (System.Xml.XmlElement)ToLua.CheckObject<System.Xml.XmlElement>(L, 2);
				obj.LoadInfo(arg0);
				return 0;
			}
			else if (count == 3)
			{
				UnitMainInfo obj = (UnitMainInfo)ToLua.CheckObject<UnitMainInfo>(L, 1);
				System.Xml.XmlElement arg0 = (System.Xml.XmlElement)ToLua.CheckObject<System.Xml.XmlElement>(L, 2);
				// UnitSize is read with the non-generic CheckObject and a Type, the same way every
				// enum argument in this wrapper is read.
				UnitSize arg1 = (UnitSize)ToLua.CheckObject(L, 3, typeof(UnitSize));
				obj.LoadInfo(arg0, arg1);
				return 0;
			}
			else
			{
				// Any count other than 2 or 3 raises a Lua error, so extra trailing arguments are
				// an error and never dropped.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnitMainInfo.LoadInfo");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Add(IntPtr L)
	{
		try
		{
			// As with LoadInfo, 2 means Add(subInfo) and 3 means Add(subInfo, flag).
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				UnitMainInfo obj = (UnitMainInfo)ToLua.CheckObject<UnitMainInfo>(L, 1);
				UnitSubInfo arg0 = (UnitSubInfo)ToLua.CheckObject<UnitSubInfo>(L, 2);
				obj.Add(arg0);
				return 0;
			}
			else if (count == 3)
			{
				UnitMainInfo obj = (UnitMainInfo)ToLua.CheckObject<UnitMainInfo>(L, 1);
				UnitSubInfo arg0 = (UnitSubInfo)ToLua.CheckObject<UnitSubInfo>(L, 2);
				// The flag must be a real Lua boolean; luaL_checkboolean raises an error for any
				// other type.
				bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
				obj.Add(arg0, arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnitMainInfo.Add");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadChar(IntPtr L)
	{
		try
		{
			// Needs exactly self and a Part; any other count fails before anything is read.
			ToLua.CheckArgsCount(L, 2);
			UnitMainInfo obj = (UnitMainInfo)ToLua.CheckObject<UnitMainInfo>(L, 1);
			Part arg0 = (Part)ToLua.CheckObject<Part>(L, 2);
			obj.LoadChar(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Apply(IntPtr L)
	{
		try
		{
			// Needs exactly self and a Unit; the record's values reach the unit only through this
			// call.
			ToLua.CheckArgsCount(L, 2);
			UnitMainInfo obj = (UnitMainInfo)ToLua.CheckObject<UnitMainInfo>(L, 1);
			Unit arg0 = (Unit)ToLua.CheckObject<Unit>(L, 2);
			obj.Apply(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ToInfoText(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnitMainInfo obj = (UnitMainInfo)ToLua.CheckObject<UnitMainInfo>(L, 1);
			PartInfoCollector arg0 = (PartInfoCollector)ToLua.CheckObject<PartInfoCollector>(L, 2);
			// Nothing is pushed after this call, so Lua sees no return value; the
			// PartInfoCollector argument is the only thing the script can inspect afterwards.
			obj.ToInfoText(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ToHpText(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnitMainInfo obj = (UnitMainInfo)ToLua.CheckObject<UnitMainInfo>(L, 1);
			string o = obj.ToHpText();
			// The text is pushed as a Lua string and the 1 returned tells Lua one result is
			// waiting.
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ToDefenceText(IntPtr L)
	{
		try
		{
			// Same shape as ToHpText: self only, and a single string result.
			ToLua.CheckArgsCount(L, 1);
			UnitMainInfo obj = (UnitMainInfo)ToLua.CheckObject<UnitMainInfo>(L, 1);
			string o = obj.ToDefenceText();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ToPowerSupplyText(IntPtr L)
	{
		try
		{
			// Same shape again, with power supply as the source of the string.
			ToLua.CheckArgsCount(L, 1);
			UnitMainInfo obj = (UnitMainInfo)ToLua.CheckObject<UnitMainInfo>(L, 1);
			string o = obj.ToPowerSupplyText();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_hp(IntPtr L)
	{
		// o is declared outside the try so the catch can pass it to the error handler along with
		// the field-specific message.
		object o = null;

		try
		{
			// Getters use ToObject without a type check; a wrong type in slot 1 fails at the cast
			// and a nil object fails at the field read, and both land in the catch.
			o = ToLua.ToObject(L, 1);
			UnitMainInfo obj = (UnitMainInfo)o;
			PartAttributeInt ret = obj.hp;
			// PushObject hands Lua a userdata for the hp value, which scripts then read or change
			// through its own registered members.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index hp on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_hpRps(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnitMainInfo obj = (UnitMainInfo)o;
			// Same pattern as get_hp, reading hpRps.
			PartAttributeInt ret = obj.hpRps;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index hpRps on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_defence(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnitMainInfo obj = (UnitMainInfo)o;
			// Same pattern as get_hp, reading defence.
			PartAttributeInt ret = obj.defence;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defence on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_powerSupply(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnitMainInfo obj = (UnitMainInfo)o;
			// Same pattern as get_hp, reading powerSupply.
			PartAttributeInt ret = obj.powerSupply;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index powerSupply on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_dodge(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnitMainInfo obj = (UnitMainInfo)o;
			// Dodge has a separate type, PartAttributePercent, from the int attributes above, so
			// it is pushed as a different Lua class.
			PartAttributePercent ret = obj.dodge;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dodge on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_resistanceListInfo(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnitMainInfo obj = (UnitMainInfo)o;
			// Pushes the resistance list object as a userdata so scripts can reach its own
			// members.
			ResistanceListInfo ret = obj.resistanceListInfo;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index resistanceListInfo on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_defenceType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnitMainInfo obj = (UnitMainInfo)o;
			DefenceType ret = obj.defenceType;
			// Enum fields use Push rather than PushObject; the same holds for unitSize, unitType
			// and unitClass below.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defenceType on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_unitSize(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnitMainInfo obj = (UnitMainInfo)o;
			// Same enum pattern, reading unitSize.
			UnitSize ret = obj.unitSize;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index unitSize on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_unitType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnitMainInfo obj = (UnitMainInfo)o;
			// Same enum pattern, reading unitType.
			UnitType ret = obj.unitType;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index unitType on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_unitClass(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnitMainInfo obj = (UnitMainInfo)o;
			// Same enum pattern, reading unitClass.
			UnitClass ret = obj.unitClass;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index unitClass on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_hp(IntPtr L)
	{
		object o = null;

		try
		{
			// Setters receive the object in slot 1 and the assigned value in slot 2, as tolua
			// passes them for info.hp = value.
			o = ToLua.ToObject(L, 1);
			UnitMainInfo obj = (UnitMainInfo)o;
			// The new value is type-checked; a value of any other type raises an error and leaves
			// the field unchanged.
			PartAttributeInt arg0 = (PartAttributeInt)ToLua.CheckObject<PartAttributeInt>(L, 2);
			obj.hp = arg0;
			// Returns 0 because an assignment gives nothing back to Lua.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index hp on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_hpRps(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnitMainInfo obj = (UnitMainInfo)o;
			// Same pattern as set_hp, writing hpRps.
			PartAttributeInt arg0 = (PartAttributeInt)ToLua.CheckObject<PartAttributeInt>(L, 2);
			obj.hpRps = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index hpRps on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_defence(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnitMainInfo obj = (UnitMainInfo)o;
			// Same pattern as set_hp, writing defence.
			PartAttributeInt arg0 = (PartAttributeInt)ToLua.CheckObject<PartAttributeInt>(L, 2);
			obj.defence = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defence on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_powerSupply(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnitMainInfo obj = (UnitMainInfo)o;
			// Same pattern as set_hp, writing powerSupply.
			PartAttributeInt arg0 = (PartAttributeInt)ToLua.CheckObject<PartAttributeInt>(L, 2);
			obj.powerSupply = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index powerSupply on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_dodge(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnitMainInfo obj = (UnitMainInfo)o;
			// Only a PartAttributePercent is accepted here, not the int attribute type used by hp
			// and defence.
			PartAttributePercent arg0 = (PartAttributePercent)ToLua.CheckObject<PartAttributePercent>(L, 2);
			obj.dodge = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dodge on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_resistanceListInfo(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnitMainInfo obj = (UnitMainInfo)o;
			// Replaces the whole resistance list object rather than merging into the one already
			// held.
			ResistanceListInfo arg0 = (ResistanceListInfo)ToLua.CheckObject<ResistanceListInfo>(L, 2);
			obj.resistanceListInfo = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index resistanceListInfo on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_defenceType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnitMainInfo obj = (UnitMainInfo)o;
			// Enum setters read the value with the Type-based CheckObject, which raises an error
			// if slot 2 is not that enum.
			DefenceType arg0 = (DefenceType)ToLua.CheckObject(L, 2, typeof(DefenceType));
			obj.defenceType = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defenceType on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_unitSize(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnitMainInfo obj = (UnitMainInfo)o;
			// Same enum pattern, writing unitSize.
			UnitSize arg0 = (UnitSize)ToLua.CheckObject(L, 2, typeof(UnitSize));
			obj.unitSize = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index unitSize on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_unitType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnitMainInfo obj = (UnitMainInfo)o;
			// Same enum pattern, writing unitType.
			UnitType arg0 = (UnitType)ToLua.CheckObject(L, 2, typeof(UnitType));
			obj.unitType = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index unitType on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_unitClass(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnitMainInfo obj = (UnitMainInfo)o;
			// Same enum pattern, writing unitClass.
			UnitClass arg0 = (UnitClass)ToLua.CheckObject(L, 2, typeof(UnitClass));
			obj.unitClass = arg0;
			return 0;
		}
		catch(Exception e)
		{
			// As in every accessor, the message names the field so a script error shows which
			// property was being reached.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index unitClass on a nil value");
		}
	}
}
