using System;
using System.Collections.Generic;
using LuaInterface;

public class AlralioLocalizationWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("AlralioLocalization");
		L.RegFunction("RichTextTransHyper", _M_RichTextTransHyper);
		L.RegFunction("RichTextTrans", _M_RichTextTrans);
		L.RegFunction("LineTrim", _M_LineTrim);
		L.RegFunction("SelfRefTrans", _M_SelfRefTrans);
		L.RegFunction("InlineIconTrans", _M_InlineIconTrans);
		L.RegFunction("Get", _M_Get);
		L.RegFunction("GetEmptyIfNull", _M_GetEmptyIfNull);
		L.RegFunction("GetUI", _M_GetUI);
		L.RegFunction("GetCore", _M_GetCore);
		L.RegFunction("GetScene", _M_GetScene);
		L.RegFunction("FormatSceneType", _M_FormatSceneType);
		L.RegFunction("FormatScene", _M_FormatScene);
		L.RegFunction("FormatUIType", _M_FormatUIType);
		L.RegFunction("FormatUI", _M_FormatUI);
		L.RegFunction("FormatCore", _M_FormatCore);
		L.RegFunction("Format", _M_Format);
		L.RegFunction("FormatType", _M_FormatType);
		L.RegFunction("FormatGainedAttr", _M_FormatGainedAttr);
		L.RegFunction("GetFormatGainedAttrFmt", _M_GetFormatGainedAttrFmt);
		L.RegFunction("InitEnv", _M_InitEnv);
		L.RegFunction("LoadFromResources", _M_LoadFromResources);
		L.RegFunction("LoadFromURAssetBundle", _M_LoadFromURAssetBundle);
		L.RegFunction("SetInlineIconConfig", _M_SetInlineIconConfig);
		L.RegConstant("Common", 0);
		L.RegConstant("UI", 1);
		L.RegConstant("Core", 2);
		L.RegConstant("Scene", 3);
		L.RegConstant("UseDefineStart", 4);
		L.RegVar("badWordMask", get_badWordMask, set_badWordMask);
		L.RegVar("sceneName", get_sceneName, set_sceneName);
		L.RegVar("langDir", get_langDir, null);
		L.RegVar("langName", get_langName, null);
		L.RegVar("langTypeName", get_langTypeName, null);
		L.RegVar("initFromAssetBundle", get_initFromAssetBundle, null);
		L.RegVar("initFromResources", get_initFromResources, null);
		L.RegVar("langFileNames", get_langFileNames, null);
		L.RegVar("badWordFileName", get_badWordFileName, null);
		L.RegVar("initializeAndNoError", get_initializeAndNoError, null);
		L.RegVar("initialize", get_initialize, null);
		L.RegVar("error", get_error, null);
		L.EndStaticLibs();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _M_RichTextTransHyper(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String o = AlralioLocalization.RichTextTransHyper(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _M_RichTextTrans(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String o = AlralioLocalization.RichTextTrans(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _M_LineTrim(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String o = AlralioLocalization.LineTrim(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _M_SelfRefTrans(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String o = AlralioLocalization.SelfRefTrans(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _M_InlineIconTrans(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String o = AlralioLocalization.InlineIconTrans(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _M_Get(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String o = AlralioLocalization.Get(arg0);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 2)
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				System.String o = AlralioLocalization.Get(arg0, arg1);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 3)
			{
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				System.String arg2 = ToLua.CheckString(L, 3);
				System.String o = AlralioLocalization.Get(arg0, arg1, arg2);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: AlralioLocalization.Get");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _M_GetEmptyIfNull(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.String arg2 = ToLua.CheckString(L, 3);
			System.String o = AlralioLocalization.GetEmptyIfNull(arg0, arg1, arg2);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _M_GetUI(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String o = AlralioLocalization.GetUI(arg0);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 2)
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				System.String o = AlralioLocalization.GetUI(arg0, arg1);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: AlralioLocalization.GetUI");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _M_GetCore(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.String o = AlralioLocalization.GetCore(arg0, arg1);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _M_GetScene(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String o = AlralioLocalization.GetScene(arg0);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 2)
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				System.String o = AlralioLocalization.GetScene(arg0, arg1);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: AlralioLocalization.GetScene");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _M_FormatSceneType(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Object[] objs2 = ToLua.ToParamsObject(L, 3, count - 2);
			System.String o = AlralioLocalization.FormatSceneType(arg0, arg1, objs2);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _M_FormatScene(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.Object[] objs1 = ToLua.ToParamsObject(L, 2, count - 1);
			System.String o = AlralioLocalization.FormatScene(arg0, objs1);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _M_FormatUIType(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Object[] objs2 = ToLua.ToParamsObject(L, 3, count - 2);
			System.String o = AlralioLocalization.FormatUIType(arg0, arg1, objs2);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _M_FormatUI(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.Object[] objs1 = ToLua.ToParamsObject(L, 2, count - 1);
			System.String o = AlralioLocalization.FormatUI(arg0, objs1);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _M_FormatCore(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Object[] objs2 = ToLua.ToParamsObject(L, 3, count - 2);
			System.String o = AlralioLocalization.FormatCore(arg0, arg1, objs2);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _M_Format(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 4 && TypeChecker.CheckTypes<int, string, string, Dictionary<string, string>>(L, 1))
			{
				System.Int32 arg0 = (int)LuaDLL.lua_tonumber(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				System.Collections.Generic.Dictionary<System.String,System.String> arg3 = (System.Collections.Generic.Dictionary<System.String,System.String>)ToLua.ToObject(L, 4);
				System.String o = AlralioLocalization.Format(arg0, arg1, arg2, arg3);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<int, string, string, System.Xml.XmlAttributeCollection>(L, 1))
			{
				System.Int32 arg0 = (int)LuaDLL.lua_tonumber(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				System.Xml.XmlAttributeCollection arg3 = (System.Xml.XmlAttributeCollection)ToLua.ToObject(L, 4);
				System.String o = AlralioLocalization.Format(arg0, arg1, arg2, arg3);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (TypeChecker.CheckTypes<int, string, string>(L, 1) && TypeChecker.CheckParamsType<object>(L, 4, count - 3))
			{
				System.Int32 arg0 = (int)LuaDLL.lua_tonumber(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				System.Object[] arg3 = ToLua.ToParamsObject(L, 4, count - 3);
				System.String o = AlralioLocalization.Format(arg0, arg1, arg2, arg3);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (TypeChecker.CheckTypes<string, string>(L, 1) && TypeChecker.CheckParamsType<object>(L, 3, count - 2))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.Object[] arg2 = ToLua.ToParamsObject(L, 3, count - 2);
				System.String o = AlralioLocalization.Format(arg0, arg1, arg2);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (TypeChecker.CheckTypes<string>(L, 1) && TypeChecker.CheckParamsType<object>(L, 2, count - 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.Object[] arg1 = ToLua.ToParamsObject(L, 2, count - 1);
				System.String o = AlralioLocalization.Format(arg0, arg1);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: AlralioLocalization.Format");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _M_FormatType(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Object[] objs2 = ToLua.ToParamsObject(L, 3, count - 2);
			System.String o = AlralioLocalization.FormatType(arg0, arg1, objs2);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _M_FormatGainedAttr(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.String arg2 = ToLua.CheckString(L, 3);
			System.Collections.Generic.Dictionary<System.String,System.String> arg3 = (System.Collections.Generic.Dictionary<System.String,System.String>)ToLua.CheckObject(L, 4, typeof(System.Collections.Generic.Dictionary<System.String,System.String>));
			System.String o = AlralioLocalization.FormatGainedAttr(arg0, arg1, arg2, arg3);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _M_GetFormatGainedAttrFmt(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.String arg2 = ToLua.CheckString(L, 3);
			System.Collections.Generic.Dictionary<System.String,System.String> o = AlralioLocalization.GetFormatGainedAttrFmt(arg0, arg1, arg2);
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _M_InitEnv(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				AlralioLocalization.InitEnv();
				return 0;
			}
			else if (count == 1)
			{
				System.String[] arg0 = ToLua.CheckStringArray(L, 1);
				AlralioLocalization.InitEnv(arg0);
				return 0;
			}
			else if (count == 2)
			{
				System.String[] arg0 = ToLua.CheckStringArray(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				AlralioLocalization.InitEnv(arg0, arg1);
				return 0;
			}
			else if (count == 3)
			{
				System.String[] arg0 = ToLua.CheckStringArray(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				System.String arg2 = ToLua.CheckString(L, 3);
				AlralioLocalization.InitEnv(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4)
			{
				System.String[] arg0 = ToLua.CheckStringArray(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				System.String arg2 = ToLua.CheckString(L, 3);
				UnityEngine.SystemLanguage arg3 = (UnityEngine.SystemLanguage)ToLua.CheckObject(L, 4, typeof(UnityEngine.SystemLanguage));
				AlralioLocalization.InitEnv(arg0, arg1, arg2, arg3);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: AlralioLocalization.InitEnv");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _M_LoadFromResources(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			AlralioLocalization.LoadFromResources();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _M_LoadFromURAssetBundle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			AlralioAssetBundleInfo o = AlralioLocalization.LoadFromURAssetBundle();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _M_SetInlineIconConfig(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			IAlralioConfigInlineIcon arg0 = (IAlralioConfigInlineIcon)ToLua.CheckObject<IAlralioConfigInlineIcon>(L, 1);
			AlralioLocalization.SetInlineIconConfig(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_badWordMask(IntPtr L)
	{
		try
		{
			ToLua.PushObject(L, AlralioLocalization.badWordMask);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_sceneName(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, AlralioLocalization.sceneName);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_langDir(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, AlralioLocalization.langDir);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_langName(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, AlralioLocalization.langName);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_langTypeName(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, AlralioLocalization.langTypeName);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_initFromAssetBundle(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushboolean(L, AlralioLocalization.initFromAssetBundle);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_initFromResources(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushboolean(L, AlralioLocalization.initFromResources);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_langFileNames(IntPtr L)
	{
		try
		{
			ToLua.PushSealed(L, AlralioLocalization.langFileNames);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_badWordFileName(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, AlralioLocalization.badWordFileName);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_initializeAndNoError(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushboolean(L, AlralioLocalization.initializeAndNoError);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_initialize(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushboolean(L, AlralioLocalization.initialize);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_error(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushboolean(L, AlralioLocalization.error);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_badWordMask(IntPtr L)
	{
		try
		{
			AlralioBadWordMask arg0 = (AlralioBadWordMask)ToLua.CheckObject<AlralioBadWordMask>(L, 2);
			AlralioLocalization.badWordMask = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_sceneName(IntPtr L)
	{
		try
		{
			System.String arg0 = ToLua.CheckString(L, 2);
			AlralioLocalization.sceneName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
