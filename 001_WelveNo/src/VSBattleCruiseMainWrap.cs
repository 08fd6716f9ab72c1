/*
 * Binds VSBattleCruiseMain to Lua through ToLua. Register declares the class to a LuaState as a
 * MonoBehaviour subclass and maps each Lua name to a static callback here. Each callback reads its
 * arguments from the Lua stack at L, with the instance or property owner in slot 1. It then calls
 * the matching C# member, pushes any result and returns how many values it pushed. C# exceptions
 * are caught and handed to toluaL_exception, so scripts see Lua errors instead of exceptions
 * crossing the native boundary. The only shared state is the static instance field, read and
 * written through the instance property.
 */
using System;
using LuaInterface;

public class VSBattleCruiseMainWrap
{
	/// <summary>
	/// The attribute lets this static method be handed to native Lua as a function pointer when
	/// code is compiled ahead of time; every callback in the class carries it for the same reason.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int CreateCustomUnit(IntPtr L)
	{
		try
		{
			// Exactly five stack slots are required: self plus seat, defenderPos, dataID and
			// position. Any other count raises a Lua error before a unit is created.
			ToLua.CheckArgsCount(L, 5);
			VSBattleCruiseMain obj = (VSBattleCruiseMain)ToLua.CheckObject<VSBattleCruiseMain>(L, 1);
			// luaL_checknumber returns a double and raises a Lua error for non-numbers; the int
			// cast truncates toward zero, so 2.7 becomes seat 2.
			int seat = (int)LuaDLL.luaL_checknumber(L, 2);
			int defenderPos = (int)LuaDLL.luaL_checknumber(L, 3);
			int dataID = (int)LuaDLL.luaL_checknumber(L, 4);
			// Slot 5 is read as a Lua Vector3 value and converted to a UnityEngine.Vector3 struct.
			UnityEngine.Vector3 position = ToLua.ToVector3(L, 5);
			CustomUnit o = obj.CreateCustomUnit(seat, defenderPos, dataID, position);
			// Pushing the created unit and returning 1 gives the script one result; a null unit
			// arrives in Lua as nil.
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			// The exception becomes a Lua error, and its return value is passed straight back to
			// the Lua runtime.
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int CreatePrefabUnit(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 5);
			VSBattleCruiseMain obj = (VSBattleCruiseMain)ToLua.CheckObject<VSBattleCruiseMain>(L, 1);
			int seat = (int)LuaDLL.luaL_checknumber(L, 2);
			int defenderPos = (int)LuaDLL.luaL_checknumber(L, 3);
			// Unlike CreateCustomUnit, which takes a numeric data id, slot 4 must hold a
			// DataGenericUnit object; another type raises a Lua error.
			DataGenericUnit ugdata = (DataGenericUnit)ToLua.CheckObject<DataGenericUnit>(L, 4);
			UnityEngine.Vector3 position = ToLua.ToVector3(L, 5);
			Unit o = obj.CreatePrefabUnit(seat, defenderPos, ugdata, position);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int CreateUnit(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 5);
			VSBattleCruiseMain obj = (VSBattleCruiseMain)ToLua.CheckObject<VSBattleCruiseMain>(L, 1);
			int seat = (int)LuaDLL.luaL_checknumber(L, 2);
			int defenderPos = (int)LuaDLL.luaL_checknumber(L, 3);
			DataGenericUnit ugdata = (DataGenericUnit)ToLua.CheckObject<DataGenericUnit>(L, 4);
			UnityEngine.Vector3 position = ToLua.ToVector3(L, 5);
			// CreateUnit gets the same argument checks as CreatePrefabUnit and hands them to a
			// different VSBattleCruiseMain method.
			Unit o = obj.CreateUnit(seat, defenderPos, ugdata, position);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int Quit(IntPtr L)
	{
		try
		{
			// Quit takes only self and returns 0 because nothing is pushed back.
			ToLua.CheckArgsCount(L, 1);
			VSBattleCruiseMain obj = (VSBattleCruiseMain)ToLua.CheckObject<VSBattleCruiseMain>(L, 1);
			obj.Quit();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int OnClickPause(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			VSBattleCruiseMain obj = (VSBattleCruiseMain)ToLua.CheckObject<VSBattleCruiseMain>(L, 1);
			// Lets scripts trigger the same pause path by name, with no arguments besides self.
			obj.OnClickPause();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int GameWin(IntPtr L)
	{
		try
		{
			// The C# overload is chosen from the stack size, because Lua cannot pick between
			// overloads itself. For example, inst:GameWin() gives top 1 and wins immediately,
			// while inst:GameWin(1.5) gives top 2 and passes delayTime 1.5f.
			int count = LuaDLL.lua_gettop(L);
			if (count == 1)
			{
				VSBattleCruiseMain obj = (VSBattleCruiseMain)ToLua.CheckObject<VSBattleCruiseMain>(L, 1);
				obj.GameWin();
				return 0;
			}
			else if (count == 2)
			{
				VSBattleCruiseMain obj = (VSBattleCruiseMain)ToLua.CheckObject<VSBattleCruiseMain>(L, 1);
				// The Lua double is narrowed to float for the C# parameter.
				float delayTime = (float)LuaDLL.luaL_checknumber(L, 2);
				obj.GameWin(delayTime);
				return 0;
			}
			else
			{
				// Any other count, such as zero or three values, raises a Lua error carrying this
				// message.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: VSBattleCruiseMain.GameWin");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int GameLose(IntPtr L)
	{
		try
		{
			// Same dispatch as GameWin: one slot calls GameLose() and two slots add a float delay.
			int count = LuaDLL.lua_gettop(L);
			if (count == 1)
			{
				VSBattleCruiseMain obj = (VSBattleCruiseMain)ToLua.CheckObject<VSBattleCruiseMain>(L, 1);
				obj.GameLose();
				return 0;
			}
			else if (count == 2)
			{
				VSBattleCruiseMain obj = (VSBattleCruiseMain)ToLua.CheckObject<VSBattleCruiseMain>(L, 1);
				float delayTime = (float)LuaDLL.luaL_checknumber(L, 2);
				obj.GameLose(delayTime);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: VSBattleCruiseMain.GameLose");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int GameEnd(IntPtr L)
	{
		try
		{
			// Counts are shifted by one because status comes before the optional delay. For
			// example, inst:GameEnd(1) gives top 2, and inst:GameEnd(1, 2.0) gives top 3, which
			// passes status 1 and delayTime 2f.
			int count = LuaDLL.lua_gettop(L);
			if (count == 2)
			{
				VSBattleCruiseMain obj = (VSBattleCruiseMain)ToLua.CheckObject<VSBattleCruiseMain>(L, 1);
				// status is truncated to int, so 1.9 arrives as 1.
				int status = (int)LuaDLL.luaL_checknumber(L, 2);
				obj.GameEnd(status);
				return 0;
			}
			else if (count == 3)
			{
				VSBattleCruiseMain obj = (VSBattleCruiseMain)ToLua.CheckObject<VSBattleCruiseMain>(L, 1);
				int status = (int)LuaDLL.luaL_checknumber(L, 2);
				float delayTime = (float)LuaDLL.luaL_checknumber(L, 3);
				obj.GameEnd(status, delayTime);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: VSBattleCruiseMain.GameEnd");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject is used instead of a checked read, so either side may be nil. A value that
			// is not a UnityEngine.Object fails the cast, and the catch below turns that into a
			// Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Both operands are typed UnityEngine.Object, so Unity's overloaded equality runs; a
			// destroyed object compares equal to nil.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_instance(IntPtr L)
	{
		try
		{
			// The static field is read without looking at slot 1, so an unset instance reaches Lua
			// as nil.
			ToLua.Push(L, VSBattleCruiseMain.instance);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_uiPlay(IntPtr L)
	{
		// o is declared outside the try so the catch can give toluaL_exception the object together
		// with the nil-index message. If slot 1 is nil, reading the field throws, and that message
		// applies.
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleCruiseMain obj = (VSBattleCruiseMain)o;
			VSBattleCruisePlayUI uiPlay = obj.uiPlay;
			ToLua.Push(L, uiPlay);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiPlay on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_uiWin(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleCruiseMain obj = (VSBattleCruiseMain)o;
			VSBattleCruiseWinUI uiWin = obj.uiWin;
			ToLua.Push(L, uiWin);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiWin on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_uiLose(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleCruiseMain obj = (VSBattleCruiseMain)o;
			VSBattleCruiseLoseUI uiLose = obj.uiLose;
			ToLua.Push(L, uiLose);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiLose on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_uiTutorial(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleCruiseMain obj = (VSBattleCruiseMain)o;
			UnityEngine.GameObject uiTutorial = obj.uiTutorial;
			// GameObject is sealed, so PushSealed can use its Lua type directly without checking
			// the runtime type.
			ToLua.PushSealed(L, uiTutorial);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiTutorial on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_netProblemGameStop(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleCruiseMain obj = (VSBattleCruiseMain)o;
			NetProblemGameStop netProblemGameStop = obj.netProblemGameStop;
			ToLua.Push(L, netProblemGameStop);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index netProblemGameStop on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_imagePlayMask(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleCruiseMain obj = (VSBattleCruiseMain)o;
			UnityEngine.UI.Image imagePlayMask = obj.imagePlayMask;
			ToLua.Push(L, imagePlayMask);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index imagePlayMask on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_baseUnits(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleCruiseMain obj = (VSBattleCruiseMain)o;
			Unit[] baseUnits = obj.baseUnits;
			// The Unit array is pushed as a single object rather than spread over several return
			// values.
			ToLua.Push(L, baseUnits);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index baseUnits on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_initBattleOK(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleCruiseMain obj = (VSBattleCruiseMain)o;
			bool initBattleOK = obj.initBattleOK;
			// The field is pushed as a Lua boolean; initBattleOK has no setter in Register.
			LuaDLL.lua_pushboolean(L, initBattleOK);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index initBattleOK on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_instance(IntPtr L)
	{
		try
		{
			// A property setter receives the owner in slot 1 and the new value in slot 2. Only
			// slot 2 is read, because instance is static.
			VSBattleCruiseMain instance = (VSBattleCruiseMain)ToLua.CheckObject<VSBattleCruiseMain>(L, 2);
			VSBattleCruiseMain.instance = instance;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_uiPlay(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleCruiseMain obj = (VSBattleCruiseMain)o;
			// Slot 2 must be a VSBattleCruisePlayUI. On a type mismatch the error is raised before
			// the assignment, so the field keeps its old value.
			VSBattleCruisePlayUI uiPlay = (VSBattleCruisePlayUI)ToLua.CheckObject<VSBattleCruisePlayUI>(L, 2);
			obj.uiPlay = uiPlay;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiPlay on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_uiWin(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleCruiseMain obj = (VSBattleCruiseMain)o;
			VSBattleCruiseWinUI uiWin = (VSBattleCruiseWinUI)ToLua.CheckObject<VSBattleCruiseWinUI>(L, 2);
			obj.uiWin = uiWin;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiWin on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_uiLose(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleCruiseMain obj = (VSBattleCruiseMain)o;
			VSBattleCruiseLoseUI uiLose = (VSBattleCruiseLoseUI)ToLua.CheckObject<VSBattleCruiseLoseUI>(L, 2);
			obj.uiLose = uiLose;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiLose on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_uiTutorial(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleCruiseMain obj = (VSBattleCruiseMain)o;
			// GameObject goes through the non-generic CheckObject with an explicit Type, while the
			// other setters use the generic form.
			UnityEngine.GameObject uiTutorial = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.uiTutorial = uiTutorial;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiTutorial on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_netProblemGameStop(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleCruiseMain obj = (VSBattleCruiseMain)o;
			NetProblemGameStop netProblemGameStop = (NetProblemGameStop)ToLua.CheckObject<NetProblemGameStop>(L, 2);
			obj.netProblemGameStop = netProblemGameStop;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index netProblemGameStop on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_imagePlayMask(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleCruiseMain obj = (VSBattleCruiseMain)o;
			UnityEngine.UI.Image imagePlayMask = (UnityEngine.UI.Image)ToLua.CheckObject<UnityEngine.UI.Image>(L, 2);
			obj.imagePlayMask = imagePlayMask;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index imagePlayMask on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_baseUnits(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			VSBattleCruiseMain obj = (VSBattleCruiseMain)o;
			// CheckObjectArray converts the Lua value into a Unit[], and the field is replaced
			// with that array as a whole.
			Unit[] baseUnits = ToLua.CheckObjectArray<Unit>(L, 2);
			obj.baseUnits = baseUnits;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index baseUnits on a nil value");
		}
	}

	public static void Register(LuaState L)
	{
		// Naming MonoBehaviour as the base lets Lua resolve members this wrapper doesn't register
		// through the base class binding.
		L.BeginClass(typeof(VSBattleCruiseMain), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("CreateCustomUnit", CreateCustomUnit);
		L.RegFunction("CreatePrefabUnit", CreatePrefabUnit);
		L.RegFunction("CreateUnit", CreateUnit);
		L.RegFunction("Quit", Quit);
		L.RegFunction("OnClickPause", OnClickPause);
		L.RegFunction("GameWin", GameWin);
		L.RegFunction("GameLose", GameLose);
		L.RegFunction("GameEnd", GameEnd);
		// These metamethods make Lua's == on two wrapped objects call op_Equality and make
		// tostring use ToLua's conversion.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs the getter and setter that Lua indexing and assignment invoke for that
		// name.
		L.RegVar("instance", get_instance, set_instance);
		// These are registered as numeric constants, so scripts read the fixed values 0 and 1
		// without any callback.
		L.RegConstant("channel", 0.0);
		L.RegConstant("chlCount", 1.0);
		L.RegVar("uiPlay", get_uiPlay, set_uiPlay);
		L.RegVar("uiWin", get_uiWin, set_uiWin);
		L.RegVar("uiLose", get_uiLose, set_uiLose);
		L.RegVar("uiTutorial", get_uiTutorial, set_uiTutorial);
		L.RegVar("netProblemGameStop", get_netProblemGameStop, set_netProblemGameStop);
		L.RegVar("imagePlayMask", get_imagePlayMask, set_imagePlayMask);
		L.RegVar("baseUnits", get_baseUnits, set_baseUnits);
		// Because the setter is null, scripts can read initBattleOK but cannot assign it through
		// this binding.
		L.RegVar("initBattleOK", get_initBattleOK, null);
		// EndClass closes the class opened by BeginClass; registrations after it would not belong
		// to VSBattleCruiseMain.
		L.EndClass();
	}
}
