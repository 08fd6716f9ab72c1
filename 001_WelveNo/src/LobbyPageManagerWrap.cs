/*
 * Exposes LobbyPageManager to Lua through tolua. Register opens a class entry whose base is
 * MonoBehaviour, binds every callback below to a Lua name, and closes the entry. Each callback
 * reads its arguments from the Lua stack, with the manager itself at position 1 for instance
 * members. It forwards the call to the manager, pushes any result, and returns how many values it
 * pushed. Overloaded methods are chosen by argument count and, where counts clash, by runtime type
 * checks. Any C# exception is caught and rethrown into Lua as a Lua error, so a failed call never
 * unwinds through native code.
 */
using System;
using LuaInterface;

public class LobbyPageManagerWrap
{
	/// <summary>
	/// Must run while the LuaState is registering classes. The entries made between BeginClass and
	/// EndClass belong to the LobbyPageManager metatable, so adding a member means registering it
	/// here as well as writing its callback.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Passing MonoBehaviour as the base lets Lua lookups that miss here fall through to the
		// base class bindings.
		L.BeginClass(typeof(LobbyPageManager), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("ClearHistory", ClearHistory);
		L.RegFunction("FindPage", FindPage);
		L.RegFunction("SceneInit", SceneInit);
		L.RegFunction("Show", Show);
		L.RegFunction("GoBack", GoBack);
		L.RegFunction("ShowSwitchMask", ShowSwitchMask);
		L.RegFunction("HideLabels", HideLabels);
		L.RegFunction("ShowLabels", ShowLabels);
		// Lua's == on two userdata calls this metamethod, so comparison follows UnityEngine.Object
		// equality rather than raw reference identity.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("subLabelBarList", get_subLabelBarList, set_subLabelBarList);
		L.RegVar("sideButtonPanel", get_sideButtonPanel, set_sideButtonPanel);
		L.RegVar("pageSwitchMask", get_pageSwitchMask, set_pageSwitchMask);
		L.RegVar("pageSceneLoadingTips", get_pageSceneLoadingTips, set_pageSceneLoadingTips);
		L.RegVar("MDManager", get_MDManager, set_MDManager);
		L.RegVar("switchHidden", get_switchHidden, set_switchHidden);
		// Lua sees a fixed number 1 here with no getter or setter behind it, so changing the C#
		// side has no effect on what scripts read.
		L.RegConstant("switchTime", 1);
		// instance and firstShowFlag are static members, so their getters ignore the stack
		// entirely, while the setters read the new value from position 2.
		L.RegVar("instance", get_instance, set_instance);
		L.RegVar("firstShowFlag", get_firstShowFlag, set_firstShowFlag);
		// Passing null as the setter makes these names read-only from Lua; an assignment to them
		// fails in Lua.
		L.RegVar("curPageName", get_curPageName, null);
		L.RegVar("callHistoryCount", get_callHistoryCount, null);
		L.RegVar("curPage", get_curPage, null);
		// The capitalised names read static members with no instance needed, while their
		// lower-case twins read instance members of the manager passed as self.
		L.RegVar("CurPage", get_CurPage, null);
		L.RegVar("CallHistoryCount", get_CallHistoryCount, null);
		L.RegVar("SideButtonPanel", get_SideButtonPanel, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearHistory(IntPtr L)
	{
		try
		{
			// Zero arguments are required because ClearHistory is called on the type itself.
			// Calling it with colon syntax passes self as an extra argument and fails this check.
			ToLua.CheckArgsCount(L, 0);
			LobbyPageManager.ClearHistory();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FindPage(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Position 1 must be a LobbyPageManager (the colon-call self) and position 2 the page
			// name string; either check raises a Lua error on a mismatch.
			LobbyPageManager obj = (LobbyPageManager)ToLua.CheckObject<LobbyPageManager>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			UnityEngine.GameObject o = obj.FindPage(arg0);
			// PushSealed is used because GameObject is a sealed type, which lets the push skip
			// subclass lookup.
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SceneInit(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			LobbyPageManager obj = (LobbyPageManager)ToLua.CheckObject<LobbyPageManager>(L, 1);
			obj.SceneInit();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Show(IntPtr L)
	{
		try
		{
			// The count includes self, so it is one more than the C# argument count; for example
			// mgr:Show("A", "B") gives 3 and takes the two-string overload.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				LobbyPageManager obj = (LobbyPageManager)ToLua.CheckObject<LobbyPageManager>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				obj.Show(arg0);
				return 0;
			}
			else if (count == 3)
			{
				LobbyPageManager obj = (LobbyPageManager)ToLua.CheckObject<LobbyPageManager>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				obj.Show(arg0, arg1);
				return 0;
			}
			else if (count == 4)
			{
				LobbyPageManager obj = (LobbyPageManager)ToLua.CheckObject<LobbyPageManager>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				// ToVarObject accepts any Lua value at position 4, so the third C# argument
				// arrives untyped and it is up to Show to interpret it.
				System.Object arg2 = ToLua.ToVarObject(L, 4);
				obj.Show(arg0, arg1, arg2);
				return 0;
			}
			// Any other argument count, such as calling Show with no page name, falls through to
			// this Lua error.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: LobbyPageManager.Show");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GoBack(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			LobbyPageManager obj = (LobbyPageManager)ToLua.CheckObject<LobbyPageManager>(L, 1);
			obj.GoBack();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowSwitchMask(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LobbyPageManager obj = (LobbyPageManager)ToLua.CheckObject<LobbyPageManager>(L, 1);
				obj.ShowSwitchMask();
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<Func<System.Boolean>>(L, 2))
			{
				LobbyPageManager obj = (LobbyPageManager)ToLua.CheckObject<LobbyPageManager>(L, 1);
				System.Func<System.Boolean> arg0 = (System.Func<System.Boolean>)ToLua.ToObject(L, 2);
				System.Collections.IEnumerator o = obj.ShowSwitchMask(arg0);
				// The Func overloads return an IEnumerator that is handed back to Lua as one
				// result; nothing here iterates it, so the caller must drive it for the mask to
				// progress.
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<System.Action>(L, 2))
			{
				LobbyPageManager obj = (LobbyPageManager)ToLua.CheckObject<LobbyPageManager>(L, 1);
				System.Action arg0 = (System.Action)ToLua.ToObject(L, 2);
				obj.ShowSwitchMask(arg0);
				// The Action overloads return nothing, so zero results are reported to Lua.
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<Func<System.Boolean>, System.Action>(L, 2))
			{
				LobbyPageManager obj = (LobbyPageManager)ToLua.CheckObject<LobbyPageManager>(L, 1);
				System.Func<System.Boolean> arg0 = (System.Func<System.Boolean>)ToLua.ToObject(L, 2);
				System.Action arg1 = (System.Action)ToLua.ToObject(L, 3);
				System.Collections.IEnumerator o = obj.ShowSwitchMask(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.Action, System.Single>(L, 2))
			{
				LobbyPageManager obj = (LobbyPageManager)ToLua.CheckObject<LobbyPageManager>(L, 1);
				System.Action arg0 = (System.Action)ToLua.ToObject(L, 2);
				// CheckTypes has already confirmed position 3 is a number, so the unchecked read
				// is sufficient and the double is narrowed to float.
				System.Single arg1 = (float)LuaDLL.lua_tonumber(L, 3);
				obj.ShowSwitchMask(arg0, arg1);
				return 0;
			}
			else if (count == 4)
			{
				LobbyPageManager obj = (LobbyPageManager)ToLua.CheckObject<LobbyPageManager>(L, 1);
				System.Func<System.Boolean> arg0 = (System.Func<System.Boolean>)ToLua.CheckDelegate<System.Func<System.Boolean>>(L, 2);
				System.Action arg1 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 3);
				System.Single arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				System.Collections.IEnumerator o = obj.ShowSwitchMask(arg0, arg1, arg2);
				ToLua.Push(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: LobbyPageManager.ShowSwitchMask");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int HideLabels(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LobbyPageManager obj = (LobbyPageManager)ToLua.CheckObject<LobbyPageManager>(L, 1);
				obj.HideLabels();
				return 0;
			}
			else if (count == 2)
			{
				LobbyPageManager obj = (LobbyPageManager)ToLua.CheckObject<LobbyPageManager>(L, 1);
				// luaL_checknumber raises a Lua error for non-numeric input; the Lua double is
				// narrowed to float, so very precise values lose digits.
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				obj.HideLabels(arg0);
				return 0;
			}
			else if (count == 3)
			{
				LobbyPageManager obj = (LobbyPageManager)ToLua.CheckObject<LobbyPageManager>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				obj.HideLabels(arg0, arg1);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: LobbyPageManager.HideLabels");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowLabels(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				LobbyPageManager obj = (LobbyPageManager)ToLua.CheckObject<LobbyPageManager>(L, 1);
				// The list argument is checked against the exact List<SPageLabelButtonInfo> type.
				// Any value that is not an object of that type raises a Lua error instead of being
				// converted.
				System.Collections.Generic.List<SPageLabelButtonInfo> arg0 = (System.Collections.Generic.List<SPageLabelButtonInfo>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<SPageLabelButtonInfo>));
				obj.ShowLabels(arg0);
				return 0;
			}
			else if (count == 3)
			{
				LobbyPageManager obj = (LobbyPageManager)ToLua.CheckObject<LobbyPageManager>(L, 1);
				System.Collections.Generic.List<SPageLabelButtonInfo> arg0 = (System.Collections.Generic.List<SPageLabelButtonInfo>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<SPageLabelButtonInfo>));
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				obj.ShowLabels(arg0, arg1);
				return 0;
			}
			else if (count == 4)
			{
				LobbyPageManager obj = (LobbyPageManager)ToLua.CheckObject<LobbyPageManager>(L, 1);
				System.Collections.Generic.List<SPageLabelButtonInfo> arg0 = (System.Collections.Generic.List<SPageLabelButtonInfo>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<SPageLabelButtonInfo>));
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				obj.ShowLabels(arg0, arg1, arg2);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: LobbyPageManager.ShowLabels");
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
			// ToObject is used rather than a checked read, so nil arrives as null. A non-Object
			// value fails the cast, and the resulting exception is reported through the catch
			// below.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_subLabelBarList(IntPtr L)
	{
		// The value is declared outside the try so that the catch can hand it to toluaL_exception.
		// When self is nil, the cast yields null and the field access throws, which is reported
		// with the nil-index message rather than a bare C# exception.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LobbyPageManager obj = (LobbyPageManager)o;
			LobbyPageLabelBar[] ret = obj.subLabelBarList;
			// The array is pushed as a single Lua value, not unpacked into separate results.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index subLabelBarList on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sideButtonPanel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LobbyPageManager obj = (LobbyPageManager)o;
			LobbySideButtonMainPanel ret = obj.sideButtonPanel;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index sideButtonPanel on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_pageSwitchMask(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LobbyPageManager obj = (LobbyPageManager)o;
			UnityEngine.UI.Image ret = obj.pageSwitchMask;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index pageSwitchMask on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_pageSceneLoadingTips(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LobbyPageManager obj = (LobbyPageManager)o;
			UnityEngine.CanvasGroup ret = obj.pageSceneLoadingTips;
			// CanvasGroup is sealed, so PushSealed is used here while the other component getters
			// use Push.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index pageSceneLoadingTips on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MDManager(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LobbyPageManager obj = (LobbyPageManager)o;
			CibaModalDialogManager ret = obj.MDManager;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index MDManager on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_switchHidden(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LobbyPageManager obj = (LobbyPageManager)o;
			bool ret = obj.switchHidden;
			// Booleans are pushed as native Lua booleans, so scripts can test them directly
			// without comparing against a wrapped object.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index switchHidden on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_instance(IntPtr L)
	{
		try
		{
			ToLua.Push(L, LobbyPageManager.instance);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_firstShowFlag(IntPtr L)
	{
		try
		{
			// This getter reads a static field, so it needs no self and cannot hit the nil-index
			// case that the instance getters guard against.
			LuaDLL.lua_pushboolean(L, LobbyPageManager.firstShowFlag);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_curPageName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LobbyPageManager obj = (LobbyPageManager)o;
			string ret = obj.curPageName;
			// The name is pushed as a Lua string, so the script receives a copy and not a
			// reference to any manager state.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index curPageName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_callHistoryCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LobbyPageManager obj = (LobbyPageManager)o;
			int ret = obj.callHistoryCount;
			// The int becomes a Lua integer, so a script comparing it with 0 works without any
			// conversion.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index callHistoryCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_curPage(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LobbyPageManager obj = (LobbyPageManager)o;
			LobbyPagePanel ret = obj.curPage;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index curPage on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CurPage(IntPtr L)
	{
		try
		{
			// CurPage is read statically and never touches the stack, so it works even when Lua
			// has no manager reference in hand.
			ToLua.Push(L, LobbyPageManager.CurPage);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CallHistoryCount(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushinteger(L, LobbyPageManager.CallHistoryCount);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SideButtonPanel(IntPtr L)
	{
		try
		{
			ToLua.Push(L, LobbyPageManager.SideButtonPanel);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_subLabelBarList(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LobbyPageManager obj = (LobbyPageManager)o;
			// CheckObjectArray requires position 2 to convert to a LobbyPageLabelBar array and
			// raises a Lua error otherwise; the manager's array is replaced, not merged.
			LobbyPageLabelBar[] arg0 = ToLua.CheckObjectArray<LobbyPageLabelBar>(L, 2);
			obj.subLabelBarList = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index subLabelBarList on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_sideButtonPanel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LobbyPageManager obj = (LobbyPageManager)o;
			// The new panel must be a LobbySideButtonMainPanel; any other value raises a Lua error
			// before the field is touched, so a failed assignment leaves the old panel in place.
			LobbySideButtonMainPanel arg0 = (LobbySideButtonMainPanel)ToLua.CheckObject<LobbySideButtonMainPanel>(L, 2);
			obj.sideButtonPanel = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index sideButtonPanel on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_pageSwitchMask(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LobbyPageManager obj = (LobbyPageManager)o;
			UnityEngine.UI.Image arg0 = (UnityEngine.UI.Image)ToLua.CheckObject<UnityEngine.UI.Image>(L, 2);
			obj.pageSwitchMask = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index pageSwitchMask on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_pageSceneLoadingTips(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LobbyPageManager obj = (LobbyPageManager)o;
			// This setter uses the Type-argument form of CheckObject, unlike the generic form in
			// its neighbours, but both reject a value of the wrong type before assigning.
			UnityEngine.CanvasGroup arg0 = (UnityEngine.CanvasGroup)ToLua.CheckObject(L, 2, typeof(UnityEngine.CanvasGroup));
			obj.pageSceneLoadingTips = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index pageSceneLoadingTips on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_MDManager(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LobbyPageManager obj = (LobbyPageManager)o;
			CibaModalDialogManager arg0 = (CibaModalDialogManager)ToLua.CheckObject<CibaModalDialogManager>(L, 2);
			obj.MDManager = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index MDManager on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_switchHidden(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LobbyPageManager obj = (LobbyPageManager)o;
			// luaL_checkboolean rejects non-boolean values, so a script passing 0 or nil gets an
			// error instead of a silent false.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.switchHidden = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index switchHidden on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_instance(IntPtr L)
	{
		try
		{
			// Only position 2 is read; whatever sits at position 1 is ignored. Replacing the
			// static instance changes what every later get_instance call returns.
			LobbyPageManager arg0 = (LobbyPageManager)ToLua.CheckObject<LobbyPageManager>(L, 2);
			LobbyPageManager.instance = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_firstShowFlag(IntPtr L)
	{
		try
		{
			// Because firstShowFlag is static, writing it from Lua affects every reader of
			// LobbyPageManager.firstShowFlag, not one manager.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			LobbyPageManager.firstShowFlag = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
