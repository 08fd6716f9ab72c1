/*
 * Lets Lua scripts drive the Bullet component. Register binds each Lua name to a static callback,
 * with Bullet declared as a subclass of MonoBehaviour. Every callback follows the same pattern:
 * read its arguments from the Lua stack by position, call a method on the Bullet or get or set one
 * of its fields, push zero or one result, and return how many values it pushed. Any exception
 * thrown along the way is caught and handed to ToLua, which reports it to the script as a Lua
 * error. The callbacks share no state; each works only on the stack it is given.
 */
using System;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Holds only static members; nothing here keeps per-bullet state, so each callback reads every
/// value it needs from the Lua stack.
/// </summary>
public class BulletWrap
{
	/// <summary>
	/// Every RegFunction and RegVar call must sit between BeginClass and EndClass so the names
	/// attach to the Bullet class. Each RegVar pairs a getter with a setter, so all twelve fields
	/// listed here can be written from Lua as well as read.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Bullet), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("OnNew", OnNew);
		L.RegFunction("OnInit", OnInit);
		L.RegFunction("OnFree", OnFree);
		L.RegFunction("Free", Free);
		L.RegFunction("FindTarget", FindTarget);
		L.RegFunction("SelfDestory", SelfDestory);
		// Maps the Lua == metamethod to op_Equality, so comparing two bullets uses Unity object
		// equality instead of userdata identity.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("attackInfo", get_attackInfo, set_attackInfo);
		L.RegVar("direction", get_direction, set_direction);
		L.RegVar("leftDistance", get_leftDistance, set_leftDistance);
		L.RegVar("myUnit", get_myUnit, set_myUnit);
		L.RegVar("playerId", get_playerId, set_playerId);
		L.RegVar("faction", get_faction, set_faction);
		L.RegVar("collided", get_collided, set_collided);
		L.RegVar("speed", get_speed, set_speed);
		L.RegVar("rotateSpeed", get_rotateSpeed, set_rotateSpeed);
		L.RegVar("distance", get_distance, set_distance);
		L.RegVar("hitEffect", get_hitEffect, set_hitEffect);
		L.RegVar("model", get_model, set_model);
		L.EndClass();
	}

	/// <summary>
	/// Marks the callback for invocation from native Lua code, which ahead-of-time compiled
	/// platforms need. The int returned is the number of values left on the stack for Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnNew(IntPtr L)
	{
		int result;
		try
		{
			// Needs exactly four arguments: the bullet itself at position 1, then the model, the
			// bullet info and the skill id.
			ToLua.CheckArgsCount(L, 4);
			Bullet bullet = (Bullet)ToLua.CheckObject<Bullet>(L, 1);
			Model model = (Model)ToLua.CheckObject<Model>(L, 2);
			InfoBullet info = (InfoBullet)ToLua.CheckObject<InfoBullet>(L, 3);
			// luaL_checknumber returns a double, and the cast truncates toward zero, so 3.9
			// becomes skill 3.
			int skillId = (int)LuaDLL.luaL_checknumber(L, 4);
			bullet.OnNew(model, info, skillId);
			result = 0;
		}
		catch (Exception e)
		{
			// Passes no object and no message, so the reported error carries only the exception
			// itself.
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnInit(IntPtr L)
	{
		int result;
		try
		{
			// Needs exactly six arguments. The stack order is bullet, position, direction, owner,
			// skill id, attack info.
			ToLua.CheckArgsCount(L, 6);
			Bullet bullet = (Bullet)ToLua.CheckObject<Bullet>(L, 1);
			// The two vectors are read with ToVector3, while the object arguments go through
			// CheckObject, which also checks their type.
			Vector3 position = ToLua.ToVector3(L, 2);
			Vector3 direction = ToLua.ToVector3(L, 3);
			Unit owner = (Unit)ToLua.CheckObject<Unit>(L, 4);
			int skillId = (int)LuaDLL.luaL_checknumber(L, 5);
			AttackInfo attackInfo = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 6);
			// Arguments are forwarded in stack order, with skillId (position 5) before attackInfo
			// (position 6).
			bullet.OnInit(position, direction, owner, skillId, attackInfo);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnFree(IntPtr L)
	{
		int result;
		try
		{
			// Takes only the bullet; like the other lifecycle calls here, it pushes nothing back.
			ToLua.CheckArgsCount(L, 1);
			Bullet bullet = (Bullet)ToLua.CheckObject<Bullet>(L, 1);
			bullet.OnFree();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Free(IntPtr L)
	{
		int result;
		try
		{
			// Free and OnFree are separate entry points that call different Bullet methods, so a
			// script chooses which one it invokes.
			ToLua.CheckArgsCount(L, 1);
			Bullet bullet = (Bullet)ToLua.CheckObject<Bullet>(L, 1);
			bullet.Free();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FindTarget(IntPtr L)
	{
		int result;
		try
		{
			// Pushes nothing; any effect of FindTarget is visible only through the bullet's state
			// afterwards.
			ToLua.CheckArgsCount(L, 1);
			Bullet bullet = (Bullet)ToLua.CheckObject<Bullet>(L, 1);
			bullet.FindTarget();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SelfDestory(IntPtr L)
	{
		int result;
		try
		{
			// The Lua name keeps the exact spelling of the C# method, so scripts must call it
			// SelfDestory.
			ToLua.CheckArgsCount(L, 1);
			Bullet bullet = (Bullet)ToLua.CheckObject<Bullet>(L, 1);
			bullet.SelfDestory();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			// Lua calls __eq with both operands, so the count is always two.
			ToLua.CheckArgsCount(L, 2);
			// Uses ToObject instead of CheckObject, so the operands are not type-checked. A value
			// that is not a UnityEngine.Object fails the cast and is reported through the catch.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Uses Unity's overloaded == operator, so two destroyed objects compare equal.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			// Returns exactly one result: the boolean pushed above.
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_attackInfo(IntPtr L)
	{
		// obj is declared before the try so the catch can pass whatever was read, possibly null,
		// to ToLua together with the nil-index message.
		object obj = null;
		int result;
		try
		{
			// Not type-checked. A non-Bullet receiver throws on the cast, and a nil receiver
			// throws on the field read; both are reported with the message below.
			obj = ToLua.ToObject(L, 1);
			Bullet bullet = (Bullet)obj;
			AttackInfo attackInfo = bullet.attackInfo;
			// PushObject is used because attackInfo is a plain object. The Unit and Model getters
			// push through the UnityEngine.Object overload instead.
			ToLua.PushObject(L, attackInfo);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index attackInfo on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_direction(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Bullet bullet = (Bullet)obj;
			Vector3 direction = bullet.direction;
			// The Vector3 is pushed by value, so changing the returned vector in Lua does not
			// change the bullet until set_direction is called.
			ToLua.Push(L, direction);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index direction on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_leftDistance(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Bullet bullet = (Bullet)obj;
			float leftDistance = bullet.leftDistance;
			// The float is widened to double, Lua's number type, without loss.
			LuaDLL.lua_pushnumber(L, (double)leftDistance);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index leftDistance on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_myUnit(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Bullet bullet = (Bullet)obj;
			Unit myUnit = bullet.myUnit;
			// The cast picks the UnityEngine.Object overload of Push for the owning unit.
			ToLua.Push(L, (UnityEngine.Object)myUnit);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index myUnit on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_playerId(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Bullet bullet = (Bullet)obj;
			int playerId = bullet.playerId;
			// Pushed as a Lua integer, unlike the float fields, which go through lua_pushnumber.
			LuaDLL.lua_pushinteger(L, playerId);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index playerId on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_faction(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Bullet bullet = (Bullet)obj;
			int faction = bullet.faction;
			// The faction comes back as a plain integer; its meaning is left to the script.
			LuaDLL.lua_pushinteger(L, faction);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index faction on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_collided(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Bullet bullet = (Bullet)obj;
			bool collided = bullet.collided;
			// Pushed as a real Lua boolean, so the script can test it directly in conditions.
			LuaDLL.lua_pushboolean(L, collided);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index collided on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_speed(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Bullet bullet = (Bullet)obj;
			float speed = bullet.speed;
			LuaDLL.lua_pushnumber(L, (double)speed);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index speed on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_rotateSpeed(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Bullet bullet = (Bullet)obj;
			float rotateSpeed = bullet.rotateSpeed;
			// Like speed and distance, the stored float is widened to double before it is pushed.
			LuaDLL.lua_pushnumber(L, (double)rotateSpeed);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index rotateSpeed on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_distance(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Bullet bullet = (Bullet)obj;
			float distance = bullet.distance;
			LuaDLL.lua_pushnumber(L, (double)distance);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index distance on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_hitEffect(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Bullet bullet = (Bullet)obj;
			string hitEffect = bullet.hitEffect;
			// The effect name is returned to Lua as a string.
			LuaDLL.lua_pushstring(L, hitEffect);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index hitEffect on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_model(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Bullet bullet = (Bullet)obj;
			Model model = bullet.model;
			// The same cast as in get_myUnit selects the UnityEngine.Object overload for the
			// model.
			ToLua.Push(L, (UnityEngine.Object)model);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index model on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_attackInfo(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Bullet bullet = (Bullet)obj;
			// Unlike the receiver, the new value is type-checked, so assigning an object of
			// another type raises an error instead of storing it.
			AttackInfo attackInfo = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 2);
			bullet.attackInfo = attackInfo;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index attackInfo on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_direction(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Bullet bullet = (Bullet)obj;
			// Read with ToVector3 at position 2, matching how OnInit reads its vectors.
			Vector3 arg0 = ToLua.ToVector3(L, 2);
			bullet.direction = arg0;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index direction on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_leftDistance(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Bullet bullet = (Bullet)obj;
			// The Lua double is narrowed to float, so very precise values lose digits; for example
			// 0.1 is stored as the nearest float.
			float leftDistance = (float)LuaDLL.luaL_checknumber(L, 2);
			bullet.leftDistance = leftDistance;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index leftDistance on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_myUnit(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Bullet bullet = (Bullet)obj;
			// The new owner must be a Unit, checked at position 2.
			Unit myUnit = (Unit)ToLua.CheckObject<Unit>(L, 2);
			bullet.myUnit = myUnit;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index myUnit on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_playerId(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Bullet bullet = (Bullet)obj;
			// The cast truncates toward zero, so -1.5 becomes -1 and 7.8 becomes 7.
			int playerId = (int)LuaDLL.luaL_checknumber(L, 2);
			bullet.playerId = playerId;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index playerId on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_faction(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Bullet bullet = (Bullet)obj;
			// Converted the same way as playerId, so a fractional faction value loses its
			// fraction.
			int faction = (int)LuaDLL.luaL_checknumber(L, 2);
			bullet.faction = faction;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index faction on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_collided(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Bullet bullet = (Bullet)obj;
			// Requires an actual boolean; numbers or strings are not converted to true or false
			// here.
			bool collided = LuaDLL.luaL_checkboolean(L, 2);
			bullet.collided = collided;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index collided on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_speed(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Bullet bullet = (Bullet)obj;
			// Narrowed from double to float just like leftDistance.
			float speed = (float)LuaDLL.luaL_checknumber(L, 2);
			bullet.speed = speed;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index speed on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_rotateSpeed(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Bullet bullet = (Bullet)obj;
			// The same double-to-float narrowing applies to the rotation speed.
			float rotateSpeed = (float)LuaDLL.luaL_checknumber(L, 2);
			bullet.rotateSpeed = rotateSpeed;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index rotateSpeed on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_distance(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Bullet bullet = (Bullet)obj;
			// The total distance is written separately from leftDistance; setting one does not
			// change the other here.
			float distance = (float)LuaDLL.luaL_checknumber(L, 2);
			bullet.distance = distance;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index distance on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_hitEffect(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Bullet bullet = (Bullet)obj;
			// CheckString requires a string argument at position 2.
			string hitEffect = ToLua.CheckString(L, 2);
			bullet.hitEffect = hitEffect;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index hitEffect on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_model(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Bullet bullet = (Bullet)obj;
			// The replacement model is type-checked as a Model before it is assigned, matching how
			// OnNew reads its model argument.
			Model model = (Model)ToLua.CheckObject<Model>(L, 2);
			bullet.model = model;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index model on a nil value");
		}
		return result;
	}
}
