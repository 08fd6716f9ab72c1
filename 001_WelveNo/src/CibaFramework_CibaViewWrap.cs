/// <summary>
/// Exposes CibaFramework.CibaView to Lua with its OnMessage method plus Unity-based equality and
/// string metamethods. This lets a script deliver a message object to a view directly. Wrong
/// argument counts or types become Lua errors.
/// </summary>
public class CibaFramework_CibaViewWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(CibaFramework.CibaView), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("OnMessage", new LuaInterface.LuaCSFunction(OnMessage));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnMessage(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CibaFramework.CibaView obj = (CibaFramework.CibaView)LuaInterface.ToLua.CheckObject<CibaFramework.CibaView>(L, 1);
			// Checking against the interface type accepts any wrapped object whose type implements
			// ICibaMessage, and rejects everything else before the view is called.
			CibaFramework.ICibaMessage arg0 = (CibaFramework.ICibaMessage)LuaInterface.ToLua.CheckObject<CibaFramework.ICibaMessage>(L, 2);
			obj.OnMessage(arg0);
			return 0;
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
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// The comparison uses UnityEngine.Object's operator, the same as the manager wrapper's
			// __eq.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
