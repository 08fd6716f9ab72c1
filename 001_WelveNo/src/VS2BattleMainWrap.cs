/// <summary>
/// Binds the VS2BattleMain scene component to Lua, so scripts can create units, show tutorials, end
/// or quit the battle, and read or write the component's fields. Register builds the Lua class
/// table for a LuaState, mapping each Lua-visible name to one static callback below. Each callback
/// receives the raw Lua state and reads its arguments from the stack. For instance members, stack
/// index 1 is the VS2BattleMain receiver. The callback then calls into the component, pushes any
/// result and returns how many values it pushed. Every C# exception is caught and handed to
/// toluaL_exception, so failures are raised as Lua errors in the calling script.
/// </summary>
public class VS2BattleMainWrap {
	static public void Register(LuaInterface.LuaState L)
	{
		// Passing MonoBehaviour as the base type lets lookups for members not registered here fall
		// back to the base type's Lua bindings. Every registration below attaches to the table
		// opened here.
		L.BeginClass(typeof(VS2BattleMain), typeof(UnityEngine.MonoBehaviour), null);
		// The string is the name scripts use, for example main:CreateUnitOther(...). The second
		// argument is the static callback that runs when that name is called.
		L.RegFunction("CreateUnitOther", CreateUnitOther);
		L.RegFunction("CreateCustomUnit", CreateCustomUnit);
		L.RegFunction("CreateUnit", CreateUnit);
		L.RegFunction("CreateUnitBossEnemy1", CreateUnitBossEnemy1);
		L.RegFunction("CreatePrefabUnit", CreatePrefabUnit);
		L.RegFunction("Quit", Quit);
		L.RegFunction("BattleQuit", BattleQuit);
		L.RegFunction("ShowTutorialDelay", ShowTutorialDelay);
		L.RegFunction("ShowTutorial", ShowTutorial);
		L.RegFunction("GameWin", GameWin);
		L.RegFunction("GameLose", GameLose);
		L.RegFunction("GameEnd", GameEnd);
		L.RegFunction("BaseDestroy", BaseDestroy);
		// Installed as the __eq metamethod, so Lua's == on two of these objects compares them
		// through UnityEngine.Object equality and not by userdata identity.
		L.RegFunction("__eq", op_Equality);
		// The library's shared __tostring handler is reused here, so no per-class callback exists
		// for string conversion.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// instance is static on VS2BattleMain, so its getter and setter never read a receiver from
		// index 1. Scripts reach it through the class table.
		L.RegVar("instance", get_instance, set_instance);
		// Registered as a fixed constant and not as a getter. Lua sees the value 3 captured at
		// registration and never reads the C# object for it.
		L.RegConstant("chlCount", 3);
		// Each RegVar pairs one getter with one setter. Reading main.uiPlay in Lua runs
		// get_uiPlay, and assigning it runs set_uiPlay.
		L.RegVar("uiPlay", get_uiPlay, set_uiPlay);
		L.RegVar("uiWin", get_uiWin, set_uiWin);
		L.RegVar("uiLose", get_uiLose, set_uiLose);
		L.RegVar("uiTutorial", get_uiTutorial, set_uiTutorial);
		L.RegVar("netProblemGameStop", get_netProblemGameStop, set_netProblemGameStop);
		L.RegVar("imagePlayMask", get_imagePlayMask, set_imagePlayMask);
		L.RegVar("channelCaptures", get_channelCaptures, set_channelCaptures);
		L.RegVar("channelIndictor", get_channelIndictor, set_channelIndictor);
		L.RegVar("player0Color", get_player0Color, set_player0Color);
		L.RegVar("enemy1Color", get_enemy1Color, set_enemy1Color);
		L.RegVar("baseHulls", get_baseHulls, set_baseHulls);
		L.RegVar("player0Building", get_player0Building, set_player0Building);
		L.RegVar("enemy1Building", get_enemy1Building, set_enemy1Building);
		L.RegVar("player0Skill", get_player0Skill, set_player0Skill);
		L.RegVar("enemy1Skill", get_enemy1Skill, set_enemy1Skill);
		L.RegVar("player0itemSkill", get_player0itemSkill, set_player0itemSkill);
		L.RegVar("enemyAi", get_enemyAi, set_enemyAi);
		L.RegVar("bossKillMission", get_bossKillMission, set_bossKillMission);
		L.RegVar("eventTurretShieldLock", get_eventTurretShieldLock, set_eventTurretShieldLock);
		L.RegVar("eventPlayerTurretShieldLock", get_eventPlayerTurretShieldLock, set_eventPlayerTurretShieldLock);
		// The setter slot is null, so initBattleOK is read-only from Lua. A script can only
		// observe the flag, never set it.
		L.RegVar("initBattleOK", get_initBattleOK, null);
		// Closes the class table opened by BeginClass. All registrations above must stay between
		// these two calls.
		L.EndClass();
	}

	/// <summary>
	/// Marks the method as a native callback target, because Lua calls it through a function
	/// pointer. Ahead-of-time builds need this, which is why every callback below carries the same
	/// attribute.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CreateUnitOther(System.IntPtr L)
	{
		try
		{
			// CreateUnitOther has a single form: the receiver plus five arguments, six stack slots
			// in all. Any other count raises a Lua error before the component is touched.
			LuaInterface.ToLua.CheckArgsCount(L, 6);
			VS2BattleMain obj = (VS2BattleMain)LuaInterface.ToLua.CheckObject<VS2BattleMain>(L, 1);
			// luaL_checknumber returns a double, and the cast to Int32 truncates toward zero: 2.9
			// becomes 2 and -1.5 becomes -1. A value outside the Int32 range gives an unspecified
			// result in unchecked C#.
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			System.Int32 arg3 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			// Position 6 must be a System.Type value pushed into Lua. A plain string naming a type
			// does not satisfy this check.
			System.Type arg4 = LuaInterface.ToLua.CheckMonoType(L, 6);
			VSUnitAI o = obj.CreateUnitOther(arg0, arg1, arg2, arg3, arg4);
			// The VSUnitAI returned by the component is pushed as the single Lua result, which is
			// why the callback returns 1.
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			// Converts the exception into a Lua error, so a failure inside obj.CreateUnitOther
			// reaches the script as an error and not as an unhandled C# exception.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CreateCustomUnit(System.IntPtr L)
	{
		try
		{
			// lua_gettop counts every value on the stack, including the receiver at index 1. A
			// call main:CreateCustomUnit(a, b, c) therefore gives 4.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// The overload is chosen only by argument count, never by argument type. With 4 slots,
			// both trailing floats are filled with 0f.
			if (count == 4)
			{
				VS2BattleMain obj = (VS2BattleMain)LuaInterface.ToLua.CheckObject<VS2BattleMain>(L, 1);
				System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg1 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				// The two omitted float parameters are passed as 0f, so scripts that leave them
				// out get exactly the same call as passing 0, 0 explicitly.
				CustomUnit o = obj.CreateCustomUnit(arg0, arg1, arg2, 0f, 0f);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 5)
			{
				// Five slots: the fourth argument is read as a float, and only the last float
				// parameter defaults to 0f.
				VS2BattleMain obj = (VS2BattleMain)LuaInterface.ToLua.CheckObject<VS2BattleMain>(L, 1);
				System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg1 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				// The double from Lua is narrowed to float, so very precise values lose digits.
				// For example, 0.1 becomes the nearest single-precision value.
				System.Single arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				CustomUnit o = obj.CreateCustomUnit(arg0, arg1, arg2, arg3, 0f);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 6)
			{
				// Six slots supply every parameter, so this branch passes no defaults.
				VS2BattleMain obj = (VS2BattleMain)LuaInterface.ToLua.CheckObject<VS2BattleMain>(L, 1);
				System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg1 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				System.Single arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				System.Single arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				CustomUnit o = obj.CreateCustomUnit(arg0, arg1, arg2, arg3, arg4);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else
			{
				// Reached for any count other than 4, 5 or 6. For example, calling with only the
				// receiver and two numbers gives 3 and lands here.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: VS2BattleMain.CreateCustomUnit");
			}
		}
		catch(System.Exception e)
		{
			// Catches errors from the argument checks inside the branches as well as from
			// CreateCustomUnit itself.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CreateUnit(System.IntPtr L)
	{
		try
		{
			// CreateUnit accepts 4 to 7 stack slots. The branches below map the missing trailing
			// arguments to fixed defaults.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// With 4 slots (receiver, int, DataGenericUnit, int), the float defaults to 0f, the
			// flag to false, and the last float to 0f.
			if (count == 4)
			{
				VS2BattleMain obj = (VS2BattleMain)LuaInterface.ToLua.CheckObject<VS2BattleMain>(L, 1);
				System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				// Position 3 must hold a DataGenericUnit object. Any other value type fails this
				// check and becomes a Lua error through the catch below.
				DataGenericUnit arg1 = (DataGenericUnit)LuaInterface.ToLua.CheckObject<DataGenericUnit>(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				// Defaults here are 0f, false, 0f. Changing the component's own parameter defaults
				// does not change what Lua callers get, because these values are written out.
				Unit o = obj.CreateUnit(arg0, arg1, arg2, 0f, false, 0f);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 5)
			{
				VS2BattleMain obj = (VS2BattleMain)LuaInterface.ToLua.CheckObject<VS2BattleMain>(L, 1);
				System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				DataGenericUnit arg1 = (DataGenericUnit)LuaInterface.ToLua.CheckObject<DataGenericUnit>(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				// With 5 slots the script supplies the first float, while the flag and the last
				// float still fall back to false and 0f.
				System.Single arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				Unit o = obj.CreateUnit(arg0, arg1, arg2, arg3, false, 0f);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 6)
			{
				VS2BattleMain obj = (VS2BattleMain)LuaInterface.ToLua.CheckObject<VS2BattleMain>(L, 1);
				System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				DataGenericUnit arg1 = (DataGenericUnit)LuaInterface.ToLua.CheckObject<DataGenericUnit>(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				System.Single arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				// Position 6 must be a Lua boolean. In Lua, 0 counts as true, so scripts should
				// pass true or false explicitly.
				System.Boolean arg4 = LuaInterface.LuaDLL.luaL_checkboolean(L, 6);
				Unit o = obj.CreateUnit(arg0, arg1, arg2, arg3, arg4, 0f);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 7)
			{
				// Only the 7-slot form can set the final float. To give it a value, a script must
				// also pass the earlier float and boolean.
				VS2BattleMain obj = (VS2BattleMain)LuaInterface.ToLua.CheckObject<VS2BattleMain>(L, 1);
				System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				DataGenericUnit arg1 = (DataGenericUnit)LuaInterface.ToLua.CheckObject<DataGenericUnit>(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				System.Single arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				System.Boolean arg4 = LuaInterface.LuaDLL.luaL_checkboolean(L, 6);
				// Trace: main:CreateUnit(1, data, 2, 0.5, true, 3) gives 7 slots, and the call
				// becomes CreateUnit(1, data, 2, 0.5f, true, 3f).
				System.Single arg5 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 7);
				Unit o = obj.CreateUnit(arg0, arg1, arg2, arg3, arg4, arg5);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else
			{
				// Reached for fewer than 4 or more than 7 slots. The message names the method so
				// the script author can find the bad call.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: VS2BattleMain.CreateUnit");
			}
		}
		catch(System.Exception e)
		{
			// Exceptions thrown by the created unit's setup inside CreateUnit also end here and
			// surface as Lua errors.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CreateUnitBossEnemy1(System.IntPtr L)
	{
		try
		{
			// CreateUnitBossEnemy1 takes the same leading arguments as CreateUnit but has two
			// optional floats and no boolean.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Four slots means neither float was given, so both are passed as 0f.
			if (count == 4)
			{
				VS2BattleMain obj = (VS2BattleMain)LuaInterface.ToLua.CheckObject<VS2BattleMain>(L, 1);
				System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				DataGenericUnit arg1 = (DataGenericUnit)LuaInterface.ToLua.CheckObject<DataGenericUnit>(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				// The result is typed as Unit and pushed as a single value, which may be nil in
				// Lua if the component returns null.
				Unit o = obj.CreateUnitBossEnemy1(arg0, arg1, arg2, 0f, 0f);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 5)
			{
				VS2BattleMain obj = (VS2BattleMain)LuaInterface.ToLua.CheckObject<VS2BattleMain>(L, 1);
				System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				DataGenericUnit arg1 = (DataGenericUnit)LuaInterface.ToLua.CheckObject<DataGenericUnit>(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				System.Single arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				Unit o = obj.CreateUnitBossEnemy1(arg0, arg1, arg2, arg3, 0f);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 6)
			{
				// With six slots both floats come from the script, and nothing is defaulted.
				VS2BattleMain obj = (VS2BattleMain)LuaInterface.ToLua.CheckObject<VS2BattleMain>(L, 1);
				System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				DataGenericUnit arg1 = (DataGenericUnit)LuaInterface.ToLua.CheckObject<DataGenericUnit>(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				System.Single arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				System.Single arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				Unit o = obj.CreateUnitBossEnemy1(arg0, arg1, arg2, arg3, arg4);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else
			{
				// Counts outside 4 to 6 end here. For example, adding a boolean as CreateUnit
				// allows would make 7 slots and raise this error.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: VS2BattleMain.CreateUnitBossEnemy1");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CreatePrefabUnit(System.IntPtr L)
	{
		try
		{
			// CreatePrefabUnit uses the same 4, 5 or 6 slot shape as CreateUnitBossEnemy1, with
			// the same order of int, DataGenericUnit, int and two optional floats.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 4)
			{
				VS2BattleMain obj = (VS2BattleMain)LuaInterface.ToLua.CheckObject<VS2BattleMain>(L, 1);
				System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				DataGenericUnit arg1 = (DataGenericUnit)LuaInterface.ToLua.CheckObject<DataGenericUnit>(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				// Both optional floats default to 0f when the script passes only the three
				// required arguments.
				Unit o = obj.CreatePrefabUnit(arg0, arg1, arg2, 0f, 0f);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 5)
			{
				VS2BattleMain obj = (VS2BattleMain)LuaInterface.ToLua.CheckObject<VS2BattleMain>(L, 1);
				System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				DataGenericUnit arg1 = (DataGenericUnit)LuaInterface.ToLua.CheckObject<DataGenericUnit>(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				System.Single arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				// Only the second float defaults here. The first float comes from stack slot 5,
				// narrowed from double.
				Unit o = obj.CreatePrefabUnit(arg0, arg1, arg2, arg3, 0f);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 6)
			{
				VS2BattleMain obj = (VS2BattleMain)LuaInterface.ToLua.CheckObject<VS2BattleMain>(L, 1);
				System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				DataGenericUnit arg1 = (DataGenericUnit)LuaInterface.ToLua.CheckObject<DataGenericUnit>(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				System.Single arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				System.Single arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				// All five parameters come from the script, in stack order 2 through 6.
				Unit o = obj.CreatePrefabUnit(arg0, arg1, arg2, arg3, arg4);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else
			{
				// The error text names CreatePrefabUnit so a wrong argument count can be traced to
				// this call.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: VS2BattleMain.CreatePrefabUnit");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Quit(System.IntPtr L)
	{
		try
		{
			// Only the receiver is allowed. Passing any extra argument, even nil, changes the
			// count and raises a Lua error.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			VS2BattleMain obj = (VS2BattleMain)LuaInterface.ToLua.CheckObject<VS2BattleMain>(L, 1);
			// Nothing is pushed, so the callback returns 0 and the Lua call yields no values.
			obj.Quit();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int BattleQuit(System.IntPtr L)
	{
		try
		{
			// BattleQuit has the same receiver-only shape as Quit and is a separate component
			// method.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			VS2BattleMain obj = (VS2BattleMain)LuaInterface.ToLua.CheckObject<VS2BattleMain>(L, 1);
			// Any exception thrown by the component during BattleQuit is reported to the script
			// through the catch below.
			obj.BattleQuit();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ShowTutorialDelay(System.IntPtr L)
	{
		try
		{
			// Exactly two slots are needed: the receiver and one VSDialogCondition.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			VS2BattleMain obj = (VS2BattleMain)LuaInterface.ToLua.CheckObject<VS2BattleMain>(L, 1);
			// Uses the non-generic CheckObject, which checks the value at index 2 against the
			// VSDialogCondition Type passed at run time, then casts it.
			VSDialogCondition arg0 = (VSDialogCondition)LuaInterface.ToLua.CheckObject(L, 2, typeof(VSDialogCondition));
			obj.ShowTutorialDelay(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ShowTutorial(System.IntPtr L)
	{
		try
		{
			// ShowTutorial checks the same receiver-plus-one-argument shape as ShowTutorialDelay.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			VS2BattleMain obj = (VS2BattleMain)LuaInterface.ToLua.CheckObject<VS2BattleMain>(L, 1);
			// Type check and cast work the same way as in ShowTutorialDelay, so the two calls
			// accept the same values from Lua.
			VSDialogCondition arg0 = (VSDialogCondition)LuaInterface.ToLua.CheckObject(L, 2, typeof(VSDialogCondition));
			obj.ShowTutorial(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GameWin(System.IntPtr L)
	{
		try
		{
			// GameWin takes no arguments besides the receiver.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			VS2BattleMain obj = (VS2BattleMain)LuaInterface.ToLua.CheckObject<VS2BattleMain>(L, 1);
			obj.GameWin();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GameLose(System.IntPtr L)
	{
		try
		{
			// GameLose has the same receiver-only shape as GameWin and GameEnd's receiver check.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			VS2BattleMain obj = (VS2BattleMain)LuaInterface.ToLua.CheckObject<VS2BattleMain>(L, 1);
			obj.GameLose();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GameEnd(System.IntPtr L)
	{
		try
		{
			// GameEnd needs exactly one integer after the receiver.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			VS2BattleMain obj = (VS2BattleMain)LuaInterface.ToLua.CheckObject<VS2BattleMain>(L, 1);
			// The number is truncated toward zero, so GameEnd(1.7) from Lua passes 1.
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.GameEnd(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int BaseDestroy(System.IntPtr L)
	{
		try
		{
			// BaseDestroy also takes one integer after the receiver, truncated from the Lua number
			// the same way.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			VS2BattleMain obj = (VS2BattleMain)LuaInterface.ToLua.CheckObject<VS2BattleMain>(L, 1);
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// No value is pushed back, so scripts cannot read a result from BaseDestroy.
			obj.BaseDestroy(arg0);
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
			// Lua calls __eq only when both operands are of the same kind, so a comparison such as
			// x == nil is settled by Lua and never reaches this method.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check. If either operand is not a UnityEngine.Object, the cast
			// throws and the comparison becomes a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// UnityEngine.Object's == operator treats a destroyed object as equal to null, so two
			// destroyed objects can compare equal here.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_instance(System.IntPtr L)
	{
		try
		{
			// Reads the static field, so no receiver is taken from the stack. Lua gets nil if
			// instance is null.
			LuaInterface.ToLua.Push(L, VS2BattleMain.instance);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_uiPlay(System.IntPtr L)
	{
		// o is declared outside the try so the catch can pass it on. The message then names the
		// field when the receiver is nil.
		object o = null;

		try
		{
			// Index 1 is the table being indexed. ToObject does no type check, so a wrong type
			// fails at the cast on the next line.
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// If obj is null, reading uiPlay throws a NullReferenceException. The catch turns this
			// into the message naming uiPlay.
			VS2BattlePlayUI ret = obj.uiPlay;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index uiPlay on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_uiWin(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// uiWin is pushed as it stands, so a field that was never assigned reaches Lua as nil.
			VS2BattleWinUI ret = obj.uiWin;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index uiWin on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_uiLose(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// uiLose is read and pushed the same way as uiWin and uiPlay.
			VS2BattleLoseUI ret = obj.uiLose;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index uiLose on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_uiTutorial(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			UnityEngine.GameObject ret = obj.uiTutorial;
			// PushSealed is used because GameObject is a sealed type, so the runtime type always
			// equals the declared one.
			LuaInterface.ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index uiTutorial on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_netProblemGameStop(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// The NetProblemGameStop reference is pushed, and a null field becomes nil in Lua.
			NetProblemGameStop ret = obj.netProblemGameStop;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index netProblemGameStop on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_imagePlayMask(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// The Image component is pushed as an object reference, and no new Image is created.
			UnityEngine.UI.Image ret = obj.imagePlayMask;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index imagePlayMask on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_channelCaptures(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// The array itself is pushed. A null array reaches Lua as nil.
			VS2ChannelCapture[] ret = obj.channelCaptures;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index channelCaptures on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_channelIndictor(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// channelIndictor is pushed the same way as channelCaptures.
			VS2ChannelIndictor[] ret = obj.channelIndictor;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index channelIndictor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_player0Color(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// Color is a struct, so ret is a copy. Nothing done to the pushed value writes back
			// into player0Color. Only set_player0Color changes the field.
			UnityEngine.Color ret = obj.player0Color;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index player0Color on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_enemy1Color(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// Same copy rule as player0Color: scripts that change enemy1Color must assign the
			// whole color back through the setter.
			UnityEngine.Color ret = obj.enemy1Color;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index enemy1Color on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_baseHulls(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// The BaseHull array is pushed with the same Push overload used for the other arrays,
			// and a null field becomes nil.
			BaseHull[] ret = obj.baseHulls;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index baseHulls on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_player0Building(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// player0Building is pushed with PushObject, the same call used below for the skill
			// and AI fields.
			VS2PlayerBuilding ret = obj.player0Building;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index player0Building on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_enemy1Building(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// enemy1Building uses the same VS2PlayerBuilding type and push call as
			// player0Building.
			VS2PlayerBuilding ret = obj.enemy1Building;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index enemy1Building on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_player0Skill(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// player0Skill and enemy1Skill both hold BaseSkill values and are read the same way.
			BaseSkill ret = obj.player0Skill;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index player0Skill on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_enemy1Skill(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			BaseSkill ret = obj.enemy1Skill;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index enemy1Skill on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_player0itemSkill(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// The item skill has its own type, VSItemSkill, separate from the BaseSkill fields
			// above.
			VSItemSkill ret = obj.player0itemSkill;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index player0itemSkill on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_enemyAi(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// The enemy AI is pushed as a VS3PlayerAI object, and a null field becomes nil.
			VS3PlayerAI ret = obj.enemyAi;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index enemyAi on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_bossKillMission(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			bool ret = obj.bossKillMission;
			// The bool is pushed as a plain Lua boolean, so scripts can test it directly in an if
			// statement.
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index bossKillMission on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_eventTurretShieldLock(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// eventTurretShieldLock and eventPlayerTurretShieldLock are independent flags, each
			// with its own getter and setter.
			bool ret = obj.eventTurretShieldLock;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index eventTurretShieldLock on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_eventPlayerTurretShieldLock(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			bool ret = obj.eventPlayerTurretShieldLock;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index eventPlayerTurretShieldLock on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_initBattleOK(System.IntPtr L)
	{
		object o = null;

		try
		{
			// This getter is the only Lua access to initBattleOK, because Register passes no
			// setter for it.
			o = LuaInterface.ToLua.ToObject(L, 1);
		VS2BattleMain obj = (VS2BattleMain)o;
		// A nil receiver throws here and is reported with the initBattleOK message.
		bool ret = obj.initBattleOK;
		LuaInterface.LuaDLL.lua_pushboolean(L, ret);
		return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index initBattleOK on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_instance(System.IntPtr L)
	{
		try
		{
			// The new value sits at index 2. As a static setter, it never reads index 1. A value
			// of another type fails the check and leaves instance unchanged.
			VS2BattleMain arg0 = (VS2BattleMain)LuaInterface.ToLua.CheckObject<VS2BattleMain>(L, 2);
			VS2BattleMain.instance = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_uiPlay(System.IntPtr L)
	{
		object o = null;

		try
		{
			// For instance setters, index 1 is the object being assigned into and index 2 is the
			// new value.
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// The value is checked before the assignment. A mismatched type raises a Lua error and
			// leaves uiPlay as it was.
			VS2BattlePlayUI arg0 = (VS2BattlePlayUI)LuaInterface.ToLua.CheckObject<VS2BattlePlayUI>(L, 2);
			obj.uiPlay = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index uiPlay on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_uiWin(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// Only a VS2BattleWinUI passes this check.
			VS2BattleWinUI arg0 = (VS2BattleWinUI)LuaInterface.ToLua.CheckObject<VS2BattleWinUI>(L, 2);
			obj.uiWin = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index uiWin on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_uiLose(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// Only a VS2BattleLoseUI is accepted for uiLose.
			VS2BattleLoseUI arg0 = (VS2BattleLoseUI)LuaInterface.ToLua.CheckObject<VS2BattleLoseUI>(L, 2);
			obj.uiLose = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index uiLose on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_uiTutorial(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// Uses the non-generic CheckObject with the GameObject Type, unlike the generic checks
			// used by most other setters.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.uiTutorial = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index uiTutorial on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_netProblemGameStop(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// The value must be a NetProblemGameStop. Otherwise the field is not changed.
			NetProblemGameStop arg0 = (NetProblemGameStop)LuaInterface.ToLua.CheckObject<NetProblemGameStop>(L, 2);
			obj.netProblemGameStop = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index netProblemGameStop on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_imagePlayMask(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// Position 2 must be a UnityEngine.UI.Image.
			UnityEngine.UI.Image arg0 = (UnityEngine.UI.Image)LuaInterface.ToLua.CheckObject<UnityEngine.UI.Image>(L, 2);
			obj.imagePlayMask = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index imagePlayMask on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_channelCaptures(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// CheckObjectArray requires a value convertible to a VS2ChannelCapture array. The
			// result replaces the field reference.
			VS2ChannelCapture[] arg0 = LuaInterface.ToLua.CheckObjectArray<VS2ChannelCapture>(L, 2);
			obj.channelCaptures = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index channelCaptures on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_channelIndictor(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// channelIndictor is set through the same CheckObjectArray call, typed as
			// VS2ChannelIndictor.
			VS2ChannelIndictor[] arg0 = LuaInterface.ToLua.CheckObjectArray<VS2ChannelIndictor>(L, 2);
			obj.channelIndictor = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index channelIndictor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_player0Color(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// ToColor reads the Lua value at index 2 as a Color without the Check step the other
			// setters use.
			UnityEngine.Color arg0 = LuaInterface.ToLua.ToColor(L, 2);
			obj.player0Color = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index player0Color on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_enemy1Color(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// enemy1Color is read with ToColor the same way as player0Color.
			UnityEngine.Color arg0 = LuaInterface.ToLua.ToColor(L, 2);
			obj.enemy1Color = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index enemy1Color on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_baseHulls(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// The whole baseHulls array is replaced, not updated element by element.
			BaseHull[] arg0 = LuaInterface.ToLua.CheckObjectArray<BaseHull>(L, 2);
			obj.baseHulls = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index baseHulls on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_player0Building(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// player0Building and enemy1Building accept the same type, so the same building object
			// could be assigned to both.
			VS2PlayerBuilding arg0 = (VS2PlayerBuilding)LuaInterface.ToLua.CheckObject<VS2PlayerBuilding>(L, 2);
			obj.player0Building = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index player0Building on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_enemy1Building(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			VS2PlayerBuilding arg0 = (VS2PlayerBuilding)LuaInterface.ToLua.CheckObject<VS2PlayerBuilding>(L, 2);
			obj.enemy1Building = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index enemy1Building on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_player0Skill(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// The value must be a BaseSkill object, or the call fails before assignment.
			BaseSkill arg0 = (BaseSkill)LuaInterface.ToLua.CheckObject<BaseSkill>(L, 2);
			obj.player0Skill = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index player0Skill on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_enemy1Skill(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			BaseSkill arg0 = (BaseSkill)LuaInterface.ToLua.CheckObject<BaseSkill>(L, 2);
			obj.enemy1Skill = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index enemy1Skill on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_player0itemSkill(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// Only a VSItemSkill is accepted for player0itemSkill.
			VSItemSkill arg0 = (VSItemSkill)LuaInterface.ToLua.CheckObject<VSItemSkill>(L, 2);
			obj.player0itemSkill = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index player0itemSkill on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_enemyAi(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// Position 2 must be a VS3PlayerAI.
			VS3PlayerAI arg0 = (VS3PlayerAI)LuaInterface.ToLua.CheckObject<VS3PlayerAI>(L, 2);
			obj.enemyAi = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index enemyAi on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_bossKillMission(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// luaL_checkboolean requires a Lua boolean at index 2 before bossKillMission is
			// changed.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.bossKillMission = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index bossKillMission on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_eventTurretShieldLock(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// eventTurretShieldLock is set the same way, with a boolean checked at index 2.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.eventTurretShieldLock = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index eventTurretShieldLock on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_eventPlayerTurretShieldLock(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			VS2BattleMain obj = (VS2BattleMain)o;
			// This is the last writable flag. The write happens only after the boolean check
			// passes, so a wrong type leaves the flag unchanged.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.eventPlayerTurretShieldLock = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index eventPlayerTurretShieldLock on a nil value");
		}
	}
}
