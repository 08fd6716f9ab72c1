/*
 * Exposes the static members of CibaRandom to Lua through tolua. Register builds the Lua class
 * table and binds each name to a callback here. Each callback reads and converts its arguments
 * from the Lua stack, calls the matching static C# member, and pushes any result. It returns the
 * number of values pushed, which is what Lua takes as the result count. Two static RandomFunction
 * fields are also exposed as readable and writable variables, so Lua and C# share that state.
 * Register must run before any Lua script touches CibaRandom.
 */
using System;
using LuaInterface;

public class CibaRandomWrap
{
	public static void Register(LuaState L)
	{
	    // Every RegFunction and RegVar below goes into the class table opened here, with
	    // System.Object as its base, until EndClass closes it, so the two calls must stay paired.
	    L.BeginClass(typeof(CibaRandom), typeof(System.Object));
	    L.RegFunction("Range", Range);
	    L.RegFunction("RangeInt", RangeInt);
	    L.RegFunction("Value", Value);
	    L.RegFunction("_GaussianNoise", _GaussianNoise);
	    L.RegFunction("GaussianDistribution", GaussianDistribution);
	    L.RegFunction("GaussianDistributionFast", GaussianDistributionFast);
	    L.RegFunction("CreateDisorderNumberArray", CreateDisorderNumberArray);
	    L.RegFunction("LoopPick", LoopPick);
	    L.RegFunction("ChooseInTwo", ChooseInTwo);
	    L.RegFunction("ChooseInTwoWithPercent", ChooseInTwoWithPercent);
	    L.RegFunction("Choose", Choose);
	    L.RegFunction("ChooseWithPercent", ChooseWithPercent);
	    L.RegFunction("ChooseAction", ChooseAction);
	    // Lua creates instances by calling CibaRandom.New(), which maps to _CreateCibaRandom
	    // rather than a member of the same name.
	    L.RegFunction("New", _CreateCibaRandom);
	    L.RegFunction("__tostring", ToLua.op_ToString);
	    // Reading or assigning this field from Lua runs the getter or setter callback given here.
	    L.RegVar("randomFunction", get_randomFunction, set_randomFunction);
	    L.RegVar("randomFunctionForFloat", get_randomFunctionForFloat, set_randomFunctionForFloat);
	    L.EndClass();
	}

	/// <summary>
	/// Native Lua code calls this static method through a function pointer, and ahead-of-time
	/// compiled Mono platforms need this attribute to allow that.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateCibaRandom(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments Lua passed, since they are the only values
			// on the stack at entry.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				CibaRandom obj = new CibaRandom();
				ToLua.PushObject(L, obj);
				return 1;
			}
			// Any argument at all is rejected: luaL_throw raises a Lua error, and its int return
			// only satisfies the callback signature.
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: CibaRandom.New");

		}
		catch (Exception e)
		{
			// Managed exceptions are turned into Lua errors here instead of unwinding through
			// native Lua frames.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Range(IntPtr L)
	{
		try
		{
            // CheckArgsCount raises a Lua error unless exactly two arguments were passed.
            ToLua.CheckArgsCount(L, 2);
			// luaL_checknumber yields a double, or raises a Lua error for a non-number, and the
			// cast narrows it to float.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 1);
			System.Single arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float o = CibaRandom.Range(arg0,arg1);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RangeInt(IntPtr L)
	{
		try
		{
            ToLua.CheckArgsCount(L, 2);
			// The cast to int truncates toward zero, so 2.9 becomes 2 and -2.9 becomes -2 before
			// RangeInt sees them.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			int o = CibaRandom.RangeInt(arg0,arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Value(IntPtr L)
	{
		try
		{
            // Value takes no arguments, so a call with any argument is rejected before the C#
            // method runs.
            ToLua.CheckArgsCount(L, 0);
			float o = CibaRandom.Value();
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _GaussianNoise(IntPtr L)
	{
		try
		{
            ToLua.CheckArgsCount(L, 2);
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 1);
			System.Single arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float o = CibaRandom._GaussianNoise(arg0,arg1);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GaussianDistribution(IntPtr L)
	{
		try
		{
			int count=LuaDLL.lua_gettop(L);

			// With one argument the second is fixed at 1f, so GaussianDistribution(5) runs as
			// GaussianDistribution(5, 1).
			if (count == 1)
			{
				System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 1);
				float o = CibaRandom.GaussianDistribution(arg0, 1f);
				LuaDLL.lua_pushnumber(L, o);
				return 1;
			}
			else if (count == 2)
			{
				System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 1);
				System.Single arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
				float o = CibaRandom.GaussianDistribution(arg0,arg1);
				LuaDLL.lua_pushnumber(L, o);
				return 1;
			}
			// Zero arguments, or three or more, reach this error.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: CibaRandom.GaussianDistribution");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GaussianDistributionFast(IntPtr L)
	{
		try
		{
			int count=LuaDLL.lua_gettop(L);

			// The arity rule matches GaussianDistribution: one argument implies a second argument
			// of 1f.
			if (count == 1)
			{
				System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 1);
				float o = CibaRandom.GaussianDistributionFast(arg0, 1f);
				LuaDLL.lua_pushnumber(L, o);
				return 1;
			}
			else if (count == 2)
			{
				System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 1);
				System.Single arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
				float o = CibaRandom.GaussianDistributionFast(arg0,arg1);
				LuaDLL.lua_pushnumber(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: CibaRandom.GaussianDistributionFast");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateDisorderNumberArray(IntPtr L)
	{
		try
		{
            ToLua.CheckArgsCount(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			int[] o = CibaRandom.CreateDisorderNumberArray(arg0);
			// The cast selects the System.Array overload of Push for the int[] result.
			ToLua.Push(L, (System.Array)o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoopPick(IntPtr L)
	{
		try
		{
			int count=LuaDLL.lua_gettop(L);

			// Only one or three arguments are accepted, so a call with two falls through to the
			// error below.
			if (count == 1)
			{
				bool[] arg0 = ToLua.CheckBoolArray(L, 1);
				int o = CibaRandom.LoopPick(arg0);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 3)
			{
				bool[] arg0 = ToLua.CheckBoolArray(L, 1);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
				int o = CibaRandom.LoopPick(arg0,arg1,arg2);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: CibaRandom.LoopPick");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ChooseInTwo(IntPtr L)
	{
		try
		{
			int count=LuaDLL.lua_gettop(L);

			// The argument count alone picks among the three ChooseInTwo overloads, from zero to
			// two numbers.
			if (count == 0)
			{
				bool o = CibaRandom.ChooseInTwo();
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 1)
			{
				System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 1);
				bool o = CibaRandom.ChooseInTwo(arg0);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 2)
			{
				System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 1);
				System.Single arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
				bool o = CibaRandom.ChooseInTwo(arg0,arg1);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: CibaRandom.ChooseInTwo");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ChooseInTwoWithPercent(IntPtr L)
	{
		try
		{
            // Exactly one number is required, and it is narrowed to float like the other float
            // arguments.
            ToLua.CheckArgsCount(L, 1);
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 1);
			bool o = CibaRandom.ChooseInTwoWithPercent(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Choose(IntPtr L)
	{
		try
		{
			int count=LuaDLL.lua_gettop(L);

			// The float test runs before the int test, so when both accept the arguments the
			// float[] overload wins.
			if (TypeChecker.CheckParamsType<float>(L, 1, count))
			{
				// All count arguments from stack slot 1 onward are gathered into one array, so Lua
				// passes the values as separate arguments, not as a table.
				float[] arg0 = ToLua.ToParamsNumber<float>(L, 1, count);
				int o = CibaRandom.Choose(arg0);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (TypeChecker.CheckParamsType<int>(L, 1, count))
			{
				int[] arg0 = ToLua.ToParamsNumber<int>(L, 1, count);
				int o = CibaRandom.Choose(arg0);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: CibaRandom.Choose");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ChooseWithPercent(IntPtr L)
	{
		try
		{
			int count=LuaDLL.lua_gettop(L);
			// Every argument is taken as a float without a type test first, so one non-number
			// argument raises a Lua error.
			float[] arg0 = ToLua.CheckParamsNumber<float>(L, 1, count);
			int o = CibaRandom.ChooseWithPercent(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ChooseAction(IntPtr L)
	{
		try
		{
			int count=LuaDLL.lua_gettop(L);

			// Slot 1 holds the int. The remaining count - 1 arguments, starting at slot 2, must
			// each convert to System.Action.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			System.Action[] arg1 = ToLua.CheckParamsObject<System.Action>(L, 2, count - 1);
			CibaRandom.ChooseAction(arg0,arg1);
			// ChooseAction returns nothing to Lua, so zero results are reported.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_randomFunction(IntPtr L)
	{
		try
		{
			// The cast to System.Enum selects the enum overload of Push for the RandomFunction
			// value.
			ToLua.Push(L, (System.Enum)CibaRandom.randomFunction);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_randomFunctionForFloat(IntPtr L)
	{
		try
		{
			ToLua.Push(L, (System.Enum)CibaRandom.randomFunctionForFloat);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_randomFunction(IntPtr L)
	{
		try
		{
			// The new value is read from stack slot 2, and CheckObject raises an error if it is
			// not a RandomFunction.
			RandomFunction arg0 = (RandomFunction)ToLua.CheckObject(L, 2, typeof(RandomFunction));
			// This writes a static field, so the change affects every later CibaRandom call made
			// from Lua or C#.
			CibaRandom.randomFunction = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_randomFunctionForFloat(IntPtr L)
	{
		try
		{
			// Same pattern as set_randomFunction, but this updates the separate
			// randomFunctionForFloat field.
			RandomFunction arg0 = (RandomFunction)ToLua.CheckObject(L, 2, typeof(RandomFunction));
			CibaRandom.randomFunctionForFloat = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
