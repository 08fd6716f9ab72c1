/*
 * Exposes Missile to Lua as a subclass of Bullet. Register builds the class table once per
 * LuaState and binds three methods, equality, tostring and five read-write fields to the static
 * callbacks below. Each callback reads its arguments from the Lua stack by position, with the
 * Missile itself always at index 1. It then forwards to the Missile member, pushes any result and
 * returns how many values it pushed. Any C# exception is turned into a Lua error rather than
 * crossing the native boundary.
 */
using System;
using LuaInterface;

public class MissileWrap
{
	/// <summary>
	/// Delegates are held in static fields so they stay reachable after being handed to native Lua;
	/// a delegate reclaimed by the garbage collector would leave Lua calling a dangling function
	/// pointer.
	/// </summary>
	static LuaCSFunction _m0;
	static LuaCSFunction _m1;
	static LuaCSFunction _m2;
	static LuaCSFunction op_Equality0;
	static LuaCSFunction op_ToString0;
	static LuaCSFunction _g_get_destTarget;
	static LuaCSFunction _g_get_largeDestOffset;
	static LuaCSFunction _g_get_flame;
	static LuaCSFunction _g_get_channel;
	static LuaCSFunction _g_get_missileType;
	static LuaCSFunction _s_set_destTarget;
	static LuaCSFunction _s_set_largeDestOffset;
	static LuaCSFunction _s_set_flame;
	static LuaCSFunction _s_set_channel;
	static LuaCSFunction _s_set_missileType;

	public static void Register(LuaState L)
	{
		// The second type makes Bullet the base, so names not found on Missile's table are looked
		// up on Bullet's.
		L.BeginClass(typeof(Missile), typeof(Bullet));
		_m0 = OnNew;
		_m1 = OnInit;
		_m2 = FindTarget;
		op_Equality0 = op_Equality;
		op_ToString0 = LuaInterface.ToLua.op_ToString;
		_g_get_destTarget = get_destTarget;
		_g_get_largeDestOffset = get_largeDestOffset;
		_g_get_flame = get_flame;
		_g_get_channel = get_channel;
		_g_get_missileType = get_missileType;
		_s_set_destTarget = set_destTarget;
		_s_set_largeDestOffset = set_largeDestOffset;
		_s_set_flame = set_flame;
		_s_set_channel = set_channel;
		_s_set_missileType = set_missileType;
		L.RegFunction("OnNew", _m0);
		L.RegFunction("OnInit", _m1);
		L.RegFunction("FindTarget", _m2);
		L.RegFunction("__eq", op_Equality0);
		L.RegFunction("__tostring", op_ToString0);
		L.RegVar("destTarget", _g_get_destTarget, _s_set_destTarget);
		L.RegVar("largeDestOffset", _g_get_largeDestOffset, _s_set_largeDestOffset);
		L.RegVar("flame", _g_get_flame, _s_set_flame);
		L.RegVar("channel", _g_get_channel, _s_set_channel);
		L.RegVar("missileType", _g_get_missileType, _s_set_missileType);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets an ahead-of-time compiled build expose this static method as a native
	/// callback; the same holds for every callback below.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnNew(IntPtr L)
	{
		try
		{
			// A count other than four raises a Lua error before any argument is read; the Missile
			// is argument 1, so a script call obj:OnNew(model, info, n) passes exactly four.
			ToLua.CheckArgsCount(L, 4);
			Missile obj = (Missile)ToLua.CheckObject(L, 1, typeof(Missile));
			Model arg0 = (Model)ToLua.CheckObject(L, 2, typeof(Model));
			InfoBullet arg1 = (InfoBullet)ToLua.CheckObject(L, 3, typeof(InfoBullet));
			// The number is truncated toward zero, so 3.9 becomes 3 and -1.5 becomes -1.
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
			obj.OnNew(arg0, arg1, arg2);
			// Returning 0 tells Lua the call yields no values.
			return 0;
		}
		catch (Exception e)
		{
			// Converts the exception into a Lua error so it unwinds through Lua rather than
			// through native frames.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnInit(IntPtr L)
	{
		try
		{
			// Six slots are expected: the Missile, two vectors, a Unit, an integer and an
			// AttackInfo, in that order.
			ToLua.CheckArgsCount(L, 6);
			Missile obj = (Missile)ToLua.CheckObject(L, 1, typeof(Missile));
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 3);
			Unit arg2 = (Unit)ToLua.CheckObject(L, 4, typeof(Unit));
			int arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
			AttackInfo arg4 = (AttackInfo)ToLua.CheckObject(L, 6, typeof(AttackInfo));
			obj.OnInit(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int FindTarget(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Missile obj = (Missile)ToLua.CheckObject(L, 1, typeof(Missile));
			obj.FindTarget();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Uses Unity's overloaded == rather than plain reference equality, so a destroyed
			// object compares equal to null.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			// One boolean result, hence the return of 1.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_destTarget(IntPtr L)
	{
		// o is declared outside the try so the catch can see whether the receiver was nil and
		// report the indexing message instead of a bare cast error.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// A value at index 1 that is not a Missile makes this cast throw, and the catch turns
			// that into a Lua error.
			Missile obj = (Missile)o;
			Unit ret = obj.destTarget;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index destTarget on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_largeDestOffset(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Missile obj = (Missile)o;
			UnityEngine.Vector3 ret = obj.largeDestOffset;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index largeDestOffset on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_flame(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Missile obj = (Missile)o;
			FlameCtrl ret = obj.flame;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index flame on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_channel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Missile obj = (Missile)o;
			int ret = obj.channel;
			// Pushed as a Lua integer, not a float, matching the int field.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index channel on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_missileType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Missile obj = (Missile)o;
			MissileType ret = obj.missileType;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index missileType on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_destTarget(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Missile obj = (Missile)o;
			// The new value is type-checked before the field changes, so a wrong type leaves
			// destTarget as it was.
			Unit arg0 = (Unit)ToLua.CheckObject(L, 2, typeof(Unit));
			obj.destTarget = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index destTarget on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_largeDestOffset(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Missile obj = (Missile)o;
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			obj.largeDestOffset = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index largeDestOffset on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_flame(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Missile obj = (Missile)o;
			FlameCtrl arg0 = (FlameCtrl)ToLua.CheckObject(L, 2, typeof(FlameCtrl));
			obj.flame = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index flame on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_channel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Missile obj = (Missile)o;
			// The same truncation as in OnNew applies: setting channel to 2.7 stores 2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.channel = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index channel on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_missileType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Missile obj = (Missile)o;
			// CheckObject requires a MissileType value at slot 2, so the argument has to be one of
			// that enum's values as ToLua pushes them.
			MissileType arg0 = (MissileType)ToLua.CheckObject(L, 2, typeof(MissileType));
			obj.missileType = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index missileType on a nil value");
		}
	}
}
