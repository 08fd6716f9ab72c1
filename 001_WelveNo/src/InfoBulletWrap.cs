public class InfoBulletWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(InfoBullet), typeof(object), null);
		L.RegFunction("Init", Init);
		L.RegFunction("Get", Get);
		L.RegFunction("New", _CreateInfoBullet);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("name", get_name, set_name);
		L.RegVar("modelRef", get_modelRef, set_modelRef);
		L.RegVar("modelStyleRef", get_modelStyleRef, set_modelStyleRef);
		L.RegVar("infoController", get_infoController, set_infoController);
		L.RegVar("infoEffectList", get_infoEffectList, set_infoEffectList);
		L.RegVar("param", get_param, set_param);
		L.RegVar("types", get_types, set_types);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateInfoBullet(System.IntPtr L)
	{
		try
		{
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			if (num == 0)
			{
				InfoBullet o = new InfoBullet();
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: InfoBullet.New");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Init(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			bool b = InfoBullet.Init();
			LuaInterface.LuaDLL.lua_pushboolean(L, b);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Get(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			string str = LuaInterface.ToLua.CheckString(L, 1);
			InfoBullet infoBullet = InfoBullet.Get(str);
			LuaInterface.ToLua.PushObject(L, infoBullet);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_name(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			InfoBullet infoBullet = (InfoBullet)obj;
			string str = infoBullet.name;
			LuaInterface.LuaDLL.lua_pushstring(L, str);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index name on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_modelRef(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			InfoBullet infoBullet = (InfoBullet)obj;
			InfoModelRef infoModelRef = infoBullet.modelRef;
			LuaInterface.ToLua.PushObject(L, infoModelRef);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index modelRef on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_modelStyleRef(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			InfoBullet infoBullet = (InfoBullet)obj;
			InfoModelStyleRef infoModelStyleRef = infoBullet.modelStyleRef;
			LuaInterface.ToLua.PushObject(L, infoModelStyleRef);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index modelStyleRef on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_infoController(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			InfoBullet infoBullet = (InfoBullet)obj;
			InfoController infoController = infoBullet.infoController;
			LuaInterface.ToLua.PushObject(L, infoController);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index infoController on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_infoEffectList(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			InfoBullet infoBullet = (InfoBullet)obj;
			InfoEffectList infoEffectList = infoBullet.infoEffectList;
			LuaInterface.ToLua.PushObject(L, infoEffectList);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index infoEffectList on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_param(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			InfoBullet infoBullet = (InfoBullet)obj;
			Param param = infoBullet.param;
			LuaInterface.ToLua.PushObject(L, param);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index param on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_types(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.PushSealed(L, InfoBullet.types);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_name(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			InfoBullet infoBullet = (InfoBullet)obj;
			string text = LuaInterface.ToLua.CheckString(L, 2);
			infoBullet.name = text;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index name on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_modelRef(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			InfoBullet infoBullet = (InfoBullet)obj;
			InfoModelRef infoModelRef = (InfoModelRef)LuaInterface.ToLua.CheckObject<InfoModelRef>(L, 2);
			infoBullet.modelRef = infoModelRef;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index modelRef on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_modelStyleRef(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			InfoBullet infoBullet = (InfoBullet)obj;
			InfoModelStyleRef infoModelStyleRef = (InfoModelStyleRef)LuaInterface.ToLua.CheckObject<InfoModelStyleRef>(L, 2);
			infoBullet.modelStyleRef = infoModelStyleRef;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index modelStyleRef on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_infoController(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			InfoBullet infoBullet = (InfoBullet)obj;
			InfoController infoController = (InfoController)LuaInterface.ToLua.CheckObject<InfoController>(L, 2);
			infoBullet.infoController = infoController;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index infoController on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_infoEffectList(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			InfoBullet infoBullet = (InfoBullet)obj;
			InfoEffectList infoEffectList = (InfoEffectList)LuaInterface.ToLua.CheckObject<InfoEffectList>(L, 2);
			infoBullet.infoEffectList = infoEffectList;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index infoEffectList on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_param(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			InfoBullet infoBullet = (InfoBullet)obj;
			Param param = (Param)LuaInterface.ToLua.CheckObject<Param>(L, 2);
			infoBullet.param = param;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index param on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_types(System.IntPtr L)
	{
		try
		{
			System.Collections.Generic.List<string> list = (System.Collections.Generic.List<string>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<string>));
			InfoBullet.types = list;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
