/// <summary>
/// Exposes BulletBaseLua to Lua through ToLua: Register declares the type with MonoBehaviour as its
/// base and binds each Lua name to a static callback. Each callback reads its arguments off the Lua
/// stack, with the instance at index 1, checks their count and types, and forwards them to the
/// instance method. It then returns how many values it pushed back. Any C# exception is caught and
/// turned into a Lua error instead of unwinding through the native Lua frames.
/// </summary>
public class BulletBaseLuaWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// The registrations below must stay between BeginClass and EndClass, which bracket the
		// table being filled for this type.
		L.BeginClass(typeof(BulletBaseLua), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("LuaAwake", LuaAwake);
		L.RegFunction("OnNew", OnNew);
		L.RegFunction("OnInit", OnInit);
		L.RegFunction("OnFree", OnFree);
		L.RegFunction("Free", Free);
		// __eq and __tostring are Lua metamethods, so == and tostring applied to this object in
		// Lua reach the callbacks named here.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets the static method be handed to native Lua as a callback under
	/// ahead-of-time compilation; every callback in these files carries it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int LuaAwake(System.IntPtr L)
	{
		try
		{
			// The count of 2 includes the instance itself, so Lua calls obj:LuaAwake(x) with one
			// explicit argument; any other count raises a Lua error.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			BulletBaseLua obj = (BulletBaseLua)LuaInterface.ToLua.CheckObject<BulletBaseLua>(L, 1);
			BulletLuaObject arg0 = (BulletLuaObject)LuaInterface.ToLua.CheckObject<BulletLuaObject>(L, 2);
			obj.LuaAwake(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			// toluaL_exception raises the caught exception as a Lua error, and its return value is
			// passed straight back to Lua.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnNew(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			BulletBaseLua obj = (BulletBaseLua)LuaInterface.ToLua.CheckObject<BulletBaseLua>(L, 1);
			Model arg0 = (Model)LuaInterface.ToLua.CheckObject<Model>(L, 2);
			InfoBullet arg1 = (InfoBullet)LuaInterface.ToLua.CheckObject<InfoBullet>(L, 3);
			// luaL_checknumber yields a double and the cast truncates toward zero, so 3.9 arrives
			// as 3 and -1.5 as -1.
			int arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			obj.OnNew(arg0, arg1, arg2);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnInit(System.IntPtr L)
	{
		try
		{
			// Six slots: the instance, then two Vector3 values, a Unit, an int and an AttackInfo,
			// in the order OnInit takes them.
			LuaInterface.ToLua.CheckArgsCount(L, 6);
			BulletBaseLua obj = (BulletBaseLua)LuaInterface.ToLua.CheckObject<BulletBaseLua>(L, 1);
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
			Unit arg2 = (Unit)LuaInterface.ToLua.CheckObject<Unit>(L, 4);
			int arg3 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			AttackInfo arg4 = (AttackInfo)LuaInterface.ToLua.CheckObject<AttackInfo>(L, 6);
			obj.OnInit(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int OnFree(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			BulletBaseLua obj = (BulletBaseLua)LuaInterface.ToLua.CheckObject<BulletBaseLua>(L, 1);
			obj.OnFree();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Free(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			BulletBaseLua obj = (BulletBaseLua)LuaInterface.ToLua.CheckObject<BulletBaseLua>(L, 1);
			obj.Free();
			return 0;
		}
		catch(System.Exception e)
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
			// ToObject does no type check, so an operand that is not a UnityEngine.Object fails at
			// the cast and surfaces as a Lua error. The comparison uses UnityEngine.Object's ==
			// operator, under which a destroyed object counts as equal to null.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			// Returns 1 because one boolean was pushed; the other callbacks return 0 because they
			// push nothing.
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
