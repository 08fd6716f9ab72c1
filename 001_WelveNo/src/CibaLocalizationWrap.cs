/*
 * Exposes the static CibaLocalization class to Lua as a static library of the same name. Register
 * adds each function, constant and variable, and every callback below reads its arguments from the
 * Lua stack, calls the matching C# member and pushes what it returns. A callback's int result is
 * the number of values it pushed: 1 for a result, 0 for a void call or a setter. Overloaded
 * members choose the C# overload by argument count, and Format also by argument types. Exceptions
 * raised while checking or calling are caught and handed to toluaL_exception, so they reach Lua as
 * errors.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public class CibaLocalizationWrap
{
	/// <summary>
	/// Must run on the LuaState before any Lua code reads CibaLocalization. Every RegFunction,
	/// RegConstant and RegVar between BeginStaticLibs and EndStaticLibs goes into that one library
	/// table, so EndStaticLibs has to come last.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("CibaLocalization");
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
		// Lua reads these as plain numbers, Common 0 through UseDefineStart 4. They are literals
		// here, not read from C#, so a change on the C# side does not reach Lua.
		L.RegConstant("Common", 0);
		L.RegConstant("UI", 1);
		L.RegConstant("Core", 2);
		L.RegConstant("Scene", 3);
		L.RegConstant("UseDefineStart", 4);
		// Only badWordMask and sceneName get a setter. Every other variable passes null, so Lua
		// can read it but has no setter to assign through.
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

	/// <summary>
	/// The attribute lets the static method be called back from native Lua code on ahead-of-time
	/// platforms such as IL2CPP. Every callback here carries it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _M_RichTextTransHyper(IntPtr L)
	{
		try
		{
			// Raises a Lua error unless exactly one argument was passed. CheckString then raises
			// one if position 1 cannot be read as a string.
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String o = CibaLocalization.RichTextTransHyper(arg0);
			LuaDLL.lua_pushstring(L, o);
			// Tells Lua that one value, the returned string, was pushed.
			return 1;
		}
		catch (Exception e)
		{
			// Turns the C# exception into a Lua error instead of letting it unwind through the
			// native Lua call. Every callback below ends the same way.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _M_RichTextTrans(IntPtr L)
	{
		try
		{
			// RichTextTrans, LineTrim, SelfRefTrans and InlineIconTrans all follow the
			// RichTextTransHyper pattern: exactly one string in, one string pushed back.
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String o = CibaLocalization.RichTextTrans(arg0);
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
			System.String o = CibaLocalization.LineTrim(arg0);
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
			System.String o = CibaLocalization.SelfRefTrans(arg0);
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
			System.String o = CibaLocalization.InlineIconTrans(arg0);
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
			// lua_gettop gives the number of arguments, and that picks the overload. One calls Get
			// with a string, two calls Get with two strings, and three calls Get with a leading
			// integer.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String o = CibaLocalization.Get(arg0);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 2)
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				System.String o = CibaLocalization.Get(arg0, arg1);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 3)
			{
				// luaL_checknumber yields a double that the cast truncates toward zero, so 2.9
				// becomes 2 and -2.9 becomes -2. A value that is not a number raises a Lua error.
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				System.String arg2 = ToLua.CheckString(L, 3);
				System.String o = CibaLocalization.Get(arg0, arg1, arg2);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else
			{
				// Zero arguments, or four or more, match no overload and raise a Lua error naming
				// the method.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CibaLocalization.Get");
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
			// Unlike Get, this accepts only the three-argument form. Any other count raises an
			// error.
			ToLua.CheckArgsCount(L, 3);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.String arg2 = ToLua.CheckString(L, 3);
			System.String o = CibaLocalization.GetEmptyIfNull(arg0, arg1, arg2);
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

			// GetUI takes one or two strings, and GetScene below picks between the same two
			// shapes.
			if (count == 1)
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String o = CibaLocalization.GetUI(arg0);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 2)
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				System.String o = CibaLocalization.GetUI(arg0, arg1);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CibaLocalization.GetUI");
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
			// Exactly two strings. The one-argument form that GetUI and GetScene accept is not
			// offered here.
			ToLua.CheckArgsCount(L, 2);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.String o = CibaLocalization.GetCore(arg0, arg1);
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
				System.String o = CibaLocalization.GetScene(arg0);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 2)
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				System.String o = CibaLocalization.GetScene(arg0, arg1);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CibaLocalization.GetScene");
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
			// There is no count check. Positions 1 and 2 must be strings, and the remaining count
			// - 2 values, of any type, are gathered for the C# params array; for example, five
			// arguments give three values.
			int count = LuaDLL.lua_gettop(L);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Object[] objs2 = ToLua.ToParamsObject(L, 3, count - 2);
			System.String o = CibaLocalization.FormatSceneType(arg0, arg1, objs2);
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
			// Only position 1 is fixed here, so the count - 1 trailing values are gathered
			// starting at position 2.
			System.Object[] objs1 = ToLua.ToParamsObject(L, 2, count - 1);
			System.String o = CibaLocalization.FormatScene(arg0, objs1);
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
			// FormatUIType, FormatCore and FormatType share FormatSceneType's shape: two strings,
			// then any values.
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Object[] objs2 = ToLua.ToParamsObject(L, 3, count - 2);
			System.String o = CibaLocalization.FormatUIType(arg0, arg1, objs2);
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
			// Same shape as FormatScene: one string, then any values.
			System.Object[] objs1 = ToLua.ToParamsObject(L, 2, count - 1);
			System.String o = CibaLocalization.FormatUI(arg0, objs1);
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
			System.String o = CibaLocalization.FormatCore(arg0, arg1, objs2);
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
			// Overloads are tried in order, and the first whose types match wins. The two
			// four-argument forms, with a Dictionary or an XmlAttributeCollection at position 4,
			// come first because the params forms accept any type there and would otherwise take
			// such a call.
			int count = LuaDLL.lua_gettop(L);

			if (count == 4 && TypeChecker.CheckTypes<int, string, string, Dictionary<string, string>>(L, 1))
			{
				// The type checks above have already passed, so the unchecked lua_tonumber,
				// ToString and ToObject reads are used. The number is still truncated to int.
				System.Int32 arg0 = (int)LuaDLL.lua_tonumber(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				System.Collections.Generic.Dictionary<System.String,System.String> arg3 = (System.Collections.Generic.Dictionary<System.String,System.String>)ToLua.ToObject(L, 4);
				System.String o = CibaLocalization.Format(arg0, arg1, arg2, arg3);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<int, string, string, System.Xml.XmlAttributeCollection>(L, 1))
			{
				System.Int32 arg0 = (int)LuaDLL.lua_tonumber(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				// Reached only when position 4 holds an XmlAttributeCollection rather than a
				// Dictionary.
				System.Xml.XmlAttributeCollection arg3 = (System.Xml.XmlAttributeCollection)ToLua.ToObject(L, 4);
				System.String o = CibaLocalization.Format(arg0, arg1, arg2, arg3);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (TypeChecker.CheckTypes<int, string, string>(L, 1) && TypeChecker.CheckParamsType<object>(L, 4, count - 3))
			{
				System.Int32 arg0 = (int)LuaDLL.lua_tonumber(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				System.Object[] arg3 = ToLua.ToParamsObject(L, 4, count - 3);
				System.String o = CibaLocalization.Format(arg0, arg1, arg2, arg3);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (TypeChecker.CheckTypes<string, string>(L, 1) && TypeChecker.CheckParamsType<object>(L, 3, count - 2))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.Object[] arg2 = ToLua.ToParamsObject(L, 3, count - 2);
				System.String o = CibaLocalization.Format(arg0, arg1, arg2);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (TypeChecker.CheckTypes<string>(L, 1) && TypeChecker.CheckParamsType<object>(L, 2, count - 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.Object[] arg1 = ToLua.ToParamsObject(L, 2, count - 1);
				System.String o = CibaLocalization.Format(arg0, arg1);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else
			{
				// Reached when no branch's types match.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CibaLocalization.Format");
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
			System.String o = CibaLocalization.FormatType(arg0, arg1, objs2);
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
			// Exactly four arguments. Position 4 must hold a C# Dictionary<string, string> object,
			// checked against that type.
			ToLua.CheckArgsCount(L, 4);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.String arg2 = ToLua.CheckString(L, 3);
			System.Collections.Generic.Dictionary<System.String,System.String> arg3 = (System.Collections.Generic.Dictionary<System.String,System.String>)ToLua.CheckObject(L, 4, typeof(System.Collections.Generic.Dictionary<System.String,System.String>));
			System.String o = CibaLocalization.FormatGainedAttr(arg0, arg1, arg2, arg3);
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
			// Takes the same three values as GetEmptyIfNull but returns a dictionary instead of a
			// string.
			ToLua.CheckArgsCount(L, 3);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.String arg2 = ToLua.CheckString(L, 3);
			System.Collections.Generic.Dictionary<System.String,System.String> o = CibaLocalization.GetFormatGainedAttrFmt(arg0, arg1, arg2);
			// Pushes the returned Dictionary to Lua as a C# object rather than a Lua table, so Lua
			// can pass it back as the fourth argument of FormatGainedAttr or Format.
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
			// Each extra argument selects the next longer overload: none, a string array, then one
			// and then two more strings, then a SystemLanguage. None of these calls pushes a
			// value, so each returns 0.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				CibaLocalization.InitEnv();
				return 0;
			}
			else if (count == 1)
			{
				// Position 1 must be something CheckStringArray can read as a string array.
				System.String[] arg0 = ToLua.CheckStringArray(L, 1);
				CibaLocalization.InitEnv(arg0);
				return 0;
			}
			else if (count == 2)
			{
				System.String[] arg0 = ToLua.CheckStringArray(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				CibaLocalization.InitEnv(arg0, arg1);
				return 0;
			}
			else if (count == 3)
			{
				System.String[] arg0 = ToLua.CheckStringArray(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				System.String arg2 = ToLua.CheckString(L, 3);
				CibaLocalization.InitEnv(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4)
			{
				System.String[] arg0 = ToLua.CheckStringArray(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				System.String arg2 = ToLua.CheckString(L, 3);
				// Position 4 must be a UnityEngine.SystemLanguage enum value.
				UnityEngine.SystemLanguage arg3 = (UnityEngine.SystemLanguage)ToLua.CheckObject(L, 4, typeof(UnityEngine.SystemLanguage));
				CibaLocalization.InitEnv(arg0, arg1, arg2, arg3);
				return 0;
			}
			else
			{
				// Five or more arguments raise an error.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CibaLocalization.InitEnv");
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
			// Any argument at all raises a Lua error; the call only triggers the load.
			ToLua.CheckArgsCount(L, 0);
			CibaLocalization.LoadFromResources();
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
			CibaAssetBundleInfo o = CibaLocalization.LoadFromURAssetBundle();
			// The returned CibaAssetBundleInfo goes to Lua as an object. LoadFromResources, being
			// void, pushes nothing instead.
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
			// Position 1 must be an object implementing ICibaConfigInlineIcon.
			ICibaConfigInlineIcon arg0 = (ICibaConfigInlineIcon)ToLua.CheckObject<ICibaConfigInlineIcon>(L, 1);
			CibaLocalization.SetInlineIconConfig(arg0);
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
			// Getters take nothing from the stack and read the static member on each access, so
			// Lua sees the value current at that moment rather than one fixed at registration.
			ToLua.PushObject(L, CibaLocalization.badWordMask);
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
			// Strings go through lua_pushstring and the flags through lua_pushboolean as plain Lua
			// values. badWordMask and langFileNames instead go through PushObject and PushSealed
			// as C# objects.
			LuaDLL.lua_pushstring(L, CibaLocalization.sceneName);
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
			LuaDLL.lua_pushstring(L, CibaLocalization.langDir);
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
			LuaDLL.lua_pushstring(L, CibaLocalization.langName);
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
			LuaDLL.lua_pushstring(L, CibaLocalization.langTypeName);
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
			LuaDLL.lua_pushboolean(L, CibaLocalization.initFromAssetBundle);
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
			LuaDLL.lua_pushboolean(L, CibaLocalization.initFromResources);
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
			ToLua.PushSealed(L, CibaLocalization.langFileNames);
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
			LuaDLL.lua_pushstring(L, CibaLocalization.badWordFileName);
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
			LuaDLL.lua_pushboolean(L, CibaLocalization.initializeAndNoError);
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
			LuaDLL.lua_pushboolean(L, CibaLocalization.initialize);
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
			LuaDLL.lua_pushboolean(L, CibaLocalization.error);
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
			// The assigned value is read from position 2, and position 1 is not read. It must be a
			// CibaBadWordMask object; otherwise a Lua error is raised before the assignment, and
			// the field keeps its old value.
			CibaBadWordMask arg0 = (CibaBadWordMask)ToLua.CheckObject<CibaBadWordMask>(L, 2);
			CibaLocalization.badWordMask = arg0;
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
			// Assigns straight to the static sceneName, which get_sceneName then returns. If
			// CheckString raises, sceneName is left unchanged.
			CibaLocalization.sceneName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
