/*
 * Binds ShieldMainInfo to tolua so Lua scripts can construct it, call its methods and read or
 * write its fields. Register declares the class table and maps each Lua name to one of the static
 * callbacks below. Each method callback checks the argument count and types on the Lua stack, with
 * the object itself at index 1, then calls the C# member, pushes any result and returns how many
 * values it pushed. Field getters and setters fetch the object at index 1 without a type check.
 * Every callback turns a C# exception into a Lua error instead of letting it reach the native
 * caller.
 */
using System;
using LuaInterface;

/// <summary>
/// All members are static; Register has to run against a LuaState before any script can use the
/// ShieldMainInfo name.
/// </summary>
public class ShieldMainInfoWrap
{
	public static void Register(LuaState L)
	{
		// Every RegFunction and RegVar call must come between BeginClass and EndClass, because
		// they attach to the class table that BeginClass opens and EndClass closes.
		L.BeginClass(typeof(ShieldMainInfo), typeof(System.Object));
		L.RegFunction("LoadInfo", LoadInfo);
		L.RegFunction("LoadInfoForSimpleUnit", LoadInfoForSimpleUnit);
		L.RegFunction("Apply", Apply);
		L.RegFunction("ShieldEnable", ShieldEnable);
		L.RegFunction("Add", Add);
		L.RegFunction("LoadChar", LoadChar);
		L.RegFunction("Clear", Clear);
		L.RegFunction("ToInfoText", ToInfoText);
		L.RegFunction("ToHpText", ToHpText);
		L.RegFunction("ToDefenceText", ToDefenceText);
		L.RegFunction("ToRpsText", ToRpsText);
		// Lua builds instances with ShieldMainInfo.New() rather than a constructor call, so this
		// name is the only way scripts can create one.
		L.RegFunction("New", _CreateShieldMainInfo);
		// Makes tostring(obj) in Lua go through tolua's op_ToString helper instead of printing a
		// bare userdata.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a getter and a setter, so reading or assigning obj.shieldRadiusX in
		// Lua runs the matching get_ or set_ callback below.
		L.RegVar("shieldRadiusX", get_shieldRadiusX, set_shieldRadiusX);
		L.RegVar("shieldRadiusY", get_shieldRadiusY, set_shieldRadiusY);
		L.RegVar("shieldOffsetX", get_shieldOffsetX, set_shieldOffsetX);
		L.RegVar("shieldOffsetY", get_shieldOffsetY, set_shieldOffsetY);
		L.RegVar("shieldEnable", get_shieldEnable, set_shieldEnable);
		L.RegVar("shieldHp", get_shieldHp, set_shieldHp);
		L.RegVar("shieldDefence", get_shieldDefence, set_shieldDefence);
		L.RegVar("shieldRps", get_shieldRps, set_shieldRps);
		L.RegVar("resistanceListInfo", get_resistanceListInfo, set_resistanceListInfo);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets the native Lua runtime call this static method through a function pointer
	/// when the build is ahead-of-time compiled.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateShieldMainInfo(IntPtr L)
	{
		try
		{
			// lua_gettop returns the number of arguments Lua passed, so ShieldMainInfo.New() gives
			// 0 and ShieldMainInfo.New(5) gives 1.
			int count = LuaDLL.lua_gettop(L);

			// Only the parameterless form is supported; any argument at all goes to the throw
			// branch below.
			if (count == 0)
			{
				ShieldMainInfo obj = new ShieldMainInfo();
				ToLua.PushObject(L, obj);
				// The return value tells Lua how many results are on the stack, here the one new
				// object.
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ShieldMainInfo.New");
			}
		}
		catch (Exception e)
		{
			// The exception is converted into a Lua error here, because a C# exception must not
			// unwind through the native Lua frames.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadInfo(IntPtr L)
	{
		try
		{
			// The count of 2 includes the object itself, so the script call is
			// obj:LoadInfo(xmlElement); a dot call without the object fails this check.
			ToLua.CheckArgsCount(L, 2);
			// CheckObject raises a Lua error when the value at that stack slot is not of the
			// requested type, so the cast that follows does not fail on a mismatch.
			ShieldMainInfo obj = (ShieldMainInfo)ToLua.CheckObject<ShieldMainInfo>(L, 1);
			System.Xml.XmlElement arg0 = (System.Xml.XmlElement)ToLua.CheckObject<System.Xml.XmlElement>(L, 2);
			obj.LoadInfo(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadInfoForSimpleUnit(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ShieldMainInfo obj = (ShieldMainInfo)ToLua.CheckObject<ShieldMainInfo>(L, 1);
			System.Xml.XmlElement arg0 = (System.Xml.XmlElement)ToLua.CheckObject<System.Xml.XmlElement>(L, 2);
			obj.LoadInfoForSimpleUnit(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Apply(IntPtr L)
	{
		try
		{
			// Four stack values are needed: the object, a Shield, a Unit and a number.
			ToLua.CheckArgsCount(L, 4);
			ShieldMainInfo obj = (ShieldMainInfo)ToLua.CheckObject<ShieldMainInfo>(L, 1);
			Shield arg0 = (Shield)ToLua.CheckObject<Shield>(L, 2);
			Unit arg1 = (Unit)ToLua.CheckObject<Unit>(L, 3);
			// luaL_checknumber yields a double, so the cast to float can lose precision on large
			// or very fine values.
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			obj.Apply(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShieldEnable(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ShieldMainInfo obj = (ShieldMainInfo)ToLua.CheckObject<ShieldMainInfo>(L, 1);
			obj.ShieldEnable();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Add(IntPtr L)
	{
		try
		{
			// Add has two C# overloads, and the argument count picks one: obj:Add(sub) gives 2,
			// obj:Add(sub, flag) gives 3.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				ShieldMainInfo obj = (ShieldMainInfo)ToLua.CheckObject<ShieldMainInfo>(L, 1);
				ShieldSubInfo arg0 = (ShieldSubInfo)ToLua.CheckObject<ShieldSubInfo>(L, 2);
				obj.Add(arg0);
				return 0;
			}
			else if (count == 3)
			{
				ShieldMainInfo obj = (ShieldMainInfo)ToLua.CheckObject<ShieldMainInfo>(L, 1);
				ShieldSubInfo arg0 = (ShieldSubInfo)ToLua.CheckObject<ShieldSubInfo>(L, 2);
				// luaL_checkboolean requires a real Lua boolean at slot 3; a number or string is
				// rejected.
				bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
				obj.Add(arg0, arg1);
				return 0;
			}
			else
			{
				// Any other count, such as obj:Add() with 1 or a call with an extra fourth value,
				// ends in this Lua error.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: ShieldMainInfo.Add");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadChar(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ShieldMainInfo obj = (ShieldMainInfo)ToLua.CheckObject<ShieldMainInfo>(L, 1);
			// The second argument must be a Part object created on the C# side and passed to Lua.
			Part arg0 = (Part)ToLua.CheckObject<Part>(L, 2);
			obj.LoadChar(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ShieldMainInfo obj = (ShieldMainInfo)ToLua.CheckObject<ShieldMainInfo>(L, 1);
			obj.Clear();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ToInfoText(IntPtr L)
	{
		try
		{
			// Two values are expected: the object and a PartInfoCollector.
			ToLua.CheckArgsCount(L, 2);
			ShieldMainInfo obj = (ShieldMainInfo)ToLua.CheckObject<ShieldMainInfo>(L, 1);
			PartInfoCollector arg0 = (PartInfoCollector)ToLua.CheckObject<PartInfoCollector>(L, 2);
			// Nothing is pushed back to Lua, so any text this call produces has to reach the
			// script through the collector it was given.
			obj.ToInfoText(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ToHpText(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ShieldMainInfo obj = (ShieldMainInfo)ToLua.CheckObject<ShieldMainInfo>(L, 1);
			string o = obj.ToHpText();
			// The C# string returned by ToHpText is pushed as a Lua string, and the 1 below
			// returns it as the call's single result.
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ToDefenceText(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ShieldMainInfo obj = (ShieldMainInfo)ToLua.CheckObject<ShieldMainInfo>(L, 1);
			string o = obj.ToDefenceText();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ToRpsText(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ShieldMainInfo obj = (ShieldMainInfo)ToLua.CheckObject<ShieldMainInfo>(L, 1);
			string o = obj.ToRpsText();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_shieldRadiusX(IntPtr L)
	{
		// o is declared outside the try so the catch can hand it to toluaL_exception, which uses
		// the nil-value message when o is still null.
		object o = null;

		try
		{
			// ToObject does no type check: a nil first argument gives null and fails on the field
			// access, and an object of another type fails at the cast below.
			o = ToLua.ToObject(L, 1);
			ShieldMainInfo obj = (ShieldMainInfo)o;
			float ret = obj.shieldRadiusX;
			// The float field is widened to a double when pushed, so Lua sees the same value.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shieldRadiusX on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_shieldRadiusY(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ShieldMainInfo obj = (ShieldMainInfo)o;
			float ret = obj.shieldRadiusY;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shieldRadiusY on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_shieldOffsetX(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ShieldMainInfo obj = (ShieldMainInfo)o;
			float ret = obj.shieldOffsetX;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shieldOffsetX on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_shieldOffsetY(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ShieldMainInfo obj = (ShieldMainInfo)o;
			float ret = obj.shieldOffsetY;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shieldOffsetY on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_shieldEnable(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ShieldMainInfo obj = (ShieldMainInfo)o;
			bool ret = obj.shieldEnable;
			// The field's bool is pushed as a real Lua boolean, not as 0 or 1.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shieldEnable on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_shieldHp(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ShieldMainInfo obj = (ShieldMainInfo)o;
			PartAttributeInt ret = obj.shieldHp;
			// The PartAttributeInt value is pushed as a userdata object and not as a number, so
			// scripts read its parts through its own wrapper.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shieldHp on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_shieldDefence(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ShieldMainInfo obj = (ShieldMainInfo)o;
			PartAttributeInt ret = obj.shieldDefence;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shieldDefence on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_shieldRps(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ShieldMainInfo obj = (ShieldMainInfo)o;
			PartAttributeInt ret = obj.shieldRps;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shieldRps on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_resistanceListInfo(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ShieldMainInfo obj = (ShieldMainInfo)o;
			ResistanceListInfo ret = obj.resistanceListInfo;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index resistanceListInfo on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_shieldRadiusX(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ShieldMainInfo obj = (ShieldMainInfo)o;
			// In a setter the object is at slot 1 and the assigned value at slot 2, as in
			// obj.shieldRadiusX = 3.5.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.shieldRadiusX = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shieldRadiusX on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_shieldRadiusY(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ShieldMainInfo obj = (ShieldMainInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.shieldRadiusY = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shieldRadiusY on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_shieldOffsetX(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ShieldMainInfo obj = (ShieldMainInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.shieldOffsetX = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shieldOffsetX on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_shieldOffsetY(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ShieldMainInfo obj = (ShieldMainInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.shieldOffsetY = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shieldOffsetY on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_shieldEnable(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ShieldMainInfo obj = (ShieldMainInfo)o;
			// Assigning a number or nil to shieldEnable fails here, since the check requires a
			// boolean.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.shieldEnable = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shieldEnable on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_shieldHp(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ShieldMainInfo obj = (ShieldMainInfo)o;
			// The assigned value must be a PartAttributeInt; a plain Lua number is rejected by the
			// type check.
			PartAttributeInt arg0 = (PartAttributeInt)ToLua.CheckObject<PartAttributeInt>(L, 2);
			obj.shieldHp = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shieldHp on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_shieldDefence(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ShieldMainInfo obj = (ShieldMainInfo)o;
			PartAttributeInt arg0 = (PartAttributeInt)ToLua.CheckObject<PartAttributeInt>(L, 2);
			obj.shieldDefence = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shieldDefence on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_shieldRps(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ShieldMainInfo obj = (ShieldMainInfo)o;
			PartAttributeInt arg0 = (PartAttributeInt)ToLua.CheckObject<PartAttributeInt>(L, 2);
			obj.shieldRps = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shieldRps on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_resistanceListInfo(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ShieldMainInfo obj = (ShieldMainInfo)o;
			// A value of another type is rejected before the field is touched, so a failed
			// assignment leaves the old ResistanceListInfo in place.
			ResistanceListInfo arg0 = (ResistanceListInfo)ToLua.CheckObject<ResistanceListInfo>(L, 2);
			obj.resistanceListInfo = arg0;
			// Setters return 0 because an assignment in Lua produces no value.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index resistanceListInfo on a nil value");
		}
	}
}
