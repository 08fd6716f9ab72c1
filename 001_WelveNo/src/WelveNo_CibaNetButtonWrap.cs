/*
 * Exposes WelveNo.CibaNetButton to Lua scripts through the ToLua binding layer. Register declares
 * the class to a LuaState under AlviTec.CibaButton as its base, binds each Lua-visible name to a
 * static callback, and adds a read-only inWaiting property. Instance callbacks read the button
 * from Lua stack index 1 and any further arguments after it, call the matching C# member, and
 * return how many values they pushed back to Lua. Overloads are chosen by argument count and,
 * where counts collide, by the Lua value types that follow. Every callback turns a C# exception
 * into a Lua error through toluaL_exception.
 */
using System;
using LuaInterface;
using WelveNo;

public class WelveNo_CibaNetButtonWrap
{
	/// <summary>
	/// Every RegFunction and RegVar call must sit between BeginClass and EndClass so that it
	/// attaches to this class; the second BeginClass argument names the base type the class is
	/// registered under.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(WelveNo.CibaNetButton), typeof(AlviTec.CibaButton));
		L.RegFunction("ClickRspMode_No", ClickRspMode_No);
		L.RegFunction("ClickRspMode_Time", ClickRspMode_Time);
		L.RegFunction("ClickRspMode_Request", ClickRspMode_Request);
		L.RegFunction("ClickRspMode_Manual", ClickRspMode_Manual);
		L.RegFunction("ManualRsp", ManualRsp);
		L.RegFunction("NoticeMode", NoticeMode);
		L.RegFunction("RTRequestMode", RTRequestMode);
		L.RegFunction("ANRequestMode", ANRequestMode);
		L.RegFunction("UpdateState", UpdateState);
		L.RegFunction("AddListener", AddListener);
		// Lua's == operator on two of these objects runs op_Equality, and tostring() uses ToLua's
		// shared helper.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Passing null as the setter leaves inWaiting readable but not assignable from Lua.
		L.RegVar("inWaiting", get_inWaiting, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClickRspMode_No(IntPtr L)
	{
		try
		{
			// Exactly one argument is required, the button itself, as passed by the colon call
			// btn:ClickRspMode_No(). Any other count raises a Lua error. Returning 0 means the
			// call yields no Lua results.
			ToLua.CheckArgsCount(L, 1);
			WelveNo.CibaNetButton obj = (WelveNo.CibaNetButton)ToLua.CheckObject<WelveNo.CibaNetButton>(L, 1);
			obj.ClickRspMode_No();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClickRspMode_Time(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WelveNo.CibaNetButton obj = (WelveNo.CibaNetButton)ToLua.CheckObject<WelveNo.CibaNetButton>(L, 1);
			// luaL_checknumber raises a Lua error if argument 2 is not a number. The double it
			// returns is narrowed to float, so a value such as 0.1 loses precision.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.ClickRspMode_Time(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClickRspMode_Request(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WelveNo.CibaNetButton obj = (WelveNo.CibaNetButton)ToLua.CheckObject<WelveNo.CibaNetButton>(L, 1);
			// CheckObject raises a Lua error unless argument 2 is a CibaRequest.
			WelveNo.CibaRequest arg0 = (WelveNo.CibaRequest)ToLua.CheckObject<WelveNo.CibaRequest>(L, 2);
			obj.ClickRspMode_Request(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClickRspMode_Manual(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WelveNo.CibaNetButton obj = (WelveNo.CibaNetButton)ToLua.CheckObject<WelveNo.CibaNetButton>(L, 1);
			WelveNo.CibaRequest arg0 = (WelveNo.CibaRequest)ToLua.CheckObject<WelveNo.CibaRequest>(L, 2);
			obj.ClickRspMode_Manual(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ManualRsp(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WelveNo.CibaNetButton obj = (WelveNo.CibaNetButton)ToLua.CheckObject<WelveNo.CibaNetButton>(L, 1);
			obj.ManualRsp();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int NoticeMode(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments, including the button. A count of 1 selects
			// the parameterless overload and 2 selects the float overload. Any other count reaches
			// luaL_throw.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				WelveNo.CibaNetButton obj = (WelveNo.CibaNetButton)ToLua.CheckObject<WelveNo.CibaNetButton>(L, 1);
				obj.NoticeMode();
				return 0;
			}
			else if (count == 2)
			{
				WelveNo.CibaNetButton obj = (WelveNo.CibaNetButton)ToLua.CheckObject<WelveNo.CibaNetButton>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				obj.NoticeMode(arg0);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: WelveNo.CibaNetButton.NoticeMode");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RTRequestMode(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WelveNo.CibaNetButton obj = (WelveNo.CibaNetButton)ToLua.CheckObject<WelveNo.CibaNetButton>(L, 1);
			WelveNo.CibaRequest arg0 = (WelveNo.CibaRequest)ToLua.CheckObject<WelveNo.CibaRequest>(L, 2);
			obj.RTRequestMode(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ANRequestMode(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// With two arguments, the type at index 2 chooses between the CibaRequest and float
			// overloads. The CibaRequest test runs first.
			if (count == 1)
			{
				WelveNo.CibaNetButton obj = (WelveNo.CibaNetButton)ToLua.CheckObject<WelveNo.CibaNetButton>(L, 1);
				obj.ANRequestMode();
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<WelveNo.CibaRequest>(L, 2))
			{
				WelveNo.CibaNetButton obj = (WelveNo.CibaNetButton)ToLua.CheckObject<WelveNo.CibaNetButton>(L, 1);
				// ToObject and lua_tonumber are used without further checks because CheckTypes has
				// already confirmed the value's type at index 2.
				WelveNo.CibaRequest arg0 = (WelveNo.CibaRequest)ToLua.ToObject(L, 2);
				obj.ANRequestMode(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<float>(L, 2))
			{
				WelveNo.CibaNetButton obj = (WelveNo.CibaNetButton)ToLua.CheckObject<WelveNo.CibaNetButton>(L, 1);
				float arg0 = (float)LuaDLL.lua_tonumber(L, 2);
				obj.ANRequestMode(arg0);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: WelveNo.CibaNetButton.ANRequestMode");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UpdateState(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WelveNo.CibaNetButton obj = (WelveNo.CibaNetButton)ToLua.CheckObject<WelveNo.CibaNetButton>(L, 1);
			obj.UpdateState();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddListener(IntPtr L)
	{
		try
		{
			// Index 2 always holds the Action<CibaButton> callback and is validated with
			// CheckDelegate. The remaining arguments select among eight overloads by count and by
			// the delegate types from index 3 onward. The first branch whose type test passes
			// wins, so reordering branches can change which overload a given argument reaches.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				WelveNo.CibaNetButton obj = (WelveNo.CibaNetButton)ToLua.CheckObject<WelveNo.CibaNetButton>(L, 1);
				System.Action<AlviTec.CibaButton> arg0 = (System.Action<AlviTec.CibaButton>)ToLua.CheckDelegate<System.Action<AlviTec.CibaButton>>(L, 2);
				// The typed null casts fix which CibaNetButton overload the compiler binds here:
				// the one taking a Func<CibaButton,bool> and an Action<CibaButton> after the
				// callback.
				obj.AddListener(arg0, (System.Func<AlviTec.CibaButton, bool>)null, (System.Action<AlviTec.CibaButton>)null);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.Func<AlviTec.CibaButton, bool>>(L, 3))
			{
				WelveNo.CibaNetButton obj = (WelveNo.CibaNetButton)ToLua.CheckObject<WelveNo.CibaNetButton>(L, 1);
				System.Action<AlviTec.CibaButton> arg0 = (System.Action<AlviTec.CibaButton>)ToLua.CheckDelegate<System.Action<AlviTec.CibaButton>>(L, 2);
				System.Func<AlviTec.CibaButton, bool> arg1 = (System.Func<AlviTec.CibaButton, bool>)ToLua.ToObject(L, 3);
				obj.AddListener(arg0, arg1, (System.Action<AlviTec.CibaButton>)null);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.Action<AlviTec.CibaButton,object>>(L, 3))
			{
				WelveNo.CibaNetButton obj = (WelveNo.CibaNetButton)ToLua.CheckObject<WelveNo.CibaNetButton>(L, 1);
				System.Action<AlviTec.CibaButton> arg0 = (System.Action<AlviTec.CibaButton>)ToLua.CheckDelegate<System.Action<AlviTec.CibaButton>>(L, 2);
				// The cast on the next call binds to the base class AlviTec.CibaButton's overload
				// that takes an Action<CibaButton,object>. The CibaRequest variant below is called
				// on the CibaNetButton instead.
				System.Action<AlviTec.CibaButton,object> arg1 = (System.Action<AlviTec.CibaButton,object>)ToLua.ToObject(L, 3);
				((AlviTec.CibaButton)obj).AddListener(arg0, arg1, (System.Func<AlviTec.CibaButton, bool>)null, (System.Action<AlviTec.CibaButton>)null);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.Action<AlviTec.CibaButton,WelveNo.CibaRequest>>(L, 3))
			{
				WelveNo.CibaNetButton obj = (WelveNo.CibaNetButton)ToLua.CheckObject<WelveNo.CibaNetButton>(L, 1);
				System.Action<AlviTec.CibaButton> arg0 = (System.Action<AlviTec.CibaButton>)ToLua.CheckDelegate<System.Action<AlviTec.CibaButton>>(L, 2);
				System.Action<AlviTec.CibaButton,WelveNo.CibaRequest> arg1 = (System.Action<AlviTec.CibaButton,WelveNo.CibaRequest>)ToLua.ToObject(L, 3);
				obj.AddListener(arg0, arg1, null,null);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<System.Action<AlviTec.CibaButton,object>, System.Func<AlviTec.CibaButton, bool>>(L, 3))
			{
				WelveNo.CibaNetButton obj = (WelveNo.CibaNetButton)ToLua.CheckObject<WelveNo.CibaNetButton>(L, 1);
				System.Action<AlviTec.CibaButton> arg0 = (System.Action<AlviTec.CibaButton>)ToLua.CheckDelegate<System.Action<AlviTec.CibaButton>>(L, 2);
				System.Action<AlviTec.CibaButton,object> arg1 = (System.Action<AlviTec.CibaButton,object>)ToLua.ToObject(L, 3);
				System.Func<AlviTec.CibaButton, bool> arg2 = (System.Func<AlviTec.CibaButton, bool>)ToLua.ToObject(L, 4);
				((AlviTec.CibaButton)obj).AddListener(arg0, arg1, arg2, (System.Action<AlviTec.CibaButton>)null);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<System.Action<AlviTec.CibaButton,WelveNo.CibaRequest>, System.Func<AlviTec.CibaButton, bool>>(L, 3))
			{
				WelveNo.CibaNetButton obj = (WelveNo.CibaNetButton)ToLua.CheckObject<WelveNo.CibaNetButton>(L, 1);
				System.Action<AlviTec.CibaButton> arg0 = (System.Action<AlviTec.CibaButton>)ToLua.CheckDelegate<System.Action<AlviTec.CibaButton>>(L, 2);
				System.Action<AlviTec.CibaButton,WelveNo.CibaRequest> arg1 = (System.Action<AlviTec.CibaButton,WelveNo.CibaRequest>)ToLua.ToObject(L, 3);
				System.Func<AlviTec.CibaButton, bool> arg2 = (System.Func<AlviTec.CibaButton, bool>)ToLua.ToObject(L, 4);
				obj.AddListener(arg0, arg1, arg2,null);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<System.Func<AlviTec.CibaButton,bool>, System.Action<AlviTec.CibaButton>>(L, 3))
			{
				WelveNo.CibaNetButton obj = (WelveNo.CibaNetButton)ToLua.CheckObject<WelveNo.CibaNetButton>(L, 1);
				System.Action<AlviTec.CibaButton> arg0 = (System.Action<AlviTec.CibaButton>)ToLua.CheckDelegate<System.Action<AlviTec.CibaButton>>(L, 2);
				System.Func<AlviTec.CibaButton,bool> arg1 = (System.Func<AlviTec.CibaButton,bool>)ToLua.ToObject(L, 3);
				System.Action<AlviTec.CibaButton> arg2 = (System.Action<AlviTec.CibaButton>)ToLua.ToObject(L, 4);
				// This branch passes no null padding, so the three-parameter overload receives all
				// three delegates as given.
				obj.AddListener(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 5 && TypeChecker.CheckTypes<System.Action<AlviTec.CibaButton,WelveNo.CibaRequest>, System.Func<AlviTec.CibaButton, bool>, System.Action<AlviTec.CibaButton>>(L, 3))
			{
				WelveNo.CibaNetButton obj = (WelveNo.CibaNetButton)ToLua.CheckObject<WelveNo.CibaNetButton>(L, 1);
				System.Action<AlviTec.CibaButton> arg0 = (System.Action<AlviTec.CibaButton>)ToLua.CheckDelegate<System.Action<AlviTec.CibaButton>>(L, 2);
				System.Action<AlviTec.CibaButton,WelveNo.CibaRequest> arg1 = (System.Action<AlviTec.CibaButton,WelveNo.CibaRequest>)ToLua.ToObject(L, 3);
				System.Func<AlviTec.CibaButton, bool> arg2 = (System.Func<AlviTec.CibaButton, bool>)ToLua.ToObject(L, 4);
				System.Action<AlviTec.CibaButton> arg3 = (System.Action<AlviTec.CibaButton>)ToLua.ToObject(L, 5);
				obj.AddListener(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 5 && TypeChecker.CheckTypes<System.Action<AlviTec.CibaButton,object>, System.Func<AlviTec.CibaButton, bool>, System.Action<AlviTec.CibaButton>>(L, 3))
			{
				WelveNo.CibaNetButton obj = (WelveNo.CibaNetButton)ToLua.CheckObject<WelveNo.CibaNetButton>(L, 1);
				System.Action<AlviTec.CibaButton> arg0 = (System.Action<AlviTec.CibaButton>)ToLua.CheckDelegate<System.Action<AlviTec.CibaButton>>(L, 2);
				System.Action<AlviTec.CibaButton,object> arg1 = (System.Action<AlviTec.CibaButton,object>)ToLua.ToObject(L, 3);
				System.Func<AlviTec.CibaButton, bool> arg2 = (System.Func<AlviTec.CibaButton, bool>)ToLua.ToObject(L, 4);
				System.Action<AlviTec.CibaButton> arg3 = (System.Action<AlviTec.CibaButton>)ToLua.ToObject(L, 5);
				((AlviTec.CibaButton)obj).AddListener(arg0, arg1, arg2, arg3);
				return 0;
			}
			// No count and type combination matched, so the call raises a Lua error naming the
			// method.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: WelveNo.CibaNetButton.AddListener");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Both operands are compared as UnityEngine.Object, so Unity's overloaded == applies.
			// A destroyed button therefore compares equal to nil, which ToObject reads as null.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			// One boolean was pushed, so the callback reports one result.
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_inWaiting(IntPtr L)
	{
		// o is declared outside the try block so that the catch block can pass it to
		// toluaL_exception. When o is null, indexing a nil value raises the error message given
		// there.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			WelveNo.CibaNetButton obj = (WelveNo.CibaNetButton)o;
			// If o is null, reading inWaiting throws a NullReferenceException, which the catch
			// block reports to Lua.
			bool ret = obj.inWaiting;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index inWaiting on a nil value");
		}
	}
}
