/// <summary>
/// Exposes the CibaFramework.CibaFacade class to Lua through tolua. Register opens a class table,
/// binds each static callback below under a Lua-side name, and closes the table; it must run on a
/// LuaState before any script uses the class. Each callback reads its arguments from the Lua stack,
/// with the facade at index 1 for instance calls. It converts and checks those arguments, forwards
/// them to the facade, and returns how many results it pushed back. Any .NET exception thrown
/// inside is caught and turned into a Lua error by toluaL_exception, so the failure surfaces in the
/// calling script.
/// </summary>
public class CibaFramework_CibaFacadeWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass and EndClass must bracket the registrations, and each RegFunction maps a
		// Lua-visible name to one static callback in this class.
		L.BeginClass(typeof(CibaFramework.CibaFacade), typeof(System.Object), null);
		L.RegFunction("Init", new LuaInterface.LuaCSFunction(Init));
		L.RegFunction("RegisterCommand", new LuaInterface.LuaCSFunction(RegisterCommand));
		L.RegFunction("RemoveCommand", new LuaInterface.LuaCSFunction(RemoveCommand));
		L.RegFunction("HasCommand", new LuaInterface.LuaCSFunction(HasCommand));
		L.RegFunction("RegisterMultiCommand", new LuaInterface.LuaCSFunction(RegisterMultiCommand));
		L.RegFunction("RemoveMultiCommand", new LuaInterface.LuaCSFunction(RemoveMultiCommand));
		L.RegFunction("SendMessageCommand", new LuaInterface.LuaCSFunction(SendMessageCommand));
		L.RegFunction("AddManager", new LuaInterface.LuaCSFunction(AddManager));
		L.RegFunction("RemoveManager", new LuaInterface.LuaCSFunction(RemoveManager));
		// __tostring reuses tolua's shared helper, so printing a facade in Lua goes through its
		// .NET ToString.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Passing null as the setter makes controller and instance read-only from Lua, because
		// only getter callbacks are bound.
		L.RegVar("controller", new LuaInterface.LuaCSFunction(get_controller), null);
		L.RegVar("instance", new LuaInterface.LuaCSFunction(get_instance), null);
		L.EndClass();
	}

	/// <summary>
	/// The MonoPInvokeCallback attribute lets these static methods be handed to native Lua as
	/// callbacks under ahead-of-time compilation, where only static methods marked this way can be
	/// marshalled.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Init(System.IntPtr L)
	{
		try
		{
			// Init is static, so no arguments are allowed. Calling it with a colon passes a
			// receiver, giving a count of 1 and an argument-count error before CibaFacade.Init
			// runs.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			CibaFramework.CibaFacade obj = CibaFramework.CibaFacade.Init();
			LuaInterface.ToLua.PushObject(L, obj);
			// Returning 1 tells Lua that the pushed facade is the single result.
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RegisterCommand(System.IntPtr L)
	{
		try
		{
			// Expects exactly three slots: the facade from a colon call at 1, the command name
			// string at 2 and a System.Type at 3, which is read by CheckMonoType.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			CibaFramework.CibaFacade obj = (CibaFramework.CibaFacade)LuaInterface.ToLua.CheckObject<CibaFramework.CibaFacade>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			System.Type arg1 = LuaInterface.ToLua.CheckMonoType(L, 3);
			obj.RegisterCommand(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveCommand(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CibaFramework.CibaFacade obj = (CibaFramework.CibaFacade)LuaInterface.ToLua.CheckObject<CibaFramework.CibaFacade>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.RemoveCommand(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int HasCommand(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CibaFramework.CibaFacade obj = (CibaFramework.CibaFacade)LuaInterface.ToLua.CheckObject<CibaFramework.CibaFacade>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			bool o = obj.HasCommand(arg0);
			// The bool result is pushed as a Lua boolean and counted as one return value.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RegisterMultiCommand(System.IntPtr L)
	{
		try
		{
			// Variadic: the stack size decides how many trailing names are gathered. For example,
			// facade, type, "a", "b" gives a count of 4, so CheckParamsString reads count - 2 = 2
			// strings starting at index 3.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			CibaFramework.CibaFacade obj = (CibaFramework.CibaFacade)LuaInterface.ToLua.CheckObject<CibaFramework.CibaFacade>(L, 1);
			System.Type arg0 = LuaInterface.ToLua.CheckMonoType(L, 2);
			string[] arg1 = LuaInterface.ToLua.CheckParamsString(L, 3, count - 2);
			obj.RegisterMultiCommand(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveMultiCommand(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			CibaFramework.CibaFacade obj = (CibaFramework.CibaFacade)LuaInterface.ToLua.CheckObject<CibaFramework.CibaFacade>(L, 1);
			// Same scheme with one fewer fixed slot: the facade plus three names gives a count of
			// 4, so count - 1 = 3 strings are read from index 2.
			string[] arg0 = LuaInterface.ToLua.CheckParamsString(L, 2, count - 1);
			obj.RemoveMultiCommand(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SendMessageCommand(System.IntPtr L)
	{
		try
		{
			// The argument count picks the C# overload. A count of 2 means a name only, and a
			// count of 3 means a name plus a payload; any other count falls through to luaL_throw.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				CibaFramework.CibaFacade obj = (CibaFramework.CibaFacade)LuaInterface.ToLua.CheckObject<CibaFramework.CibaFacade>(L, 1);
				string arg0 = LuaInterface.ToLua.CheckString(L, 2);
				obj.SendMessageCommand(arg0);
				return 0;
			}
			else if (count == 3)
			{
				CibaFramework.CibaFacade obj = (CibaFramework.CibaFacade)LuaInterface.ToLua.CheckObject<CibaFramework.CibaFacade>(L, 1);
				string arg0 = LuaInterface.ToLua.CheckString(L, 2);
				// ToVarObject converts whatever Lua value sits in slot 3 into an object without
				// checking its type, matching the untyped payload parameter.
				System.Object arg1 = LuaInterface.ToLua.ToVarObject(L, 3);
				obj.SendMessageCommand(arg0, arg1);
				return 0;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: CibaFramework.CibaFacade.SendMessageCommand");
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddManager(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			CibaFramework.CibaFacade obj = (CibaFramework.CibaFacade)LuaInterface.ToLua.CheckObject<CibaFramework.CibaFacade>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// The manager value is also converted loosely, so any Lua value in slot 3 reaches
			// AddManager as an object.
			System.Object arg1 = LuaInterface.ToLua.ToVarObject(L, 3);
			obj.AddManager(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveManager(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CibaFramework.CibaFacade obj = (CibaFramework.CibaFacade)LuaInterface.ToLua.CheckObject<CibaFramework.CibaFacade>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.RemoveManager(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_controller(System.IntPtr L)
	{
		// o is declared outside the try so the catch can pass it along. If slot 1 is nil, o stays
		// null, obj.controller throws, and toluaL_exception receives the null o together with the
		// nil-index message.
		object o = null;

		try
		{
			// ToObject is used instead of CheckObject, so this getter relies on the cast and the
			// catch rather than an up-front type check.
			o = LuaInterface.ToLua.ToObject(L, 1);
			CibaFramework.CibaFacade obj = (CibaFramework.CibaFacade)o;
			CibaFramework.ICibaController ret = obj.controller;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index controller on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_instance(System.IntPtr L)
	{
		try
		{
			// instance is static, so no receiver is read from the stack.
			LuaInterface.ToLua.PushObject(L, CibaFramework.CibaFacade.instance);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
