/// <summary>
/// Exposes Laser's GetSpeed, Init and End, plus Lua equality and tostring, to Lua via ToLua.
/// Register binds each Lua name to a static callback. Each callback checks the argument count,
/// reads arguments from the Lua stack by position (index 1 is the Laser itself), and calls the C#
/// method. It then returns how many values it pushed. Any exception is handed to toluaL_exception
/// and raised as a Lua error.
/// </summary>
public class LaserWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Every RegFunction between BeginClass and EndClass attaches to the Laser class table,
		// with MonoBehaviour as its base.
		L.BeginClass(typeof(Laser), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("GetSpeed", new LuaInterface.LuaCSFunction(GetSpeed));
		L.RegFunction("Init", new LuaInterface.LuaCSFunction(Init));
		L.RegFunction("End", new LuaInterface.LuaCSFunction(End));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetSpeed(System.IntPtr L)
	{
		try
		{
			// The count includes the Laser instance as argument one.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Laser obj = (Laser)LuaInterface.ToLua.CheckObject<Laser>(L, 1);
			float o = obj.GetSpeed();
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Init(System.IntPtr L)
	{
		try
		{
			// There are seven slots: the Laser plus Init's six arguments at indices 2 to 7.
			LuaInterface.ToLua.CheckArgsCount(L, 7);
			Laser obj = (Laser)LuaInterface.ToLua.CheckObject<Laser>(L, 1);
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			// The cast truncates the Lua number, so 3.7 becomes 3.
			int arg3 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			UnityEngine.GameObject arg4 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 6, typeof(UnityEngine.GameObject));
			AttackInfo arg5 = (AttackInfo)LuaInterface.ToLua.CheckObject<AttackInfo>(L, 7);
			obj.Init(arg0, arg1, arg2, arg3, arg4, arg5);
			// Zero return values, because nothing was pushed.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int End(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Laser obj = (Laser)LuaInterface.ToLua.CheckObject<Laser>(L, 1);
			obj.End();
			return 0;
		}
		catch (System.Exception e)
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
			// ToObject accepts nil, so Unity's overloaded == decides the result, including a
			// destroyed object equalling nil.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
