/*
 * Exposes the unit AI class (VSUnitAI) to ToLua scripts through static callbacks, with Register
 * declaring the class, its methods, numeric constants and properties on a LuaState. Register has
 * to run before any script uses VSUnitAI. Each callback reads its arguments from the Lua stack by
 * position, with slot 1 always holding the VSUnitAI instance. It then calls the matching VSUnitAI
 * member, pushes any result, and returns how many values it pushed. Overloads are chosen by
 * argument count and, for some calls, by the runtime type of a later slot. Every callback catches
 * C# exceptions and turns them into Lua errors, so no exception escapes into the native Lua
 * runtime.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds no state; all members are static and are reached only through the delegates that Register
/// hands to ToLua.
/// </summary>
public class VSUnitAIWrap
{
	public static void Register(LuaState L)
	{
		// Naming MonoBehaviour as the base lets lookups for members not registered here fall
		// through to the base wrapper. Everything registered before EndClass below is attached to
		// this class table.
		L.BeginClass(typeof(VSUnitAI), typeof(UnityEngine.MonoBehaviour));
		// Each name is the key Lua code uses, as in ai:PushCmd(...), and it maps to the static
		// callback of the same name below.
		L.RegFunction("Create", Create);
		L.RegFunction("Init", Init);
		L.RegFunction("ClearCmd", ClearCmd);
		L.RegFunction("PushCmd", PushCmd);
		L.RegFunction("EndCmd", EndCmd);
		L.RegFunction("PeekCmd", PeekCmd);
		L.RegFunction("CalcSubChlUse", CalcSubChlUse);
		L.RegFunction("IsEnemyBaseInRange", IsEnemyBaseInRange);
		L.RegFunction("IsEnemyTurretInRange", IsEnemyTurretInRange);
		L.RegFunction("IsFrontOf", IsFrontOf);
		L.RegFunction("IsBackOf", IsBackOf);
		L.RegFunction("IsBackOfRelativeDistance", IsBackOfRelativeDistance);
		L.RegFunction("IsFrontOfRelativeDistance", IsFrontOfRelativeDistance);
		L.RegFunction("IsStartCruiseModeFreeAttack", IsStartCruiseModeFreeAttack);
		L.RegFunction("FindTargetUnit", FindTargetUnit);
		// Binding __eq makes Lua's == run op_Equality below instead of plain userdata identity.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// These constants are plain Lua numbers. PushCmd truncates them to int, and scripts
		// compare them against the integer that PeekCmd returns.
		L.RegConstant("InvalidCmd", 0.0);
		L.RegConstant("VSMove", 0.0);
		L.RegConstant("Hold", 1.0);
		L.RegConstant("Stop", 2.0);
		L.RegConstant("VSEnter", 3.0);
		L.RegConstant("FreeAttack", 4.0);
		L.RegConstant("VSCruiseEnter", 51.0);
		L.RegConstant("VSCruiseWaitStart", 52.0);
		// Each property pairs a getter and a setter callback, and the types they read and write
		// are fixed by those callbacks.
		L.RegVar("unit", get_unit, set_unit);
		L.RegVar("channel", get_channel, set_channel);
		L.RegVar("isOtherUnit", get_isOtherUnit, set_isOtherUnit);
		L.RegVar("subChl", get_subChl, set_subChl);
		L.RegVar("player", get_player, set_player);
		L.RegVar("isEntered", get_isEntered, set_isEntered);
		L.RegVar("summonerUnit", get_summonerUnit, set_summonerUnit);
		L.RegVar("specialMoveMode", get_specialMoveMode, set_specialMoveMode);
		L.RegVar("isMiniUnit", get_isMiniUnit, set_isMiniUnit);
		L.RegVar("cruiseMoveEnd", get_cruiseMoveEnd, set_cruiseMoveEnd);
		// This is registered as a constant, so Lua always reads 150 here and never a value taken
		// from a VSUnitAI instance.
		L.RegConstant("bossKeepMoveDis", 150.0);
		// With no setter, scripts can read attackTargetUnit but cannot assign it.
		L.RegVar("attackTargetUnit", get_attackTargetUnit, null);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets this static method be marshalled as a native Lua C function on
	/// ahead-of-time builds, and every callback below carries it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Create(IntPtr L)
	{
		try
		{
			// lua_gettop counts every argument including the instance slot, so Create(unit, x)
			// gives 2.
			int count = LuaDLL.lua_gettop(L);
			// The Type form is tested before the string form. A System.Type in slot 2 takes this
			// branch, while a Lua string such as "X" fails this check and takes the next one.
			if (count == 2 && TypeChecker.CheckTypes<Type>(L, 2))
			{
				// CheckObject raises a Lua error if slot 1 is not a Unit, and that error is
				// reported through the catch block.
				Unit arg0 = (Unit)ToLua.CheckObject<Unit>(L, 1);
				Type arg1 = (Type)ToLua.ToObject(L, 2);
				VSUnitAI o = VSUnitAI.Create(arg0, arg1);
				// The new AI is pushed as a single return value, which is why the callback returns
				// 1.
				ToLua.Push(L, o);
				return 1;
			}
			if (count == 2 && TypeChecker.CheckTypes<string>(L, 2))
			{
				Unit arg0 = (Unit)ToLua.CheckObject<Unit>(L, 1);
				string arg1 = ToLua.ToString(L, 2);
				VSUnitAI o = VSUnitAI.Create(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			// Any other argument count or slot 2 type ends here with a Lua error naming the
			// method.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: VSUnitAI.Create");
		}
		catch (Exception e)
		{
			// Converting the exception into a Lua error keeps a C# exception from unwinding
			// through the native Lua call.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Init(IntPtr L)
	{
		try
		{
			// Exactly five values are required: the instance, the target unit, two numbers and the
			// summoner unit.
			ToLua.CheckArgsCount(L, 5);
			VSUnitAI obj = (VSUnitAI)ToLua.CheckObject<VSUnitAI>(L, 1);
			Unit arg0 = (Unit)ToLua.CheckObject<Unit>(L, 2);
			// The cast truncates toward zero, so 2.9 becomes 2 and -1.5 becomes -1.
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
			Unit arg3 = (Unit)ToLua.CheckObject<Unit>(L, 5);
			obj.Init(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ClearCmd(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			VSUnitAI obj = (VSUnitAI)ToLua.CheckObject<VSUnitAI>(L, 1);
			obj.ClearCmd();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PushCmd(IntPtr L)
	{
		try
		{
			// The overload is chosen from the argument count first and then from the type of slot
			// 3.
			int count = LuaDLL.lua_gettop(L);
			// With only the instance and a command, the parameterless PushCmd overload is called.
			if (count == 2)
			{
				VSUnitAI obj = (VSUnitAI)ToLua.CheckObject<VSUnitAI>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				obj.PushCmd(arg0);
				return 0;
			}
			// Slot 3 is tested as a Vector3 first, then as a Unit, then as a float. A plain Lua
			// number fails the first two checks and lands on the float branch.
			if (count == 3 && TypeChecker.CheckTypes<UnityEngine.Vector3>(L, 3))
			{
				VSUnitAI obj = (VSUnitAI)ToLua.CheckObject<VSUnitAI>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 3);
				obj.PushCmd(arg0, arg1);
				return 0;
			}
			if (count == 3 && TypeChecker.CheckTypes<Unit>(L, 3))
			{
				VSUnitAI obj = (VSUnitAI)ToLua.CheckObject<VSUnitAI>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				Unit arg1 = (Unit)ToLua.ToObject(L, 3);
				obj.PushCmd(arg0, arg1);
				return 0;
			}
			if (count == 3 && TypeChecker.CheckTypes<float>(L, 3))
			{
				VSUnitAI obj = (VSUnitAI)ToLua.CheckObject<VSUnitAI>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				// lua_tonumber is enough here because CheckTypes<float> has already confirmed that
				// slot 3 is a number.
				float arg1 = (float)LuaDLL.lua_tonumber(L, 3);
				obj.PushCmd(arg0, arg1);
				return 0;
			}
			// The four-argument form is picked by count alone. Slot 3 is read as a Vector3 and
			// slot 4 must be a number, otherwise luaL_checknumber raises a Lua error.
			if (count == 4)
			{
				VSUnitAI obj = (VSUnitAI)ToLua.CheckObject<VSUnitAI>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				obj.PushCmd(arg0, arg1, arg2);
				return 0;
			}
			// Counts other than 2, 3 or 4, or a slot 3 of another type, reach this error.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: VSUnitAI.PushCmd");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EndCmd(IntPtr L)
	{
		try
		{
			// ClearCmd and EndCmd take only the instance, so any extra argument is rejected by the
			// count check.
			ToLua.CheckArgsCount(L, 1);
			VSUnitAI obj = (VSUnitAI)ToLua.CheckObject<VSUnitAI>(L, 1);
			obj.EndCmd();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PeekCmd(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			VSUnitAI obj = (VSUnitAI)ToLua.CheckObject<VSUnitAI>(L, 1);
			// The command is returned as a Lua integer, so scripts can compare it directly with
			// constants such as ai.Hold.
			int o = obj.PeekCmd();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CalcSubChlUse(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			VSUnitAI obj = (VSUnitAI)ToLua.CheckObject<VSUnitAI>(L, 1);
			// Slot 2 must hold a C# List<SubChlUse> object, and CheckObject with an explicit type
			// raises a Lua error for other types. CalcSubChlUse returns nothing to Lua, so any
			// result stays in the list or the instance.
			System.Collections.Generic.List<SubChlUse> arg0 = (System.Collections.Generic.List<SubChlUse>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<SubChlUse>));
			obj.CalcSubChlUse(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsEnemyBaseInRange(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			VSUnitAI obj = (VSUnitAI)ToLua.CheckObject<VSUnitAI>(L, 1);
			// The distance is a Lua number narrowed to float.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			// Despite its name, this call returns a Unit rather than a bool, and Lua receives that
			// object.
			Unit o = obj.IsEnemyBaseInRange(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsEnemyTurretInRange(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			VSUnitAI obj = (VSUnitAI)ToLua.CheckObject<VSUnitAI>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			// Like IsEnemyBaseInRange, this hands Lua the Unit returned by IsEnemyTurretInRange.
			Unit o = obj.IsEnemyTurretInRange(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsFrontOf(IntPtr L)
	{
		try
		{
			// IsFrontOf takes two forms: distance only, or distance plus a move angle as the third
			// argument.
			int count = LuaDLL.lua_gettop(L);
			if (count == 2)
			{
				VSUnitAI obj = (VSUnitAI)ToLua.CheckObject<VSUnitAI>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				bool o = obj.IsFrontOf(arg0);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			if (count == 3)
			{
				VSUnitAI obj = (VSUnitAI)ToLua.CheckObject<VSUnitAI>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				// The angle is passed on exactly as read, with no unit conversion in this
				// callback.
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool o = obj.IsFrontOf(arg0, arg1);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: VSUnitAI.IsFrontOf");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsBackOf(IntPtr L)
	{
		try
		{
			// IsBackOf mirrors IsFrontOf: two arguments call the distance-only overload and three
			// add the move angle.
			int count = LuaDLL.lua_gettop(L);
			if (count == 2)
			{
				VSUnitAI obj = (VSUnitAI)ToLua.CheckObject<VSUnitAI>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				bool o = obj.IsBackOf(arg0);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			if (count == 3)
			{
				VSUnitAI obj = (VSUnitAI)ToLua.CheckObject<VSUnitAI>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				bool o = obj.IsBackOf(arg0, arg1);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: VSUnitAI.IsBackOf");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsBackOfRelativeDistance(IntPtr L)
	{
		try
		{
			// The relative-distance checks have a single overload, so the count check fixes them
			// at the instance plus one number.
			ToLua.CheckArgsCount(L, 2);
			VSUnitAI obj = (VSUnitAI)ToLua.CheckObject<VSUnitAI>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			bool o = obj.IsBackOfRelativeDistance(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsFrontOfRelativeDistance(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			VSUnitAI obj = (VSUnitAI)ToLua.CheckObject<VSUnitAI>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			bool o = obj.IsFrontOfRelativeDistance(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsStartCruiseModeFreeAttack(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			VSUnitAI obj = (VSUnitAI)ToLua.CheckObject<VSUnitAI>(L, 1);
			// This query takes only the instance and returns the bool from
			// IsStartCruiseModeFreeAttack.
			bool o = obj.IsStartCruiseModeFreeAttack();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FindTargetUnit(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			VSUnitAI obj = (VSUnitAI)ToLua.CheckObject<VSUnitAI>(L, 1);
			// The search distance is narrowed to float before it is passed to FindTargetUnit.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			// Lua receives whatever Unit FindTargetUnit returns.
			Unit o = obj.FindTargetUnit(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Neither slot is type-checked here. A value that is not a UnityEngine.Object makes
			// the cast throw, and the catch block reports that as a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// This uses Unity's overloaded ==, so a destroyed object compares equal to null, not
			// by reference alone.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_unit(IntPtr L)
	{
		object o = null;
		try
		{
			// Slot 1 is the instance being indexed. If it is nil, o stays null, the member
			// access throws, and the catch block reports the nil-index message.
			o = ToLua.ToObject(L, 1);
			VSUnitAI obj = (VSUnitAI)o;
			Unit ret = obj.unit;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// Passing o lets toluaL_exception tell a nil instance apart from other failures when
			// it picks the message.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index unit on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_channel(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSUnitAI obj = (VSUnitAI)o;
			int ret = obj.channel;
			// channel, subChl and player are pushed as Lua integers.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index channel on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isOtherUnit(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSUnitAI obj = (VSUnitAI)o;
			bool ret = obj.isOtherUnit;
			// Bool fields are pushed as Lua booleans, not numbers.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isOtherUnit on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_subChl(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSUnitAI obj = (VSUnitAI)o;
			int ret = obj.subChl;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index subChl on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_player(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSUnitAI obj = (VSUnitAI)o;
			int ret = obj.player;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index player on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isEntered(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSUnitAI obj = (VSUnitAI)o;
			bool ret = obj.isEntered;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isEntered on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_summonerUnit(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSUnitAI obj = (VSUnitAI)o;
			Unit ret = obj.summonerUnit;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index summonerUnit on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_specialMoveMode(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSUnitAI obj = (VSUnitAI)o;
			bool ret = obj.specialMoveMode;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index specialMoveMode on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isMiniUnit(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSUnitAI obj = (VSUnitAI)o;
			bool ret = obj.isMiniUnit;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isMiniUnit on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_cruiseMoveEnd(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSUnitAI obj = (VSUnitAI)o;
			float ret = obj.cruiseMoveEnd;
			// cruiseMoveEnd is pushed as a Lua number, keeping its fractional part.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cruiseMoveEnd on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_attackTargetUnit(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSUnitAI obj = (VSUnitAI)o;
			// This is the only getter without a matching setter, because Register passes null for
			// it.
			Unit ret = obj.attackTargetUnit;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attackTargetUnit on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_unit(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSUnitAI obj = (VSUnitAI)o;
			// CheckObject raises a Lua error if the assigned value is not a Unit, so a wrong type
			// never reaches the field.
			Unit arg0 = (Unit)ToLua.CheckObject<Unit>(L, 2);
			obj.unit = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index unit on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_channel(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSUnitAI obj = (VSUnitAI)o;
			// Assigned numbers are truncated toward zero before they are stored, so ai.channel =
			// 3.7 stores 3.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.channel = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index channel on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_isOtherUnit(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSUnitAI obj = (VSUnitAI)o;
			// luaL_checkboolean takes only a Lua boolean, and anything else raises an error before
			// the field changes.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isOtherUnit = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isOtherUnit on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_subChl(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSUnitAI obj = (VSUnitAI)o;
			// subChl follows the same truncation as channel, so 1.9 is stored as 1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.subChl = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index subChl on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_player(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSUnitAI obj = (VSUnitAI)o;
			// player follows the same truncation, so 2.5 is stored as 2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.player = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index player on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_isEntered(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSUnitAI obj = (VSUnitAI)o;
			// isEntered accepts only a boolean, and any other value leaves the field unchanged.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isEntered = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isEntered on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_summonerUnit(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSUnitAI obj = (VSUnitAI)o;
			// summonerUnit is checked as a Unit in the same way as unit.
			Unit arg0 = (Unit)ToLua.CheckObject<Unit>(L, 2);
			obj.summonerUnit = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index summonerUnit on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_specialMoveMode(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSUnitAI obj = (VSUnitAI)o;
			// specialMoveMode accepts only a Lua boolean.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.specialMoveMode = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index specialMoveMode on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_isMiniUnit(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSUnitAI obj = (VSUnitAI)o;
			// isMiniUnit accepts only a Lua boolean.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isMiniUnit = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isMiniUnit on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_cruiseMoveEnd(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSUnitAI obj = (VSUnitAI)o;
			// cruiseMoveEnd keeps fractions, but the Lua double is narrowed to float, so precision
			// beyond float is lost.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.cruiseMoveEnd = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cruiseMoveEnd on a nil value");
		}
	}
}
