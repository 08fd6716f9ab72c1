/// <summary>
/// Binds CibaFramework.CibaLuaUIViewManager, a MonoBehaviour, into Lua so scripts can obtain the
/// manager, request panels and compare manager references. Overloaded C# methods are resolved by
/// counting Lua arguments with lua_gettop and branching to the matching typed reads. An unmatched
/// count raises a Lua error that names the method. Panel requests carry a LuaFunction that is
/// handed straight to the manager, and each callback converts .NET exceptions into Lua errors.
/// </summary>
public class CibaFramework_CibaLuaUIViewManagerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Naming MonoBehaviour as the base type links this class to the MonoBehaviour binding, so
		// inherited members resolve through it.
		L.BeginClass(typeof(CibaFramework.CibaLuaUIViewManager), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("Create", new LuaInterface.LuaCSFunction(Create));
		L.RegFunction("CreateClassPanel", new LuaInterface.LuaCSFunction(CreateClassPanel));
		L.RegFunction("CreatePanel", new LuaInterface.LuaCSFunction(CreatePanel));
		// __eq goes through Unity's equality operator, so Lua == on two manager references follows
		// UnityEngine.Object rules rather than plain reference identity.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("instance", new LuaInterface.LuaCSFunction(get_instance), null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Create(System.IntPtr L)
	{
		try
		{
			// Create is static, so the count includes no receiver. Zero arguments selects the
			// parameterless Create, and one argument must be a GameObject and selects
			// Create(GameObject).
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				CibaFramework.CibaLuaUIViewManager obj = CibaFramework.CibaLuaUIViewManager.Create();
				LuaInterface.ToLua.Push(L, obj);
				return 1;
			}
			else if (count == 1)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				CibaFramework.CibaLuaUIViewManager obj = CibaFramework.CibaLuaUIViewManager.Create(arg0);
				LuaInterface.ToLua.Push(L, obj);
				return 1;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: CibaFramework.CibaLuaUIViewManager.Create");
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CreateClassPanel(System.IntPtr L)
	{
		try
		{
			// Four slots (manager, two strings, callback) select the three-argument overload. Six
			// slots (manager, Transform, three strings, callback) select the five-argument one. A
			// count of 5 matches neither branch and reaches luaL_throw.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 4)
			{
				CibaFramework.CibaLuaUIViewManager obj = (CibaFramework.CibaLuaUIViewManager)LuaInterface.ToLua.CheckObject<CibaFramework.CibaLuaUIViewManager>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				// The callback is wrapped as a LuaFunction reference and passed to the manager
				// unchanged.
				LuaInterface.LuaFunction arg2 = LuaInterface.ToLua.CheckLuaFunction(L, 4);
				obj.CreateClassPanel(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 6)
			{
				CibaFramework.CibaLuaUIViewManager obj = (CibaFramework.CibaLuaUIViewManager)LuaInterface.ToLua.CheckObject<CibaFramework.CibaLuaUIViewManager>(L, 1);
				// In this overload the Transform comes before the strings, so string positions
				// shift by one compared with the four-slot branch.
				UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				System.String arg2 = LuaInterface.ToLua.CheckString(L, 4);
				System.String arg3 = LuaInterface.ToLua.CheckString(L, 5);
				LuaInterface.LuaFunction arg4 = LuaInterface.ToLua.CheckLuaFunction(L, 6);
				obj.CreateClassPanel(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: CibaFramework.CibaLuaUIViewManager.CreateClassPanel");
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CreatePanel(System.IntPtr L)
	{
		try
		{
			// The dispatch mirrors CreateClassPanel: 4 or 6 stack slots with the same types in the
			// same order; only the target method differs.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 4)
			{
				CibaFramework.CibaLuaUIViewManager obj = (CibaFramework.CibaLuaUIViewManager)LuaInterface.ToLua.CheckObject<CibaFramework.CibaLuaUIViewManager>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				LuaInterface.LuaFunction arg2 = LuaInterface.ToLua.CheckLuaFunction(L, 4);
				obj.CreatePanel(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 6)
			{
				CibaFramework.CibaLuaUIViewManager obj = (CibaFramework.CibaLuaUIViewManager)LuaInterface.ToLua.CheckObject<CibaFramework.CibaLuaUIViewManager>(L, 1);
				UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				System.String arg2 = LuaInterface.ToLua.CheckString(L, 4);
				System.String arg3 = LuaInterface.ToLua.CheckString(L, 5);
				LuaInterface.LuaFunction arg4 = LuaInterface.ToLua.CheckLuaFunction(L, 6);
				obj.CreatePanel(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: CibaFramework.CibaLuaUIViewManager.CreatePanel");
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so nil becomes null. A non-Unity object in either slot
			// makes the cast throw, and the catch reports that as a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Unity's overloaded == treats a destroyed object as equal to null, so two destroyed
			// references compare equal.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_instance(System.IntPtr L)
	{
		try
		{
			// instance is static, so nothing is read from the stack before pushing it.
			LuaInterface.ToLua.Push(L, CibaFramework.CibaLuaUIViewManager.instance);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
