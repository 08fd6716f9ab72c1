/*
 * Exposes SkillAttr to Lua through the ToLua binding layer. Register builds the Lua class table by
 * mapping Lua names to the static callbacks below. Each callback reads its arguments from the Lua
 * stack by position, with slot 1 holding the SkillAttr instance for methods and properties. It
 * then calls the matching SkillAttr member, pushes any result and returns how many values it
 * pushed. Every callback catches managed exceptions and hands them to toluaL_exception, which
 * reports them as Lua errors instead of letting them leave the callback. Register must run on a
 * LuaState before Lua code can reach SkillAttr.New or any member.
 */
using System;
using LuaInterface;

public class SkillAttrWrap
{
	public static void Register(LuaState L)
	{
		// Every RegFunction and RegVar between BeginClass and EndClass attaches to the SkillAttr
		// class table opened here, so new members must be registered before EndClass.
		L.BeginClass(typeof(SkillAttr), typeof(System.Object), null);
		L.RegFunction("Get", Get);
		L.RegFunction("GetBase", GetBase);
		L.RegFunction("GetChar", GetChar);
		L.RegFunction("GetSP", GetSP);
		L.RegFunction("GetSA", GetSA);
		L.RegFunction("GetPowerLeft", GetPowerLeft);
		L.RegFunction("Load", Load);
		L.RegFunction("Clear", Clear);
		// Lua creates instances by calling this "New" entry, which routes to _CreateSkillAttr.
		L.RegFunction("New", _CreateSkillAttr);
		// The __tostring metamethod makes Lua's tostring on an instance go through
		// ToLua.op_ToString.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a getter and a setter, so Lua reads and writes these members like
		// plain fields.
		L.RegVar("info", get_info, set_info);
		L.RegVar("attr", get_attr, set_attr);
		L.RegVar("attrBase", get_attrBase, set_attrBase);
		L.RegVar("attrSP", get_attrSP, set_attrSP);
		L.RegVar("attrChar", get_attrChar, set_attrChar);
		L.RegVar("attrPowerLeft", get_attrPowerLeft, set_attrPowerLeft);
		L.RegVar("attrSA", get_attrSA, set_attrSA);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets this static method be invoked as a native callback, which AOT compilation
	/// needs.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateSkillAttr(IntPtr L)
	{
		try
		{
			// lua_gettop counts the values on the stack. SkillAttr.New() gives 0, but
			// SkillAttr:New() passes the class table as well and gives 1, which falls into the
			// error branch.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				SkillAttr obj = new SkillAttr();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// luaL_throw raises the Lua error; the return only satisfies the C# signature.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: SkillAttr.New");
			}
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
			int count = LuaDLL.lua_gettop(L);

			// Two overloads are chosen by argument count, counting self. obj:Get("k") gives 2 and
			// calls Get(key), while obj:Get("k", 1.5) gives 3 and calls Get(key, value).
			if (count == 2)
			{
				SkillAttr obj = (SkillAttr)ToLua.CheckObject<SkillAttr>(L, 1);
				System.String arg0 = ToLua.CheckString(L, 2);
				System.Single o = obj.Get(arg0);
				// The float result is widened to a Lua number on push, so Lua sees the float's
				// exact value rather than the decimal literal that may have produced it.
				LuaDLL.lua_pushnumber(L, o);
				return 1;
			}
			else if (count == 3)
			{
				SkillAttr obj = (SkillAttr)ToLua.CheckObject<SkillAttr>(L, 1);
				System.String arg0 = ToLua.CheckString(L, 2);
				// luaL_checknumber returns a double, and the cast narrows it to float. A
				// non-number in slot 3 raises a Lua error.
				System.Single arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				System.Single o = obj.Get(arg0, arg1);
				LuaDLL.lua_pushnumber(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: SkillAttr.Get");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetBase(IntPtr L)
	{
		try
		{
			// Exactly two values are accepted, self and one key. obj:GetBase() or obj:GetBase("k",
			// 1) both raise an argument-count error.
			ToLua.CheckArgsCount(L, 2);
			SkillAttr obj = (SkillAttr)ToLua.CheckObject<SkillAttr>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			// The value comes back from SkillAttr as a float, and pushnumber returns it to Lua as
			// a single result.
			System.Single o = obj.GetBase(arg0);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetChar(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			SkillAttr obj = (SkillAttr)ToLua.CheckObject<SkillAttr>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			System.Single o = obj.GetChar(arg0);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSP(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			SkillAttr obj = (SkillAttr)ToLua.CheckObject<SkillAttr>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			System.Single o = obj.GetSP(arg0);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSA(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			SkillAttr obj = (SkillAttr)ToLua.CheckObject<SkillAttr>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			System.Single o = obj.GetSA(arg0);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPowerLeft(IntPtr L)
	{
		try
		{
			// GetPowerLeft uses the same self-plus-key contract as GetBase, GetChar, GetSP and
			// GetSA, differing only in the SkillAttr member called.
			ToLua.CheckArgsCount(L, 2);
			SkillAttr obj = (SkillAttr)ToLua.CheckObject<SkillAttr>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			System.Single o = obj.GetPowerLeft(arg0);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Load(IntPtr L)
	{
		try
		{
			// Load needs seven stack slots: self, then six arguments in declaration order.
			// Reordering the Lua call arguments would fail the type checks or pass wrong values.
			ToLua.CheckArgsCount(L, 7);
			SkillAttr obj = (SkillAttr)ToLua.CheckObject<SkillAttr>(L, 1);
			InfoSkill arg0 = (InfoSkill)ToLua.CheckObject<InfoSkill>(L, 2);
			// The (int) cast truncates toward zero, so a Lua value of 2.9 becomes 2 and -2.9
			// becomes -2.
			System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
			System.Single arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
			System.Single arg4 = (float)LuaDLL.luaL_checknumber(L, 6);
			Unit arg5 = (Unit)ToLua.CheckObject<Unit>(L, 7);
			obj.Load(arg0, arg1, arg2, arg3, arg4, arg5);
			// Returning 0 tells Lua that Load produces no values.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		try
		{
			// Clear takes only self; obj:Clear(x) raises an argument-count error.
			ToLua.CheckArgsCount(L, 1);
			SkillAttr obj = (SkillAttr)ToLua.CheckObject<SkillAttr>(L, 1);
			obj.Clear();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_info(IntPtr L)
	{
		// o is declared before the try so the catch block can pass whatever was read from slot 1
		// to the exception helper, together with the field-specific nil message.
		object o = null;

		try
		{
			// ToObject does no type check here. A wrong type surfaces as an InvalidCastException
			// on the next line and is reported through the catch.
			o = ToLua.ToObject(L, 1);
			SkillAttr obj = (SkillAttr)o;
			Param ret = obj.info;
			// Param goes out through PushObject, while the dictionary getters below use PushSealed
			// for their generic Dictionary values.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index info on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_attr(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillAttr obj = (SkillAttr)o;
			// attr, attrBase, attrSP, attrChar, attrPowerLeft and attrSA are all string-to-float
			// dictionaries, and their getters differ only in the field read.
			System.Collections.Generic.Dictionary<System.String,System.Single> ret = obj.attr;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attr on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_attrBase(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillAttr obj = (SkillAttr)o;
			System.Collections.Generic.Dictionary<System.String,System.Single> ret = obj.attrBase;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attrBase on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_attrSP(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillAttr obj = (SkillAttr)o;
			System.Collections.Generic.Dictionary<System.String,System.Single> ret = obj.attrSP;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attrSP on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_attrChar(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillAttr obj = (SkillAttr)o;
			System.Collections.Generic.Dictionary<System.String,System.Single> ret = obj.attrChar;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attrChar on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_attrPowerLeft(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillAttr obj = (SkillAttr)o;
			System.Collections.Generic.Dictionary<System.String,System.Single> ret = obj.attrPowerLeft;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attrPowerLeft on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_attrSA(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillAttr obj = (SkillAttr)o;
			System.Collections.Generic.Dictionary<System.String,System.Single> ret = obj.attrSA;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attrSA on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_info(IntPtr L)
	{
		object o = null;

		try
		{
			// For a Lua assignment obj.info = v, ToLua places the instance in slot 1 and the new
			// value in slot 2.
			o = ToLua.ToObject(L, 1);
			SkillAttr obj = (SkillAttr)o;
			// CheckObject raises a Lua error when slot 2 is not a Param, so obj.info keeps its old
			// value in that case.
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
	static int set_attr(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillAttr obj = (SkillAttr)o;
			// The non-generic CheckObject takes the Dictionary type explicitly. A Lua value that
			// is not that exact dictionary type is rejected before the field is touched.
			System.Collections.Generic.Dictionary<System.String,System.Single> arg0 = (System.Collections.Generic.Dictionary<System.String,System.Single>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<System.String,System.Single>));
			obj.attr = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attr on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_attrBase(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillAttr obj = (SkillAttr)o;
			System.Collections.Generic.Dictionary<System.String,System.Single> arg0 = (System.Collections.Generic.Dictionary<System.String,System.Single>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<System.String,System.Single>));
			// Only the reference in the attrBase field is replaced; nothing here copies entries
			// from the old dictionary.
			obj.attrBase = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attrBase on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_attrSP(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillAttr obj = (SkillAttr)o;
			System.Collections.Generic.Dictionary<System.String,System.Single> arg0 = (System.Collections.Generic.Dictionary<System.String,System.Single>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<System.String,System.Single>));
			obj.attrSP = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attrSP on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_attrChar(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillAttr obj = (SkillAttr)o;
			System.Collections.Generic.Dictionary<System.String,System.Single> arg0 = (System.Collections.Generic.Dictionary<System.String,System.Single>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<System.String,System.Single>));
			// attrChar follows the same set contract as the other dictionary setters: slot 2 must
			// hold a Dictionary<string, float>.
			obj.attrChar = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attrChar on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_attrPowerLeft(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillAttr obj = (SkillAttr)o;
			System.Collections.Generic.Dictionary<System.String,System.Single> arg0 = (System.Collections.Generic.Dictionary<System.String,System.Single>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<System.String,System.Single>));
			// The assignment only runs after both the cast of slot 1 and the type check of slot 2
			// have succeeded.
			obj.attrPowerLeft = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attrPowerLeft on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_attrSA(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SkillAttr obj = (SkillAttr)o;
			System.Collections.Generic.Dictionary<System.String,System.Single> arg0 = (System.Collections.Generic.Dictionary<System.String,System.Single>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<System.String,System.Single>));
			// The setter returns 0 after this assignment because a Lua assignment expects no
			// values back.
			obj.attrSA = arg0;
			return 0;
		}
		catch(Exception e)
		{
			// Exceptions from the cast, the type check or the assignment all end here and become a
			// Lua error tagged with attrSA.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attrSA on a nil value");
		}
	}
}
