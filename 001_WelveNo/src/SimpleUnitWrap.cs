/// <summary>
/// Exposes SimpleUnit to Lua. Register builds a class table with Unit as its base, binds each
/// Lua-visible method to a static callback, and binds the component fields as properties. model and
/// score get no setter, so Lua can only read them. Every callback follows one pattern: it reads
/// self from stack slot 1 and the arguments from the slots after it, forwards them to the matching
/// SimpleUnit member, pushes any result, and returns how many values it pushed. Any C# exception is
/// caught and raised as a Lua error, so a bad call fails inside the script.
/// </summary>
public class SimpleUnitWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// With Unit given as the base type, a SimpleUnit in Lua can also reach the members
		// registered for Unit.
		L.BeginClass(typeof(SimpleUnit), typeof(Unit), null);
		L.RegFunction("New", New);
		L.RegFunction("Init", Init);
		L.RegFunction("SetLevel", SetLevel);
		L.RegFunction("Recalc", Recalc);
		L.RegFunction("Die", Die);
		L.RegFunction("Free", Free);
		L.RegFunction("Update", Update);
		L.RegFunction("StartSmoke", StartSmoke);
		L.RegFunction("StopSmoke", StopSmoke);
		L.RegFunction("StartHullDamage", StartHullDamage);
		L.RegFunction("StopHullDamage", StopHullDamage);
		L.RegFunction("AimTo", AimTo);
		L.RegFunction("Teleport", Teleport);
		// __eq makes Lua's == on two wrapped units run op_Equality below instead of comparing
		// userdata identity.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("part", get_part, set_part);
		L.RegVar("weapon", get_weapon, set_weapon);
		L.RegVar("shieldGen", get_shieldGen, set_shieldGen);
		L.RegVar("armor", get_armor, set_armor);
		// A null setter makes the property read-only, so a Lua assignment to model raises an
		// error; score below works the same way.
		L.RegVar("model", get_model, null);
		L.RegVar("powerSupply", get_powerSupply, set_powerSupply);
		L.RegVar("score", get_score, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int New(System.IntPtr L)
	{
		try
		{
			// The count includes self, so a colon call u:New(model) passes exactly 2 values; any
			// other count raises a Lua error before the unit is touched.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SimpleUnit obj = (SimpleUnit)LuaInterface.ToLua.CheckObject<SimpleUnit>(L, 1);
			Model _model = (Model)LuaInterface.ToLua.CheckObject<Model>(L, 2);
			obj.New(_model);
			// Returning 0 means the Lua call yields no values; every void method below returns 0
			// for the same reason.
			return 0;
		}
		catch (System.Exception e)
		{
			// toluaL_exception turns the C# exception into a Lua error, and its return value goes
			// straight back to the runtime.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Init(System.IntPtr L)
	{
		try
		{
			// The overload is picked only by how many stack values there are, self included. Each
			// slot's type is then checked, so a wrong type raises an error instead of falling
			// through to another overload.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				SimpleUnit obj = (SimpleUnit)LuaInterface.ToLua.CheckObject<SimpleUnit>(L, 1);
				obj.Init();
				return 0;
			}
			else if (count == 5)
			{
				// Five values mean self plus player data, prefab id, level and force. State
				// control defaults to false and the owner to null.
				SimpleUnit obj = (SimpleUnit)LuaInterface.ToLua.CheckObject<SimpleUnit>(L, 1);
				PlayerData _playerData = (PlayerData)LuaInterface.ToLua.CheckObject<PlayerData>(L, 2);
				string _prefabId = LuaInterface.ToLua.CheckString(L, 3);
				// luaL_checknumber yields a double, and the int cast truncates toward zero. For
				// example, u:Init(data, "id", 3.7, 1) sends level 3, and -1.5 would become -1. A
				// value that is not a number raises a Lua error.
				int _level = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				int _force = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				obj.Init(_playerData, _prefabId, _level, _force, false, null);
				return 0;
			}
			else if (count == 6)
			{
				// Six values add the state-control flag from slot 6; the owner is still null.
				SimpleUnit obj = (SimpleUnit)LuaInterface.ToLua.CheckObject<SimpleUnit>(L, 1);
				PlayerData _playerData = (PlayerData)LuaInterface.ToLua.CheckObject<PlayerData>(L, 2);
				string _prefabId = LuaInterface.ToLua.CheckString(L, 3);
				int _level = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				int _force = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				bool _enableStateControl = LuaInterface.LuaDLL.luaL_checkboolean(L, 6);
				obj.Init(_playerData, _prefabId, _level, _force, _enableStateControl, null);
				return 0;
			}
			else if (count == 7)
			{
				// Seven values also pass the owning Unit from slot 7, checked as a Unit rather
				// than a SimpleUnit.
				SimpleUnit obj = (SimpleUnit)LuaInterface.ToLua.CheckObject<SimpleUnit>(L, 1);
				PlayerData _playerData = (PlayerData)LuaInterface.ToLua.CheckObject<PlayerData>(L, 2);
				string _prefabId = LuaInterface.ToLua.CheckString(L, 3);
				int _level = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				int _force = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				bool _enableStateControl = LuaInterface.LuaDLL.luaL_checkboolean(L, 6);
				Unit _owner = (Unit)LuaInterface.ToLua.CheckObject<Unit>(L, 7);
				obj.Init(_playerData, _prefabId, _level, _force, _enableStateControl, _owner);
				return 0;
			}
			else
			{
				// Any other count, such as 2 to 4 values or more than 7, raises this error and
				// Init is never called.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: SimpleUnit.Init");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetLevel(System.IntPtr L)
	{
		try
		{
			// Four values: self, the base level, the total level and the setData flag. Both levels
			// are truncated to int the same way as in Init, so 4.9 becomes 4.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			SimpleUnit obj = (SimpleUnit)LuaInterface.ToLua.CheckObject<SimpleUnit>(L, 1);
			int _baseLv = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int _totalLv = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			bool _setData = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
			obj.SetLevel(_baseLv, _totalLv, _setData);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Recalc(System.IntPtr L)
	{
		try
		{
			// Recalc, Die, Free, Update and the smoke and hull-damage calls take only self; an
			// extra argument raises an error instead of being ignored.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			SimpleUnit obj = (SimpleUnit)LuaInterface.ToLua.CheckObject<SimpleUnit>(L, 1);
			obj.Recalc();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Die(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			SimpleUnit obj = (SimpleUnit)LuaInterface.ToLua.CheckObject<SimpleUnit>(L, 1);
			obj.Die();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Free(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			SimpleUnit obj = (SimpleUnit)LuaInterface.ToLua.CheckObject<SimpleUnit>(L, 1);
			obj.Free();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Update(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			SimpleUnit obj = (SimpleUnit)LuaInterface.ToLua.CheckObject<SimpleUnit>(L, 1);
			obj.Update();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StartSmoke(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			SimpleUnit obj = (SimpleUnit)LuaInterface.ToLua.CheckObject<SimpleUnit>(L, 1);
			obj.StartSmoke();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StopSmoke(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			SimpleUnit obj = (SimpleUnit)LuaInterface.ToLua.CheckObject<SimpleUnit>(L, 1);
			obj.StopSmoke();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StartHullDamage(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			SimpleUnit obj = (SimpleUnit)LuaInterface.ToLua.CheckObject<SimpleUnit>(L, 1);
			obj.StartHullDamage();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StopHullDamage(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			SimpleUnit obj = (SimpleUnit)LuaInterface.ToLua.CheckObject<SimpleUnit>(L, 1);
			obj.StopHullDamage();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AimTo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			SimpleUnit obj = (SimpleUnit)LuaInterface.ToLua.CheckObject<SimpleUnit>(L, 1);
			// ToVector3 reads the Lua vector in slot 2 into a Vector3 that is passed by value, so
			// AimTo cannot change the Lua-side vector.
			UnityEngine.Vector3 _direct = LuaInterface.ToLua.ToVector3(L, 2);
			obj.AimTo(_direct);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Teleport(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			SimpleUnit obj = (SimpleUnit)LuaInterface.ToLua.CheckObject<SimpleUnit>(L, 1);
			// Slot 2 is the position and slot 3 the direction. Both are Vector3, so passing them
			// in the wrong order in Lua still type-checks and silently swaps their meaning.
			UnityEngine.Vector3 _pos = LuaInterface.ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 _dir = LuaInterface.ToLua.ToVector3(L, 3);
			obj.Teleport(_pos, _dir);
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
			// Both operands are read untyped and cast to UnityEngine.Object, so Unity's overloaded
			// == decides the result and a destroyed object compares equal to null. An operand of
			// any other type makes the cast throw, which becomes a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			// A single boolean is pushed, so the callback returns 1.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_part(System.IntPtr L)
	{
		// o is declared outside the try so the catch can pass self to the error report together
		// with a message that names the field.
		object o = null;
		try
		{
			// ToObject performs no type check. If self is not a SimpleUnit, the cast below throws;
			// if self is nil, obj is null and the field read throws.
			o = LuaInterface.ToLua.ToObject(L, 1);
			SimpleUnit obj = (SimpleUnit)o;
			Part ret = obj.part;
			// The field's current reference is pushed, so a script that later changes the part
			// through it changes the part this unit holds.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index part on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_weapon(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SimpleUnit obj = (SimpleUnit)o;
			Weapon ret = obj.weapon;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index weapon on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_shieldGen(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SimpleUnit obj = (SimpleUnit)o;
			ShieldGen ret = obj.shieldGen;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index shieldGen on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_armor(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SimpleUnit obj = (SimpleUnit)o;
			Armor ret = obj.armor;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index armor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_model(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SimpleUnit obj = (SimpleUnit)o;
			Model ret = obj.model;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index model on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_powerSupply(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SimpleUnit obj = (SimpleUnit)o;
			int ret = obj.powerSupply;
			// powerSupply travels to Lua as an integer; the setter below reads it back through a
			// truncating number check.
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index powerSupply on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_score(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SimpleUnit obj = (SimpleUnit)o;
			// This getter is score's only binding, so scripts can read the value but never assign
			// it.
			int ret = obj.score;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index score on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_part(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SimpleUnit obj = (SimpleUnit)o;
			// CheckObject validates slot 2 as a Part before the assignment, so a value of the
			// wrong type throws and leaves the field unchanged; the other setters behave the same
			// way.
			Part arg0 = (Part)LuaInterface.ToLua.CheckObject<Part>(L, 2);
			obj.part = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index part on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_weapon(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SimpleUnit obj = (SimpleUnit)o;
			Weapon arg0 = (Weapon)LuaInterface.ToLua.CheckObject<Weapon>(L, 2);
			obj.weapon = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index weapon on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_shieldGen(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SimpleUnit obj = (SimpleUnit)o;
			ShieldGen arg0 = (ShieldGen)LuaInterface.ToLua.CheckObject<ShieldGen>(L, 2);
			obj.shieldGen = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index shieldGen on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_armor(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SimpleUnit obj = (SimpleUnit)o;
			Armor arg0 = (Armor)LuaInterface.ToLua.CheckObject<Armor>(L, 2);
			obj.armor = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index armor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_powerSupply(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			SimpleUnit obj = (SimpleUnit)o;
			// The value is truncated like the Init levels, so u.powerSupply = 12.9 stores 12.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.powerSupply = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index powerSupply on a nil value");
		}
	}
}
