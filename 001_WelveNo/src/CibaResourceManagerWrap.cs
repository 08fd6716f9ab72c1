/// <summary>
/// Exposes CibaResourceManager to Lua through the tolua binding. Register opens a class table,
/// binds each static callback below under a Lua name, then closes the table. Each callback reads
/// its arguments from the calling Lua stack and picks an overload by argument count. It then pushes
/// the result and returns how many values it pushed. Every callback catches managed exceptions and
/// turns them into Lua errors with toluaL_exception, so none escapes into native code. The cached
/// delegate fields are shared by all Register calls, and Register must run before Lua code uses
/// these names.
/// </summary>
public class CibaResourceManagerWrap
{
	/// <summary>
	/// Cached delegates are reused on every Register call and stay referenced by these static
	/// fields, so a delegate handed to native code as a function pointer is not collected while Lua
	/// can still call it.
	/// </summary>
	private static LuaInterface.LuaCSFunction createResourcesFunc;
	private static LuaInterface.LuaCSFunction createUpdatableFunc;
	private static LuaInterface.LuaCSFunction loadTextFunc;
	private static LuaInterface.LuaCSFunction loadXmlDocFunc;
	private static LuaInterface.LuaCSFunction loadAllXmlDocFunc;
	private static LuaInterface.LuaCSFunction loadAssetBundleManualFunc;
	private static LuaInterface.LuaCSFunction unloadAssetBundleManualFunc;
	private static LuaInterface.LuaCSFunction clearMemoryFunc;
	private static LuaInterface.LuaCSFunction opEqualityFunc;
	private static LuaInterface.LuaCSFunction opToStringFunc;
	private static LuaInterface.LuaCSFunction getAbLoaderFunc;
	private static LuaInterface.LuaCSFunction setAbLoaderFunc;
	private static LuaInterface.LuaCSFunction getInstanceFunc;

	public static void Register(LuaInterface.LuaState L)
	{
		// Declaring UnityEngine.MonoBehaviour as the base type ties this Lua class to the one
		// registered for MonoBehaviour.
		L.BeginClass(typeof(CibaResourceManager), typeof(UnityEngine.MonoBehaviour), null);
		// Each registration assigns its cache field only when it is still null, so a second
		// Register call reuses the same delegate.
		L.RegFunction("Create_Resources", createResourcesFunc != null ? createResourcesFunc : (createResourcesFunc = Create_Resources));
		L.RegFunction("Create_Updatable", createUpdatableFunc != null ? createUpdatableFunc : (createUpdatableFunc = Create_Updatable));
		L.RegFunction("LoadText", loadTextFunc != null ? loadTextFunc : (loadTextFunc = LoadText));
		L.RegFunction("LoadXmlDoc", loadXmlDocFunc != null ? loadXmlDocFunc : (loadXmlDocFunc = LoadXmlDoc));
		L.RegFunction("LoadAllXmlDoc", loadAllXmlDocFunc != null ? loadAllXmlDocFunc : (loadAllXmlDocFunc = LoadAllXmlDoc));
		L.RegFunction("LoadAssetBundleManual", loadAssetBundleManualFunc != null ? loadAssetBundleManualFunc : (loadAssetBundleManualFunc = LoadAssetBundleManual));
		L.RegFunction("UnloadAssetBundleManual", unloadAssetBundleManualFunc != null ? unloadAssetBundleManualFunc : (unloadAssetBundleManualFunc = UnloadAssetBundleManual));
		L.RegFunction("ClearMemory", clearMemoryFunc != null ? clearMemoryFunc : (clearMemoryFunc = ClearMemory));
		// The __eq metamethod goes to op_Equality, which uses UnityEngine.Object's overloaded
		// equality rather than reference identity.
		L.RegFunction("__eq", opEqualityFunc != null ? opEqualityFunc : (opEqualityFunc = op_Equality));
		L.RegFunction("__tostring", opToStringFunc != null ? opToStringFunc : (opToStringFunc = LuaInterface.ToLua.op_ToString));
		// abLoader is readable and writable from Lua, with separate getter and setter callbacks.
		L.RegVar("abLoader", getAbLoaderFunc != null ? getAbLoaderFunc : (getAbLoaderFunc = get_abLoader), setAbLoaderFunc != null ? setAbLoaderFunc : (setAbLoaderFunc = set_abLoader));
		// The setter is null, so instance is read-only from Lua.
		L.RegVar("instance", getInstanceFunc != null ? getInstanceFunc : (getInstanceFunc = get_instance), null);
		// EndClass closes the table opened by BeginClass, so every registration must sit between
		// the two calls.
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Create_Resources(System.IntPtr L)
	{
		try
		{
			// The count is the number of values on the stack, which picks the overload:
			// Create_Resources() gives 0 and passes null, Create_Resources(go) gives 1.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				CibaResourceManager o = CibaResourceManager.Create_Resources(null);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 1)
			{
				// CheckObject raises a Lua error if argument 1 cannot be converted to GameObject.
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				CibaResourceManager o = CibaResourceManager.Create_Resources(arg0);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			// Any other count, such as two arguments, raises this error instead of calling the
			// method.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: CibaResourceManager.Create_Resources");
		}
		catch (System.Exception e)
		{
			// Turns the managed exception into a Lua error so it does not unwind through native
			// frames.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Create_Updatable(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Same dispatch as Create_Resources: no argument passes null, and one argument must be
			// a GameObject.
			if (count == 0)
			{
				CibaResourceManager o = CibaResourceManager.Create_Updatable(null);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 1)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				CibaResourceManager o = CibaResourceManager.Create_Updatable(arg0);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: CibaResourceManager.Create_Updatable");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int LoadText(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// The count includes the instance itself, so obj:LoadText("a", "b") gives 3. Missing
			// trailing arguments default to string.Empty and true.
			if (count == 3)
			{
				CibaResourceManager obj = (CibaResourceManager)LuaInterface.ToLua.CheckObject<CibaResourceManager>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				System.String o = obj.LoadText(arg0, arg1, string.Empty, true);
				// The returned string is pushed as a Lua string.
				LuaInterface.LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 4)
			{
				CibaResourceManager obj = (CibaResourceManager)LuaInterface.ToLua.CheckObject<CibaResourceManager>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				System.String arg2 = LuaInterface.ToLua.CheckString(L, 4);
				System.String o = obj.LoadText(arg0, arg1, arg2, true);
				LuaInterface.LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 5)
			{
				CibaResourceManager obj = (CibaResourceManager)LuaInterface.ToLua.CheckObject<CibaResourceManager>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				System.String arg2 = LuaInterface.ToLua.CheckString(L, 4);
				// With five values the fifth must be a Lua boolean. luaL_checkboolean errors
				// otherwise, and no truthiness conversion happens.
				System.Boolean arg3 = LuaInterface.LuaDLL.luaL_checkboolean(L, 5);
				System.String o = obj.LoadText(arg0, arg1, arg2, arg3);
				LuaInterface.LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: CibaResourceManager.LoadText");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int LoadXmlDoc(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Three values (self plus two strings) call the overload with true in place of the
			// omitted boolean.
			if (count == 3)
			{
				CibaResourceManager obj = (CibaResourceManager)LuaInterface.ToLua.CheckObject<CibaResourceManager>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				System.Xml.XmlDocument o = obj.LoadXmlDoc(arg0, arg1, true);
				// The XmlDocument is pushed as userdata, so Lua works with the managed object and
				// not a converted table.
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4)
			{
				CibaResourceManager obj = (CibaResourceManager)LuaInterface.ToLua.CheckObject<CibaResourceManager>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				System.Boolean arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				System.Xml.XmlDocument o = obj.LoadXmlDoc(arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: CibaResourceManager.LoadXmlDoc");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int LoadAllXmlDoc(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Self plus one string calls LoadAllXmlDoc with the flag defaulted to true.
			if (count == 2)
			{
				CibaResourceManager obj = (CibaResourceManager)LuaInterface.ToLua.CheckObject<CibaResourceManager>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				System.Collections.Generic.Dictionary<string,System.Xml.XmlDocument> o = obj.LoadAllXmlDoc(arg0, true);
				// The result dictionary is pushed with PushSealed, handing Lua the managed
				// Dictionary object.
				LuaInterface.ToLua.PushSealed(L, o);
				return 1;
			}
			else if (count == 3)
			{
				CibaResourceManager obj = (CibaResourceManager)LuaInterface.ToLua.CheckObject<CibaResourceManager>(L, 1);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				System.Boolean arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				System.Collections.Generic.Dictionary<string,System.Xml.XmlDocument> o = obj.LoadAllXmlDoc(arg0, arg1);
				LuaInterface.ToLua.PushSealed(L, o);
				return 1;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: CibaResourceManager.LoadAllXmlDoc");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int LoadAssetBundleManual(System.IntPtr L)
	{
		try
		{
			// Exactly two values are required: the instance and the path string.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CibaResourceManager obj = (CibaResourceManager)LuaInterface.ToLua.CheckObject<CibaResourceManager>(L, 1);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
			CibaAssetBundleInfo o = obj.LoadAssetBundleManual(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int UnloadAssetBundleManual(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CibaResourceManager obj = (CibaResourceManager)LuaInterface.ToLua.CheckObject<CibaResourceManager>(L, 1);
			// The second argument must be CibaAssetBundleInfo userdata. The call returns 0 because
			// nothing is pushed.
			CibaAssetBundleInfo arg0 = (CibaAssetBundleInfo)LuaInterface.ToLua.CheckObject<CibaAssetBundleInfo>(L, 2);
			obj.UnloadAssetBundleManual(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ClearMemory(System.IntPtr L)
	{
		try
		{
			// Only the instance is accepted. Any extra argument makes CheckArgsCount raise an
			// error.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CibaResourceManager obj = (CibaResourceManager)LuaInterface.ToLua.CheckObject<CibaResourceManager>(L, 1);
			obj.ClearMemory();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check. A value that is not a UnityEngine.Object fails the
			// cast, and the catch below turns that into a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// UnityEngine.Object's == is used, so the result follows Unity's equality rules and
			// not plain reference comparison.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_abLoader(System.IntPtr L)
	{
		// o is declared outside the try so the catch can pass it to toluaL_exception together with
		// the nil-index message.
		object o = null;

		try
		{
			// The instance comes from index 1 with no type check. A cast failure or a null
			// instance ends in the catch.
			o = LuaInterface.ToLua.ToObject(L, 1);
			CibaResourceManager obj = (CibaResourceManager)o;
			ICibaAssetBundleLoader ret = obj.abLoader;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index abLoader on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_instance(System.IntPtr L)
	{
		try
		{
			// Static property: nothing is read from the stack, and the current
			// CibaResourceManager.instance is pushed.
			LuaInterface.ToLua.Push(L, CibaResourceManager.instance);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_abLoader(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			CibaResourceManager obj = (CibaResourceManager)o;
			// The new value at index 2 must convert to ICibaAssetBundleLoader, or CheckObject
			// raises a Lua error.
			ICibaAssetBundleLoader arg0 = (ICibaAssetBundleLoader)LuaInterface.ToLua.CheckObject<ICibaAssetBundleLoader>(L, 2);
			obj.abLoader = arg0;
			// A setter pushes no results, so it returns 0.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index abLoader on a nil value");
		}
	}
}
