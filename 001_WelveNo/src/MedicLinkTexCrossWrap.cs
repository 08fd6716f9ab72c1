public class MedicLinkTexCrossWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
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
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			MedicLinkTexCross medicLinkTexCross = (MedicLinkTexCross)LuaInterface.ToLua.CheckObject<MedicLinkTexCross>(L, 1);
			Model m = (Model)LuaInterface.ToLua.CheckObject<Model>(L, 2);
			InfoBullet bulletInfo = (InfoBullet)LuaInterface.ToLua.CheckObject<InfoBullet>(L, 3);
			int shootAngle = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			medicLinkTexCross.OnNew(m, bulletInfo, shootAngle);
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
			UnityEngine.Object x = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object y = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool b = x == y;
			LuaInterface.LuaDLL.lua_pushboolean(L, b);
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
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			MedicLinkTexCross medicLinkTexCross = (MedicLinkTexCross)obj;
			UnityEngine.Vector2[] uv2 = medicLinkTexCross.m_UV2;
			LuaInterface.ToLua.Push(L, uv2);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index m_UV2 on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_UV2(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			MedicLinkTexCross medicLinkTexCross = (MedicLinkTexCross)obj;
			UnityEngine.Vector2[] array = LuaInterface.ToLua.CheckStructArray<UnityEngine.Vector2>(L, 2);
			medicLinkTexCross.m_UV2 = array;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index m_UV2 on a nil value");
		}
		return result;
	}
}
