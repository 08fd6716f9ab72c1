/*
 * Lets Lua scripts work with Buff objects through ToLua. Register builds a Lua class table for
 * Buff whose named functions and properties point at the static callbacks below. Each callback
 * reads its arguments off the Lua stack L, with the Buff receiver at index 1 for instance calls,
 * calls the matching Buff member, pushes any result and returns how many values it pushed.
 * Exceptions raised inside a callback are caught and turned into a Lua error instead of escaping
 * into the native Lua caller. Register has to run on a LuaState before scripts can reach any of
 * these callbacks, since they are only wired up there.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds no state of its own: every member is static, so all buff data lives on the Buff objects
/// that scripts pass in as arguments.
/// </summary>
public class BuffWrap
{
	/// <summary>
	/// The attribute declares the method as a LuaCSFunction that native Lua calls back into, which
	/// ahead-of-time compiled platforms need to give it a native entry point.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CheckSrcSkillUnit(IntPtr L)
	{
		try
		{
			// CheckArgsCount raises a Lua error unless exactly one value is on the stack, so
			// calling buff.CheckSrcSkillUnit() without the receiver fails here rather than at the
			// cast.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject<Buff> requires a Buff at index 1 and raises a Lua error otherwise; the
			// explicit cast only restates the type.
			Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
			Unit o = self.CheckSrcSkillUnit();
			ToLua.Push(L, o);
			// The return count must match what was pushed: one Unit value, so Lua receives exactly
			// one result.
			return 1;
		}
		catch(Exception e)
		{
			// toluaL_exception turns the C# exception into a Lua error, and its int result is what
			// the callback hands back to Lua.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int InitAndAdd(IntPtr L)
	{
		try
		{
			// Although Buff.InitAndAdd is static, Lua still passes three values: the Buff to set
			// up, then the Unit and the Skill, in that stack order.
			ToLua.CheckArgsCount(L, 3);
			Buff arg0 = (Buff)ToLua.CheckObject<Buff>(L, 1);
			Unit arg1 = (Unit)ToLua.CheckObject<Unit>(L, 2);
			Skill arg2 = (Skill)ToLua.CheckObject<Skill>(L, 3);
			Buff.InitAndAdd(arg0, arg1, arg2);
			// Returning 0 tells Lua the call produced no values.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateAndAdd(IntPtr L)
	{
		try
		{
			// The argument count picks the overload: with 3 values the call is CreateAndAdd(unit,
			// skill, string), and with 4 a second string is passed as well.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				Unit arg0 = (Unit)ToLua.CheckObject<Unit>(L, 1);
				Skill arg1 = (Skill)ToLua.CheckObject<Skill>(L, 2);
				string arg2 = ToLua.CheckString(L, 3);
				Buff o = Buff.CreateAndAdd(arg0, arg1, arg2);
				// PushObject places the new Buff on the stack as userdata, so the script can keep
				// calling its members.
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4)
			{
				Unit arg0 = (Unit)ToLua.CheckObject<Unit>(L, 1);
				Skill arg1 = (Skill)ToLua.CheckObject<Skill>(L, 2);
				string arg2 = ToLua.CheckString(L, 3);
				string arg3 = ToLua.CheckString(L, 4);
				Buff o = Buff.CreateAndAdd(arg0, arg1, arg2, arg3);
				ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				// Any other count, such as 2 or 5, raises this Lua error instead of guessing an
				// overload.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Buff.CreateAndAdd");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int New(IntPtr L)
	{
		try
		{
			// The receiver is the only argument; buff:New() in Lua puts buff at index 1.
			ToLua.CheckArgsCount(L, 1);
			Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
			self.New();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Delete(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
			self.Delete();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Init(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			// Unlike InitAndAdd, this goes through the instance method, so the script writes
			// buff:Init(unit, skill) with the receiver at index 1.
			Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
			Unit arg0 = (Unit)ToLua.CheckObject<Unit>(L, 2);
			Skill arg1 = (Skill)ToLua.CheckObject<Skill>(L, 3);
			self.Init(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Free(IntPtr L)
	{
		try
		{
			// The number of values on the stack decides whether the flag was given.
			int count = LuaDLL.lua_gettop(L);

			// With only the receiver, as in buff:Free(), true is forwarded as the flag.
			if (count == 1)
			{
				Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
				self.Free(true);
				return 0;
			}
			else if (count == 2)
			{
				// With two values the script's own boolean at index 2 is forwarded, so
				// buff:Free(false) passes false.
				Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
				bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
				self.Free(arg0);
				return 0;
			}
			else
			{
				// A bare call with no receiver, or one with extra values, ends up here.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Buff.Free");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Refresh(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
			self.Refresh();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Cancel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
			self.Cancel();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Start(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
			self.Start();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Update(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
			// Update's bool result is pushed as a Lua boolean, making it the single return value.
			bool o = self.Update();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnNew(IntPtr L)
	{
		try
		{
			// The On* callbacks let a script call Buff's hook methods itself; most of them take
			// only the receiver and return nothing to Lua.
			ToLua.CheckArgsCount(L, 1);
			Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
			self.OnNew();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnDelete(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
			self.OnDelete();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnInit(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
			self.OnInit();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnFree(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
			self.OnFree();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnUpdate(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
			self.OnUpdate();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnCalcAttackInfo(IntPtr L)
	{
		try
		{
			// Three values: the receiver and two AttackInfo objects, forwarded as the first and
			// second parameters in stack order.
			ToLua.CheckArgsCount(L, 3);
			Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
			AttackInfo arg0 = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 2);
			AttackInfo arg1 = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 3);
			self.OnCalcAttackInfo(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnFire(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
			self.OnFire();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnDie(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
			self.OnDie();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnAttackOn(IntPtr L)
	{
		try
		{
			// Six stack values map to five parameters after the receiver: a TargetPick, a position
			// at index 3, two AttackInfo objects and a damage source at index 6.
			ToLua.CheckArgsCount(L, 6);
			Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
			TargetPick arg0 = (TargetPick)ToLua.CheckObject<TargetPick>(L, 2);
			// ToVector3 turns the Lua value at index 3 into a UnityEngine.Vector3 struct.
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 3);
			AttackInfo arg2 = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 4);
			AttackInfo arg3 = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 5);
			IDamageSource arg4 = (IDamageSource)ToLua.CheckObject<IDamageSource>(L, 6);
			self.OnAttackOn(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnDamageOn(IntPtr L)
	{
		try
		{
			// Eight values: receiver, TargetPick, position, AttackInfo, a boolean at 5, integers
			// at 6 and 7, and the damage source at 8.
			ToLua.CheckArgsCount(L, 8);
			Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
			TargetPick arg0 = (TargetPick)ToLua.CheckObject<TargetPick>(L, 2);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 3);
			AttackInfo arg2 = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 4);
			bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
			// The cast truncates the Lua number toward zero, so 12.7 becomes 12 and -3.9 becomes
			// -3.
			int arg4 = (int)LuaDLL.luaL_checknumber(L, 6);
			int arg5 = (int)LuaDLL.luaL_checknumber(L, 7);
			IDamageSource arg6 = (IDamageSource)ToLua.CheckObject<IDamageSource>(L, 8);
			// arg5 is passed by ref, so the Buff method may change it; a C# ref cannot reach back
			// into Lua, so its final value is pushed as the one return value. Example: a script
			// passing 100 at index 7 gets back 60 if the hook lowers it to 60, or 100 if it leaves
			// it alone.
			self.OnDamageOn(arg0, arg1, arg2, arg3, arg4, ref arg5, arg6);
			LuaDLL.lua_pushinteger(L, arg5);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnShieldDamageOn(IntPtr L)
	{
		try
		{
			// Same stack layout and ref handling as OnDamageOn; only the Buff method called
			// differs.
			ToLua.CheckArgsCount(L, 8);
			Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
			TargetPick arg0 = (TargetPick)ToLua.CheckObject<TargetPick>(L, 2);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 3);
			AttackInfo arg2 = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 4);
			bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
			int arg4 = (int)LuaDLL.luaL_checknumber(L, 6);
			int arg5 = (int)LuaDLL.luaL_checknumber(L, 7);
			IDamageSource arg6 = (IDamageSource)ToLua.CheckObject<IDamageSource>(L, 8);
			self.OnShieldDamageOn(arg0, arg1, arg2, arg3, arg4, ref arg5, arg6);
			// Scripts must use this return value to see the adjusted integer; the number they
			// passed at index 7 is not changed in place.
			LuaDLL.lua_pushinteger(L, arg5);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnArmorDamageOn(IntPtr L)
	{
		try
		{
			// Same eight-value layout again; the ref integer read from index 7 comes back as the
			// result.
			ToLua.CheckArgsCount(L, 8);
			Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
			TargetPick arg0 = (TargetPick)ToLua.CheckObject<TargetPick>(L, 2);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 3);
			AttackInfo arg2 = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 4);
			bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
			int arg4 = (int)LuaDLL.luaL_checknumber(L, 6);
			int arg5 = (int)LuaDLL.luaL_checknumber(L, 7);
			IDamageSource arg6 = (IDamageSource)ToLua.CheckObject<IDamageSource>(L, 8);
			self.OnArmorDamageOn(arg0, arg1, arg2, arg3, arg4, ref arg5, arg6);
			LuaDLL.lua_pushinteger(L, arg5);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnDamageBy(IntPtr L)
	{
		try
		{
			// Nine values: the Unit at index 2 moves every later argument one slot right compared
			// with the *On callbacks, so the ref integer is now read from index 8.
			ToLua.CheckArgsCount(L, 9);
			Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
			Unit arg0 = (Unit)ToLua.CheckObject<Unit>(L, 2);
			TargetPick arg1 = (TargetPick)ToLua.CheckObject<TargetPick>(L, 3);
			UnityEngine.Vector3 arg2 = ToLua.ToVector3(L, 4);
			AttackInfo arg3 = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 5);
			bool arg4 = LuaDLL.luaL_checkboolean(L, 6);
			int arg5 = (int)LuaDLL.luaL_checknumber(L, 7);
			int arg6 = (int)LuaDLL.luaL_checknumber(L, 8);
			IDamageSource arg7 = (IDamageSource)ToLua.CheckObject<IDamageSource>(L, 9);
			// arg6, from index 8, is the ref parameter and its final value is what Lua receives;
			// arg5, from index 7, is passed by value, so changes to it stay on the C# side.
			self.OnDamageBy(arg0, arg1, arg2, arg3, arg4, arg5, ref arg6, arg7);
			LuaDLL.lua_pushinteger(L, arg6);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnShieldDamageBy(IntPtr L)
	{
		try
		{
			// Same nine-value layout and ref handling as OnDamageBy, calling the shield variant.
			ToLua.CheckArgsCount(L, 9);
			Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
			Unit arg0 = (Unit)ToLua.CheckObject<Unit>(L, 2);
			TargetPick arg1 = (TargetPick)ToLua.CheckObject<TargetPick>(L, 3);
			UnityEngine.Vector3 arg2 = ToLua.ToVector3(L, 4);
			AttackInfo arg3 = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 5);
			bool arg4 = LuaDLL.luaL_checkboolean(L, 6);
			int arg5 = (int)LuaDLL.luaL_checknumber(L, 7);
			int arg6 = (int)LuaDLL.luaL_checknumber(L, 8);
			IDamageSource arg7 = (IDamageSource)ToLua.CheckObject<IDamageSource>(L, 9);
			self.OnShieldDamageBy(arg0, arg1, arg2, arg3, arg4, arg5, ref arg6, arg7);
			LuaDLL.lua_pushinteger(L, arg6);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnArmorDamageBy(IntPtr L)
	{
		try
		{
			// Same nine-value layout as OnDamageBy, calling the armor variant; the result is the
			// updated integer from index 8.
			ToLua.CheckArgsCount(L, 9);
			Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
			Unit arg0 = (Unit)ToLua.CheckObject<Unit>(L, 2);
			TargetPick arg1 = (TargetPick)ToLua.CheckObject<TargetPick>(L, 3);
			UnityEngine.Vector3 arg2 = ToLua.ToVector3(L, 4);
			AttackInfo arg3 = (AttackInfo)ToLua.CheckObject<AttackInfo>(L, 5);
			bool arg4 = LuaDLL.luaL_checkboolean(L, 6);
			int arg5 = (int)LuaDLL.luaL_checknumber(L, 7);
			int arg6 = (int)LuaDLL.luaL_checknumber(L, 8);
			IDamageSource arg7 = (IDamageSource)ToLua.CheckObject<IDamageSource>(L, 9);
			self.OnArmorDamageBy(arg0, arg1, arg2, arg3, arg4, arg5, ref arg6, arg7);
			LuaDLL.lua_pushinteger(L, arg6);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnCancel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
			self.OnCancel();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnStart(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
			self.OnStart();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnRefresh(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Buff self = (Buff)ToLua.CheckObject<Buff>(L, 1);
			self.OnRefresh();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_buffType(IntPtr L)
	{
		// o is declared outside the try so the catch can pass whatever was read from index 1 to
		// toluaL_exception, along with a message naming the property.
		object o = null;

		try
		{
			// ToObject does no type check; when index 1 holds no object, self is null and reading
			// the field throws, which the catch reports with the nil-index message.
			o = ToLua.ToObject(L, 1);
			Buff self = (Buff)o;
			BuffType ret = self.buffType;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index buffType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_unitOn(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Buff self = (Buff)o;
			// Property getters ignore any key on the stack and read the receiver alone from index
			// 1.
			Unit ret = self.unitOn;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index unitOn on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_srcSkill(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Buff self = (Buff)o;
			Skill ret = self.srcSkill;
			// The Skill goes out as userdata, so the script gets the object itself and can call
			// into it.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index srcSkill on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_duration(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Buff self = (Buff)o;
			float ret = self.duration;
			// The float is widened to a Lua number, so the script sees the same value; writes
			// through set_duration narrow it back to float.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index duration on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_leftTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Buff self = (Buff)o;
			// leftTime is a separate float from duration; reading one never changes the other.
			float ret = self.leftTime;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index leftTime on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_star(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Buff self = (Buff)o;
			int ret = self.star;
			// The int field reaches Lua as an integer with no rounding.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index star on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_level(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Buff self = (Buff)o;
			int ret = self.level;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index level on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_genericLevel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Buff self = (Buff)o;
			// genericLevel is a float, so its fractional part reaches Lua intact, unlike the
			// integer level.
			float ret = self.genericLevel;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index genericLevel on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_buffName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Buff self = (Buff)o;
			string ret = self.buffName;
			// The C# string is pushed as a Lua string value.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index buffName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_multiple(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Buff self = (Buff)o;
			bool ret = self.multiple;
			// Boolean fields are pushed as Lua booleans, so a script tests them directly in
			// conditions.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index multiple on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_attackOnEffect(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Buff self = (Buff)o;
			bool ret = self.attackOnEffect;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attackOnEffect on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_damageByEffect(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Buff self = (Buff)o;
			bool ret = self.damageByEffect;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index damageByEffect on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_buffType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Buff self = (Buff)o;
			// BuffType is read through the non-generic CheckObject with a type argument and then
			// unboxed to the enum.
			BuffType arg0 = (BuffType)ToLua.CheckObject(L, 2, typeof(BuffType));
			self.buffType = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index buffType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_unitOn(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Buff self = (Buff)o;
			// Setters take the receiver from index 1 and the new value from index 2, so
			// buff.unitOn = u reaches the field as the Unit u.
			Unit arg0 = (Unit)ToLua.CheckObject<Unit>(L, 2);
			self.unitOn = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index unitOn on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_srcSkill(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Buff self = (Buff)o;
			// CheckObject<Skill> raises a Lua error when index 2 does not hold a Skill, leaving
			// the old value in place.
			Skill arg0 = (Skill)ToLua.CheckObject<Skill>(L, 2);
			self.srcSkill = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index srcSkill on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_duration(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Buff self = (Buff)o;
			// The Lua number is narrowed to float, so a value like 0.1 is stored as the nearest
			// float, not the exact double.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			self.duration = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index duration on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_leftTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Buff self = (Buff)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			self.leftTime = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index leftTime on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_star(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Buff self = (Buff)o;
			// Truncating cast: assigning 3.9 stores 3.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			self.star = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index star on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_level(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Buff self = (Buff)o;
			// Same truncation as star: assigning -2.5 stores -2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			self.level = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index level on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_genericLevel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Buff self = (Buff)o;
			// Kept as a float, so 1.5 stays 1.5 here, whereas level would store 1.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			self.genericLevel = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index genericLevel on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_buffName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Buff self = (Buff)o;
			// The new name is read from index 2 as a C# string before it is stored.
			string arg0 = ToLua.CheckString(L, 2);
			self.buffName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index buffName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_multiple(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Buff self = (Buff)o;
			// luaL_checkboolean reads index 2 as the new flag.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.multiple = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index multiple on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_attackOnEffect(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Buff self = (Buff)o;
			// Same read as multiple; the value read from index 2 becomes the new flag.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.attackOnEffect = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attackOnEffect on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_damageByEffect(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Buff self = (Buff)o;
			// Same boolean read as the other flag setters, stored on damageByEffect.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.damageByEffect = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index damageByEffect on a nil value");
		}
	}

	public static void Register(LuaState L)
	{
		// BeginClass opens the Lua class for Buff with System.Object as its base; every
		// RegFunction and RegVar up to EndClass attaches to that class, so they must stay between
		// the two calls.
		L.BeginClass(typeof(Buff), typeof(System.Object), null);
		// The string is the name scripts call; the delegate argument is what actually runs, so the
		// two can be changed separately.
		L.RegFunction("CheckSrcSkillUnit", CheckSrcSkillUnit);
		L.RegFunction("InitAndAdd", InitAndAdd);
		// CreateAndAdd is registered once; its callback handles both argument counts by itself.
		L.RegFunction("CreateAndAdd", CreateAndAdd);
		L.RegFunction("New", New);
		L.RegFunction("Delete", Delete);
		L.RegFunction("Init", Init);
		L.RegFunction("Free", Free);
		L.RegFunction("Refresh", Refresh);
		L.RegFunction("Cancel", Cancel);
		L.RegFunction("Start", Start);
		L.RegFunction("Update", Update);
		L.RegFunction("OnNew", OnNew);
		L.RegFunction("OnDelete", OnDelete);
		L.RegFunction("OnInit", OnInit);
		L.RegFunction("OnFree", OnFree);
		L.RegFunction("OnUpdate", OnUpdate);
		L.RegFunction("OnCalcAttackInfo", OnCalcAttackInfo);
		L.RegFunction("OnFire", OnFire);
		L.RegFunction("OnDie", OnDie);
		L.RegFunction("OnAttackOn", OnAttackOn);
		L.RegFunction("OnDamageOn", OnDamageOn);
		L.RegFunction("OnShieldDamageOn", OnShieldDamageOn);
		L.RegFunction("OnArmorDamageOn", OnArmorDamageOn);
		L.RegFunction("OnDamageBy", OnDamageBy);
		L.RegFunction("OnShieldDamageBy", OnShieldDamageBy);
		L.RegFunction("OnArmorDamageBy", OnArmorDamageBy);
		L.RegFunction("OnCancel", OnCancel);
		L.RegFunction("OnStart", OnStart);
		L.RegFunction("OnRefresh", OnRefresh);
		// __tostring is a Lua metamethod, so tostring(buff) in a script runs ToLua.op_ToString.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a property name with its getter and setter, so reading buff.buffType
		// runs get_buffType and assigning to it runs set_buffType.
		L.RegVar("buffType", get_buffType, set_buffType);
		L.RegVar("unitOn", get_unitOn, set_unitOn);
		L.RegVar("srcSkill", get_srcSkill, set_srcSkill);
		L.RegVar("duration", get_duration, set_duration);
		L.RegVar("leftTime", get_leftTime, set_leftTime);
		L.RegVar("star", get_star, set_star);
		L.RegVar("level", get_level, set_level);
		L.RegVar("genericLevel", get_genericLevel, set_genericLevel);
		L.RegVar("buffName", get_buffName, set_buffName);
		L.RegVar("multiple", get_multiple, set_multiple);
		L.RegVar("attackOnEffect", get_attackOnEffect, set_attackOnEffect);
		L.RegVar("damageByEffect", get_damageByEffect, set_damageByEffect);
		// EndClass closes the class opened by BeginClass.
		L.EndClass();
	}
}
