/// <summary>
/// Exposes MedicLinkTexCross to Lua through the ToLua binding layer. Register declares it as a
/// subclass of MedicLink and binds OnNew, equality, string conversion and the m_UV2 field
/// accessors. Each callback reads arguments from the Lua stack by index, calls into the C# object,
/// pushes any result, and returns how many values it pushed. Exceptions are caught and handed to
/// toluaL_exception, so a C# failure reaches Lua as an error.
/// </summary>
public class MedicLinkTexCrossWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Every registration up to EndClass attaches to this class's table.
		L.BeginClass(typeof(MedicLinkTexCross), typeof(MedicLink), null);
		L.RegFunction("OnNew", new LuaInterface.LuaCSFunction(MedicLinkTexCrossWrap.OnNew));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(MedicLinkTexCrossWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("m_UV2", new LuaInterface.LuaCSFunction(MedicLinkTexCrossWrap.get_m_UV2), new LuaInterface.LuaCSFunction(MedicLinkTexCrossWrap.set_m_UV2));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnNew(System.IntPtr L)
	{
		int result;
		try
		{
			// Slot 1 holds the target object (colon-call syntax), so three real arguments need
			// four slots.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			MedicLinkTexCross obj = (MedicLinkTexCross)LuaInterface.ToLua.CheckObject<MedicLinkTexCross>(L, 1);
			Model arg0 = (Model)LuaInterface.ToLua.CheckObject<Model>(L, 2);
			InfoBullet arg1 = (InfoBullet)LuaInterface.ToLua.CheckObject<InfoBullet>(L, 3);
			// The cast truncates the Lua number toward zero, e.g. 2.7 becomes 2.
			int arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			obj.OnNew(arg0, arg1, arg2);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Uses UnityEngine.Object's overloaded ==, so a destroyed object compares equal to
			// nil.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_UV2(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			// o is assigned before the cast so the handler can tell a nil target apart and use the
			// index message.
			o = LuaInterface.ToLua.ToObject(L, 1);
			MedicLinkTexCross obj = (MedicLinkTexCross)o;
			UnityEngine.Vector2[] ret = obj.m_UV2;
			LuaInterface.ToLua.Push(L, ret);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index m_UV2 on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_UV2(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			MedicLinkTexCross obj = (MedicLinkTexCross)o;
			UnityEngine.Vector2[] arg0 = LuaInterface.ToLua.CheckStructArray<UnityEngine.Vector2>(L, 2);
			obj.m_UV2 = arg0;
			// A setter pushes nothing, so it returns zero results.
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index m_UV2 on a nil value");
		}
		return result;
	}
}
