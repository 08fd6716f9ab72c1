/// <summary>
/// Gives Lua access to BulletManager, which is used here through static members only: Init, three
/// creation functions, Free and the m_BulletNode field. Each creation callback reads a string
/// followed by positions, a Unit and attack data, then calls the matching static method. It pushes
/// back the result: an IBullet for CreateBullet and CreateAOE, and a GameObject for
/// CreateUnmanaged. Free takes a GameObject. A zero-argument New also builds an instance, although
/// every other callback here works on the type's static members.
/// </summary>
public class BulletManagerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(BulletManager), typeof(System.Object));
		L.RegFunction("Free", Free);
		L.RegFunction("Init", Init);
		L.RegFunction("CreateBullet", CreateBullet);
		L.RegFunction("CreateAOE", CreateAOE);
		L.RegFunction("CreateUnmanaged", CreateUnmanaged);
		L.RegFunction("New", _CreateBulletManager);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// m_BulletNode is a static field, so its accessors read and write
		// BulletManager.m_BulletNode directly, with no instance involved.
		L.RegVar("m_BulletNode", get_m_BulletNode, set_m_BulletNode);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateBulletManager(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments on the stack; only the empty call
			// BulletManager.New() is accepted, and any other count raises a Lua error through
			// luaL_throw.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				BulletManager obj = new BulletManager();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: BulletManager.New");
			}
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
			// The non-generic CheckObject checks the value at index 1 against typeof(GameObject)
			// before the cast.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			BulletManager.Free(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Init(System.IntPtr L)
	{
		try
		{
			// Init takes no arguments, so a call that passes any value is rejected by this count
			// check.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			BulletManager.Init();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int CreateBullet(System.IntPtr L)
	{
		try
		{
			// The argument order here is string, two Vector3 values, Unit, AttackInfo. CreateAOE
			// puts AttackInfo before Unit, so the two orders must not be mixed up when moving a
			// call from one function to the other.
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 arg2 = LuaInterface.ToLua.ToVector3(L, 3);
			Unit arg3 = (Unit)LuaInterface.ToLua.CheckObject<Unit>(L, 4);
			AttackInfo arg4 = (AttackInfo)LuaInterface.ToLua.CheckObject<AttackInfo>(L, 5);
			IBullet o = BulletManager.CreateBullet(arg0, arg1, arg2, arg3, arg4);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int CreateAOE(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 6);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
			AttackInfo arg2 = (AttackInfo)LuaInterface.ToLua.CheckObject<AttackInfo>(L, 3);
			Unit arg3 = (Unit)LuaInterface.ToLua.CheckObject<Unit>(L, 4);
			// Both trailing ints come from doubles truncated toward zero, so 1.8 becomes 1 and
			// -0.5 becomes 0.
			int arg4 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			int arg5 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
			IBullet o = BulletManager.CreateAOE(arg0, arg1, arg2, arg3, arg4, arg5);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int CreateUnmanaged(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			string arg0 = LuaInterface.ToLua.CheckString(L, 1);
			Unit arg1 = (Unit)LuaInterface.ToLua.CheckObject<Unit>(L, 2);
			UnityEngine.GameObject o = BulletManager.CreateUnmanaged(arg0, arg1);
			// GameObject is a sealed class, so PushSealed can push it without looking for a more
			// derived runtime type, unlike the IBullet results pushed with PushObject.
			LuaInterface.ToLua.PushSealed(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_BulletNode(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.PushSealed(L, BulletManager.m_BulletNode);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_BulletNode(System.IntPtr L)
	{
		try
		{
			// The new value is taken from index 2, and index 1 is never read, since the field is
			// static and needs no instance.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			BulletManager.m_BulletNode = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
