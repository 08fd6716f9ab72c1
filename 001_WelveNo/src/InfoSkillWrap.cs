/*
 * Binds the InfoSkill class into a Lua state so scripts can build skill entries, call its static
 * and instance helpers, and read or assign its fields as if they were Lua table fields. Register
 * opens a class block, maps each Lua name to one static callback below, and then closes the block.
 * Every callback takes its arguments from the Lua stack by position, calls the matching InfoSkill
 * member, pushes any result and returns how many values it pushed. No exception ever leaves a
 * callback: each one turns the exception into a Lua error through toluaL_exception.
 */
using System;
using LuaInterface;

/// <summary>
/// Stateless glue: every member is static and works only on the Lua stack it is handed, so one
/// wrapper serves any number of Lua states.
/// </summary>
public class InfoSkillWrap
{
	/// <summary>
	/// BeginClass must come before the RegFunction and RegVar calls and EndClass must come after
	/// them, because the registrations attach to whichever class block is currently open.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Declares System.Object as InfoSkill's base in Lua, so no other managed base class is
		// exposed to scripts through this binding.
		L.BeginClass(typeof(InfoSkill), typeof(System.Object));
		L.RegFunction("Init", Init);
		L.RegFunction("Get", Get);
		L.RegFunction("Float", Float);
		L.RegFunction("GetSAGainText", GetSAGainText);
		L.RegFunction("GetSAList", GetSAList);
		// Scripts build a skill with InfoSkill.New(), which reaches _CreateInfoSkill; there is no
		// separate constructor name.
		L.RegFunction("New", _CreateInfoSkill);
		// Lets tostring(skill) in Lua return the C# ToString text of the wrapped object.
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("name", get_name, set_name);
		L.RegVar("generic", get_generic, set_generic);
		L.RegVar("target", get_target, set_target);
		L.RegVar("info", get_info, set_info);
		L.RegVar("attrBase", get_attrBase, set_attrBase);
		L.RegVar("attrLevelUp", get_attrLevelUp, set_attrLevelUp);
		L.RegVar("attrGain", get_attrGain, set_attrGain);
		L.RegVar("gainUnitSummaryAttr", get_gainUnitSummaryAttr, set_gainUnitSummaryAttr);
		L.RegVar("infoUseEffect", get_infoUseEffect, set_infoUseEffect);
		L.RegVar("infoUseAnim", get_infoUseAnim, set_infoUseAnim);
		L.RegVar("infoEffectList", get_infoEffectList, set_infoEffectList);
		// canLevelUp and canAttrGain get a null setter, so scripts can read them but cannot assign
		// them.
		L.RegVar("canLevelUp", get_canLevelUp, null);
		L.RegVar("canAttrGain", get_canAttrGain, null);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks this static method as a native callback, which ahead-of-time compiled
	/// platforms need when Lua calls back into managed code.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateInfoSkill(IntPtr L)
	{
		try
		{
			// Only the empty argument list is accepted: InfoSkill.New() has count 0 and pushes a
			// new object, while InfoSkill.New(5) has count 1 and raises the ctor error.
			int count = LuaDLL.lua_gettop(L);
			if(count == 0)
			{
				InfoSkill obj = new InfoSkill();
				ToLua.PushObject(L, obj);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: InfoSkill.New");
		}
		catch(Exception e)
		{
			// Any exception from the constructor or the push becomes a Lua error instead of
			// crossing back into native code.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		try
		{
			// Init takes no arguments; passing any argument fails here, before InfoSkill.Init
			// runs.
			ToLua.CheckArgsCount(L, 0);
			Boolean o = InfoSkill.Init();
			// The boolean from InfoSkill.Init is handed back to the script as a Lua boolean.
			LuaDLL.lua_pushboolean(L, o);
		
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Get(IntPtr L)
	{
		try
		{
			// Exactly one argument is accepted; CheckString raises a Lua error if it is not a
			// string, so Get never sees a number or a table.
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			InfoSkill o = InfoSkill.Get(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Float(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The Lua number comes in as a double and is narrowed to float before formatting, so
			// digits beyond float precision are rounded off first; for example 0.1 is passed on as
			// the float nearest to 0.1.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 1);
			System.String o = InfoSkill.Float(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSAGainText(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// As an instance method it is called as skill:GetSAGainText(flag), so the skill sits
			// at stack index 1 and the flag at index 2, which makes two arguments in all.
			InfoSkill obj = (InfoSkill)ToLua.CheckObject<InfoSkill>(L, 1);
			// luaL_checkboolean requires a real Lua boolean at index 2.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			System.String o = obj.GetSAGainText(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSAList(IntPtr L)
	{
		try
		{
			// Three arguments in order: the skill, a Unit and a string; each Check call fails with
			// a Lua error if its slot holds the wrong type.
			ToLua.CheckArgsCount(L, 3);
			InfoSkill obj = (InfoSkill)ToLua.CheckObject<InfoSkill>(L, 1);
			Unit arg0 = (Unit)ToLua.CheckObject<Unit>(L, 2);
			System.String arg1 = ToLua.CheckString(L, 3);
			System.String o = obj.GetSAList(arg0, arg1);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_name(IntPtr L)
	{
		// o is declared outside the try so the catch can pass it to toluaL_exception, which uses
		// it to choose between the nil-index message and the exception's own text.
		object o = null;

		try
		{
			// ToObject does no type check, so if index 1 is not an InfoSkill the cast on the next
			// line throws, and the catch below reports it.
			o = ToLua.ToObject(L, 1);
			InfoSkill obj = (InfoSkill)o;
			System.String ret = obj.name;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index name on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_generic(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoSkill obj = (InfoSkill)o;
			InfoSkill.Generic ret = obj.generic;
			// Class-typed field values go through PushObject, so the script receives the same
			// managed object rather than a table copy.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index generic on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_target(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoSkill obj = (InfoSkill)o;
			InfoSkill.Target ret = obj.target;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index target on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_info(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoSkill obj = (InfoSkill)o;
			Param ret = obj.info;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index info on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_attrBase(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoSkill obj = (InfoSkill)o;
			Param ret = obj.attrBase;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attrBase on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_attrLevelUp(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoSkill obj = (InfoSkill)o;
			Param ret = obj.attrLevelUp;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attrLevelUp on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_attrGain(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoSkill obj = (InfoSkill)o;
			Param ret = obj.attrGain;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attrGain on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_gainUnitSummaryAttr(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoSkill obj = (InfoSkill)o;
			InfoSkill.GainUnitSummaryAttr[] ret = obj.gainUnitSummaryAttr;
			// The array is pushed as one value through the array overload of Push, not as a Lua
			// table built element by element.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index gainUnitSummaryAttr on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_infoUseEffect(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoSkill obj = (InfoSkill)o;
			InfoUseEffect ret = obj.infoUseEffect;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index infoUseEffect on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_infoUseAnim(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoSkill obj = (InfoSkill)o;
			InfoUseAnim ret = obj.infoUseAnim;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index infoUseAnim on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_infoEffectList(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoSkill obj = (InfoSkill)o;
			InfoEffectList ret = obj.infoEffectList;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index infoEffectList on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_canLevelUp(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoSkill obj = (InfoSkill)o;
			// Only the current value is read; since Register gives no setter, this getter is the
			// only binding for canLevelUp.
			System.Boolean ret = obj.canLevelUp;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index canLevelUp on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_canAttrGain(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoSkill obj = (InfoSkill)o;
			// Pushed as a Lua boolean, like canLevelUp above.
			System.Boolean ret = obj.canAttrGain;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index canAttrGain on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_name(IntPtr L)
	{
		object o = null;

		try
		{
			// Setters read the receiver at index 1 and the new value at index 2, and return 0
			// because they push nothing.
			o = ToLua.ToObject(L, 1);
			InfoSkill obj = (InfoSkill)o;
			// CheckString makes a non-string value at index 2 raise a Lua error before the field
			// is touched.
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.name = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index name on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_generic(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoSkill obj = (InfoSkill)o;
			// CheckObject type-checks the value, so a value of the wrong type fails before the
			// assignment and the field keeps its old value.
			InfoSkill.Generic arg0 = (InfoSkill.Generic)ToLua.CheckObject<InfoSkill.Generic>(L, 2);
			obj.generic = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index generic on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_target(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoSkill obj = (InfoSkill)o;
			InfoSkill.Target arg0 = (InfoSkill.Target)ToLua.CheckObject<InfoSkill.Target>(L, 2);
			obj.target = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index target on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_info(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoSkill obj = (InfoSkill)o;
			Param arg0 = (Param)ToLua.CheckObject<Param>(L, 2);
			obj.info = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index info on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_attrBase(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoSkill obj = (InfoSkill)o;
			Param arg0 = (Param)ToLua.CheckObject<Param>(L, 2);
			obj.attrBase = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attrBase on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_attrLevelUp(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoSkill obj = (InfoSkill)o;
			Param arg0 = (Param)ToLua.CheckObject<Param>(L, 2);
			obj.attrLevelUp = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attrLevelUp on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_attrGain(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoSkill obj = (InfoSkill)o;
			Param arg0 = (Param)ToLua.CheckObject<Param>(L, 2);
			obj.attrGain = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attrGain on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_gainUnitSummaryAttr(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoSkill obj = (InfoSkill)o;
			// CheckObjectArray turns the Lua value into a GainUnitSummaryAttr array, which then
			// replaces the whole field in one assignment.
			InfoSkill.GainUnitSummaryAttr[] arg0 = ToLua.CheckObjectArray<InfoSkill.GainUnitSummaryAttr>(L, 2);
			obj.gainUnitSummaryAttr = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index gainUnitSummaryAttr on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_infoUseEffect(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoSkill obj = (InfoSkill)o;
			// Same pattern as the other object setters: type-check argument 2, then assign it to
			// the field.
			InfoUseEffect arg0 = (InfoUseEffect)ToLua.CheckObject<InfoUseEffect>(L, 2);
			obj.infoUseEffect = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index infoUseEffect on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_infoUseAnim(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoSkill obj = (InfoSkill)o;
			InfoUseAnim arg0 = (InfoUseAnim)ToLua.CheckObject<InfoUseAnim>(L, 2);
			obj.infoUseAnim = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index infoUseAnim on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_infoEffectList(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			InfoSkill obj = (InfoSkill)o;
			// If CheckObject throws, the catch reports the failure and the old infoEffectList
			// stays in place.
			InfoEffectList arg0 = (InfoEffectList)ToLua.CheckObject<InfoEffectList>(L, 2);
			obj.infoEffectList = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index infoEffectList on a nil value");
		}
	}
}
