/// <summary>
/// Registers BulletPenetrate for Lua with Bullet as its base and only two metamethods of its own,
/// == and tostring. Equality goes through UnityEngine.Object's == operator, under which a destroyed
/// object counts as equal to null.
/// </summary>
public class BulletPenetrateWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(BulletPenetrate), typeof(Bullet));
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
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
