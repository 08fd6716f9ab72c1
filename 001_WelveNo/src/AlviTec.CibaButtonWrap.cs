/*
 * Exposes the Unity component AlviTec.CibaButton to Lua through ToLua. Register declares a Lua
 * class for it, names MonoBehaviour as its base, and binds method names, the __eq and __tostring
 * metamethods, and property accessors to the static callbacks below. Each callback reads its
 * receiver and arguments from the Lua stack, forwards them to the component, pushes any result and
 * returns the number of values it pushed. C# exceptions are not left to cross into Lua: every
 * callback catches them and converts them into Lua errors with toluaL_exception. The RegFunction
 * and RegVar calls attach to the class opened by BeginClass, so they must stay between it and
 * EndClass.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds no instance state; the only shared state is the cached callback delegates in the static
/// fields below, which every LuaState that runs Register reuses.
/// </summary>
public class AlviTec_CibaButtonWrap
{
	/// <summary>
	/// Each delegate is created on the first Register and reused afterwards. Keeping it in a static
	/// field also keeps it reachable, which matters because native Lua keeps only a function
	/// pointer, and that pointer would dangle if the delegate were collected.
	/// </summary>
	private static LuaCSFunction _m_ClickAsyncResult;
	private static LuaCSFunction _m_AddListener;
	private static LuaCSFunction _m_PlayClickSound;
	private static LuaCSFunction _m_PlayClickAsyncResultSound;
	private static LuaCSFunction _m_PlayErrorSound;
	private static LuaCSFunction _m_UpdateState;
	/// <summary>
	/// Callbacks for the __eq and __tostring metamethods; the __tostring one is filled with ToLua's
	/// shared op_ToString rather than a method of this class.
	/// </summary>
	private static LuaCSFunction _m_op_Equality;
	private static LuaCSFunction _m_ToString;
	/// <summary>
	/// Getter delegates, one per RegVar entry, filled lazily in Register in the same way as the
	/// method delegates.
	/// </summary>
	private static LuaCSFunction _g_get_clickAudio;
	private static LuaCSFunction _g_get_clickAudioName;
	private static LuaCSFunction _g_get_clickAudioClip;
	private static LuaCSFunction _g_get_errorAudio;
	private static LuaCSFunction _g_get_errorAudioName;
	private static LuaCSFunction _g_get_errorAudioClip;
	private static LuaCSFunction _g_get_clickAsyncResultAudio;
	private static LuaCSFunction _g_get_clickAsyncResultAudioName;
	private static LuaCSFunction _g_get_clickAsyncResultAudioClip;
	private static LuaCSFunction _g_get_errorMsg;
	private static LuaCSFunction _g_get_isClickAsyncResult;
	private static LuaCSFunction _g_get_textTitle;
	private static LuaCSFunction _g_get_textTips;
	private static LuaCSFunction _g_get_imageIcon;
	private static LuaCSFunction _g_get_imageLight;
	private static LuaCSFunction _g_get_autoCheck;
	private static LuaCSFunction _g_get_interactable;
	private static LuaCSFunction _g_get_inWaitingAsyncResult;
	/// <summary>
	/// Setter delegates. There is none for inWaitingAsyncResult, which Register binds with a null
	/// setter.
	/// </summary>
	private static LuaCSFunction _s_set_clickAudio;
	private static LuaCSFunction _s_set_clickAudioName;
	private static LuaCSFunction _s_set_clickAudioClip;
	private static LuaCSFunction _s_set_errorAudio;
	private static LuaCSFunction _s_set_errorAudioName;
	private static LuaCSFunction _s_set_errorAudioClip;
	private static LuaCSFunction _s_set_clickAsyncResultAudio;
	private static LuaCSFunction _s_set_clickAsyncResultAudioName;
	private static LuaCSFunction _s_set_clickAsyncResultAudioClip;
	private static LuaCSFunction _s_set_errorMsg;
	private static LuaCSFunction _s_set_isClickAsyncResult;
	private static LuaCSFunction _s_set_textTitle;
	private static LuaCSFunction _s_set_textTips;
	private static LuaCSFunction _s_set_imageIcon;
	private static LuaCSFunction _s_set_imageLight;
	private static LuaCSFunction _s_set_autoCheck;
	private static LuaCSFunction _s_set_interactable;

	public static void Register(LuaState L)
	{
		// Names MonoBehaviour as the base type, so the Lua class chains to the MonoBehaviour
		// binding for members not registered here.
		L.BeginClass(typeof(AlviTec.CibaButton), typeof(UnityEngine.MonoBehaviour), null);
		// Each ?? assigns the static field on the first call and reuses it after that. For
		// example, a second Register on a new LuaState passes the very same delegate object.
		L.RegFunction("ClickAsyncResult", _m_ClickAsyncResult ?? (_m_ClickAsyncResult = ClickAsyncResult));
		L.RegFunction("AddListener", _m_AddListener ?? (_m_AddListener = AddListener));
		L.RegFunction("PlayClickSound", _m_PlayClickSound ?? (_m_PlayClickSound = PlayClickSound));
		L.RegFunction("PlayClickAsyncResultSound", _m_PlayClickAsyncResultSound ?? (_m_PlayClickAsyncResultSound = PlayClickAsyncResultSound));
		L.RegFunction("PlayErrorSound", _m_PlayErrorSound ?? (_m_PlayErrorSound = PlayErrorSound));
		L.RegFunction("UpdateState", _m_UpdateState ?? (_m_UpdateState = UpdateState));
		// Maps Lua's == on two of these userdata to op_Equality, which compares them with Unity's
		// object equality.
		L.RegFunction("__eq", _m_op_Equality ?? (_m_op_Equality = op_Equality));
		L.RegFunction("__tostring", _m_ToString ?? (_m_ToString = ToLua.op_ToString));
		L.RegVar("clickAudio", _g_get_clickAudio ?? (_g_get_clickAudio = get_clickAudio), _s_set_clickAudio ?? (_s_set_clickAudio = set_clickAudio));
		L.RegVar("clickAudioName", _g_get_clickAudioName ?? (_g_get_clickAudioName = get_clickAudioName), _s_set_clickAudioName ?? (_s_set_clickAudioName = set_clickAudioName));
		L.RegVar("clickAudioClip", _g_get_clickAudioClip ?? (_g_get_clickAudioClip = get_clickAudioClip), _s_set_clickAudioClip ?? (_s_set_clickAudioClip = set_clickAudioClip));
		L.RegVar("errorAudio", _g_get_errorAudio ?? (_g_get_errorAudio = get_errorAudio), _s_set_errorAudio ?? (_s_set_errorAudio = set_errorAudio));
		L.RegVar("errorAudioName", _g_get_errorAudioName ?? (_g_get_errorAudioName = get_errorAudioName), _s_set_errorAudioName ?? (_s_set_errorAudioName = set_errorAudioName));
		L.RegVar("errorAudioClip", _g_get_errorAudioClip ?? (_g_get_errorAudioClip = get_errorAudioClip), _s_set_errorAudioClip ?? (_s_set_errorAudioClip = set_errorAudioClip));
		L.RegVar("clickAsyncResultAudio", _g_get_clickAsyncResultAudio ?? (_g_get_clickAsyncResultAudio = get_clickAsyncResultAudio), _s_set_clickAsyncResultAudio ?? (_s_set_clickAsyncResultAudio = set_clickAsyncResultAudio));
		L.RegVar("clickAsyncResultAudioName", _g_get_clickAsyncResultAudioName ?? (_g_get_clickAsyncResultAudioName = get_clickAsyncResultAudioName), _s_set_clickAsyncResultAudioName ?? (_s_set_clickAsyncResultAudioName = set_clickAsyncResultAudioName));
		L.RegVar("clickAsyncResultAudioClip", _g_get_clickAsyncResultAudioClip ?? (_g_get_clickAsyncResultAudioClip = get_clickAsyncResultAudioClip), _s_set_clickAsyncResultAudioClip ?? (_s_set_clickAsyncResultAudioClip = set_clickAsyncResultAudioClip));
		L.RegVar("errorMsg", _g_get_errorMsg ?? (_g_get_errorMsg = get_errorMsg), _s_set_errorMsg ?? (_s_set_errorMsg = set_errorMsg));
		L.RegVar("isClickAsyncResult", _g_get_isClickAsyncResult ?? (_g_get_isClickAsyncResult = get_isClickAsyncResult), _s_set_isClickAsyncResult ?? (_s_set_isClickAsyncResult = set_isClickAsyncResult));
		L.RegVar("textTitle", _g_get_textTitle ?? (_g_get_textTitle = get_textTitle), _s_set_textTitle ?? (_s_set_textTitle = set_textTitle));
		L.RegVar("textTips", _g_get_textTips ?? (_g_get_textTips = get_textTips), _s_set_textTips ?? (_s_set_textTips = set_textTips));
		L.RegVar("imageIcon", _g_get_imageIcon ?? (_g_get_imageIcon = get_imageIcon), _s_set_imageIcon ?? (_s_set_imageIcon = set_imageIcon));
		L.RegVar("imageLight", _g_get_imageLight ?? (_g_get_imageLight = get_imageLight), _s_set_imageLight ?? (_s_set_imageLight = set_imageLight));
		L.RegVar("autoCheck", _g_get_autoCheck ?? (_g_get_autoCheck = get_autoCheck), _s_set_autoCheck ?? (_s_set_autoCheck = set_autoCheck));
		L.RegVar("interactable", _g_get_interactable ?? (_g_get_interactable = get_interactable), _s_set_interactable ?? (_s_set_interactable = set_interactable));
		// The null setter makes this property read-only from Lua.
		L.RegVar("inWaitingAsyncResult", _g_get_inWaitingAsyncResult ?? (_g_get_inWaitingAsyncResult = get_inWaitingAsyncResult), null);
		// Closes the class opened by BeginClass; no member may be registered for it after this
		// point.
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets AOT platforms such as IL2CPP emit a native entry point for this static
	/// method, so Lua can call it through a function pointer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClickAsyncResult(IntPtr L)
	{
		try
		{
			// Requires exactly two stack slots: the button at index 1 (self in a colon call) and
			// one result value at index 2. Any other count raises a Lua error before the component
			// is touched.
			ToLua.CheckArgsCount(L, 2);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)ToLua.CheckObject<AlviTec.CibaButton>(L, 1);
			// ToVarObject accepts any Lua value and converts it to a C# object, so index 2 goes
			// through without a type check.
			object arg0 = ToLua.ToVarObject(L, 2);
			obj.ClickAsyncResult(arg0);
			// Returning zero tells Lua that the call produced no results.
			return 0;
		}
		catch (Exception e)
		{
			// Converts the caught C# exception into a Lua error instead of letting it unwind
			// through native Lua frames.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// CibaButton has several AddListener overloads, so this callback picks one from the stack
	/// height and the runtime types of the optional arguments, then passes null for the trailing
	/// parameters that were not given.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddListener(IntPtr L)
	{
		try
		{
			// The stack height includes self, so a count of 2 means exactly one user argument: the
			// click action.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				AlviTec.CibaButton obj = (AlviTec.CibaButton)ToLua.CheckObject<AlviTec.CibaButton>(L, 1);
				System.Action<AlviTec.CibaButton> arg0 = (System.Action<AlviTec.CibaButton>)ToLua.CheckDelegate<System.Action<AlviTec.CibaButton>>(L, 2);
				// Only the click action was given. The casts on the two nulls select the
				// three-parameter overload whose later parameters are a Func<CibaButton, bool> and
				// an Action<CibaButton>.
				obj.AddListener(arg0, (System.Func<AlviTec.CibaButton, bool>)null, (System.Action<AlviTec.CibaButton>)null);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.Action<AlviTec.CibaButton, object>>(L, 3))
			{
				// Reached when index 3 passes the Action<CibaButton, object> check. This test runs
				// before the Func check, so a value that satisfies both checks lands here.
				AlviTec.CibaButton obj = (AlviTec.CibaButton)ToLua.CheckObject<AlviTec.CibaButton>(L, 1);
				System.Action<AlviTec.CibaButton> arg0 = (System.Action<AlviTec.CibaButton>)ToLua.CheckDelegate<System.Action<AlviTec.CibaButton>>(L, 2);
				// An unchecked ToObject is enough here because TypeChecker has already confirmed
				// the type at index 3.
				System.Action<AlviTec.CibaButton, object> arg1 = (System.Action<AlviTec.CibaButton, object>)ToLua.ToObject(L, 3);
				// Four-parameter overload: the click action, the Action<CibaButton, object>, then
				// null for both the Func and the final Action.
				obj.AddListener(arg0, arg1, (System.Func<AlviTec.CibaButton, bool>)null, (System.Action<AlviTec.CibaButton>)null);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.Func<AlviTec.CibaButton, bool>>(L, 3))
			{
				// Index 3 holds a Func<CibaButton, bool>. For example, self, action and func give
				// a count of 3; the value fails the first three-slot test, passes this one, and
				// the three-parameter overload is called with a null final Action.
				AlviTec.CibaButton obj = (AlviTec.CibaButton)ToLua.CheckObject<AlviTec.CibaButton>(L, 1);
				System.Action<AlviTec.CibaButton> arg0 = (System.Action<AlviTec.CibaButton>)ToLua.CheckDelegate<System.Action<AlviTec.CibaButton>>(L, 2);
				System.Func<AlviTec.CibaButton, bool> arg1 = (System.Func<AlviTec.CibaButton, bool>)ToLua.ToObject(L, 3);
				obj.AddListener(arg0, arg1, (System.Action<AlviTec.CibaButton>)null);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<System.Action<AlviTec.CibaButton, object>, System.Func<AlviTec.CibaButton, bool>>(L, 3))
			{
				// Four slots whose values at indexes 3 and 4 are an Action<CibaButton, object> and
				// then a Func<CibaButton, bool>. Only the last parameter of the four-parameter
				// overload defaults to null.
				AlviTec.CibaButton obj = (AlviTec.CibaButton)ToLua.CheckObject<AlviTec.CibaButton>(L, 1);
				System.Action<AlviTec.CibaButton> arg0 = (System.Action<AlviTec.CibaButton>)ToLua.CheckDelegate<System.Action<AlviTec.CibaButton>>(L, 2);
				System.Action<AlviTec.CibaButton, object> arg1 = (System.Action<AlviTec.CibaButton, object>)ToLua.ToObject(L, 3);
				System.Func<AlviTec.CibaButton, bool> arg2 = (System.Func<AlviTec.CibaButton, bool>)ToLua.ToObject(L, 4);
				obj.AddListener(arg0, arg1, arg2, (System.Action<AlviTec.CibaButton>)null);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<System.Func<AlviTec.CibaButton, bool>, System.Action<AlviTec.CibaButton>>(L, 3))
			{
				// Four slots holding a Func and then an Action map fully onto the three-parameter
				// overload, so nothing is left to default.
				AlviTec.CibaButton obj = (AlviTec.CibaButton)ToLua.CheckObject<AlviTec.CibaButton>(L, 1);
				System.Action<AlviTec.CibaButton> arg0 = (System.Action<AlviTec.CibaButton>)ToLua.CheckDelegate<System.Action<AlviTec.CibaButton>>(L, 2);
				System.Func<AlviTec.CibaButton, bool> arg1 = (System.Func<AlviTec.CibaButton, bool>)ToLua.ToObject(L, 3);
				System.Action<AlviTec.CibaButton> arg2 = (System.Action<AlviTec.CibaButton>)ToLua.ToObject(L, 4);
				obj.AddListener(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 5)
			{
				// Five slots fill every parameter. No TypeChecker test runs first, so each
				// delegate goes through CheckDelegate, which raises a Lua error for a value of the
				// wrong type.
				AlviTec.CibaButton obj = (AlviTec.CibaButton)ToLua.CheckObject<AlviTec.CibaButton>(L, 1);
				System.Action<AlviTec.CibaButton> arg0 = (System.Action<AlviTec.CibaButton>)ToLua.CheckDelegate<System.Action<AlviTec.CibaButton>>(L, 2);
				System.Action<AlviTec.CibaButton, object> arg1 = (System.Action<AlviTec.CibaButton, object>)ToLua.CheckDelegate<System.Action<AlviTec.CibaButton, object>>(L, 3);
				System.Func<AlviTec.CibaButton, bool> arg2 = (System.Func<AlviTec.CibaButton, bool>)ToLua.CheckDelegate<System.Func<AlviTec.CibaButton, bool>>(L, 4);
				System.Action<AlviTec.CibaButton> arg3 = (System.Action<AlviTec.CibaButton>)ToLua.CheckDelegate<System.Action<AlviTec.CibaButton>>(L, 5);
				obj.AddListener(arg0, arg1, arg2, arg3);
				return 0;
			}
			else
			{
				// Any other stack height ends here with a Lua error naming the method. So do three
				// or four slots whose types match none of the tested combinations.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: AlviTec.CibaButton.AddListener");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayClickSound(IntPtr L)
	{
		try
		{
			// Self is the only argument accepted. Extra or missing values raise a Lua error before
			// the sound method runs.
			ToLua.CheckArgsCount(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)ToLua.CheckObject<AlviTec.CibaButton>(L, 1);
			obj.PlayClickSound();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same shape as PlayClickSound: one slot holding self, no results, errors converted in the
	/// catch.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayClickAsyncResultSound(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)ToLua.CheckObject<AlviTec.CibaButton>(L, 1);
			obj.PlayClickAsyncResultSound();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same single-self pattern. Which clip or name the component plays is decided inside
	/// CibaButton, not by the arguments here.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayErrorSound(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)ToLua.CheckObject<AlviTec.CibaButton>(L, 1);
			obj.PlayErrorSound();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Forwards with self only. Anything UpdateState changes on the component stays on the
	/// component and is not returned to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UpdateState(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)ToLua.CheckObject<AlviTec.CibaButton>(L, 1);
			obj.UpdateState();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Backs the __eq metamethod. Lua calls it only when both operands are userdata sharing this
	/// metamethod, so indexes 1 and 2 hold the two values being compared.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject performs no type check. A value that is not a UnityEngine.Object makes the
			// cast throw, and the catch reports that as a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Uses UnityEngine.Object's overloaded ==, which treats a destroyed object like null
			// instead of comparing references only.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			// Exactly one result: the boolean pushed on the line above.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Every getter follows the same steps: read self from index 1, read the field, push one value
	/// and return 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_clickAudio(IntPtr L)
	{
		// o is declared outside the try so that the catch can pass the receiver, possibly null, to
		// toluaL_exception together with a nil-index message for that case.
		object o = null;

		try
		{
			// No type check on index 1. A userdata of another type fails at the cast below and is
			// reported through the catch.
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			// The field is typed as System.Enum, so the value goes to Lua through PushObject as a
			// boxed enum object.
			System.Enum ret = obj.clickAudio;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index clickAudio on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_clickAudioName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			string ret = obj.clickAudioName;
			// Strings are pushed directly with lua_pushstring; no userdata is created for them.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index clickAudioName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_clickAudioClip(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			UnityEngine.AudioClip ret = obj.clickAudioClip;
			// Uses ToLua's PushSealed, the push meant for sealed types, which AudioClip is.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index clickAudioClip on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_errorAudio(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			// Same boxed-enum handling as clickAudio, applied to the error sound field.
			System.Enum ret = obj.errorAudio;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index errorAudio on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_errorAudioName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			string ret = obj.errorAudioName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index errorAudioName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_errorAudioClip(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			UnityEngine.AudioClip ret = obj.errorAudioClip;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index errorAudioClip on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_clickAsyncResultAudio(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			System.Enum ret = obj.clickAsyncResultAudio;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index clickAsyncResultAudio on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_clickAsyncResultAudioName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			string ret = obj.clickAsyncResultAudioName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index clickAsyncResultAudioName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_clickAsyncResultAudioClip(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			UnityEngine.AudioClip ret = obj.clickAsyncResultAudioClip;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index clickAsyncResultAudioClip on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_errorMsg(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			// errorMsg is read as a plain string; the getter does not check whether the message is
			// empty.
			string ret = obj.errorMsg;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index errorMsg on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isClickAsyncResult(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			// Booleans reach Lua as native Lua booleans, not as userdata.
			bool ret = obj.isClickAsyncResult;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isClickAsyncResult on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_textTitle(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			UnityEngine.UI.Text ret = obj.textTitle;
			// Text and Image references use the general ToLua.Push, unlike the AudioClip fields,
			// which use PushSealed.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index textTitle on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_textTips(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			UnityEngine.UI.Text ret = obj.textTips;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index textTips on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_imageIcon(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			UnityEngine.UI.Image ret = obj.imageIcon;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index imageIcon on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_imageLight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			UnityEngine.UI.Image ret = obj.imageLight;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index imageLight on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_autoCheck(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			bool ret = obj.autoCheck;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index autoCheck on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_interactable(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			bool ret = obj.interactable;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index interactable on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_inWaitingAsyncResult(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			// Only a getter exists for this field, so Lua can read it but cannot assign it.
			bool ret = obj.inWaitingAsyncResult;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index inWaitingAsyncResult on a nil value");
		}
	}

	/// <summary>
	/// Each setter reads self from index 1 and the new value from index 2, returns 0, and reuses
	/// the getter's nil-index message in its catch.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_clickAudio(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			// CheckObject validates the value at index 2 as a System.Enum before the assignment,
			// so a failed check leaves clickAudio unchanged.
			System.Enum arg0 = (System.Enum)ToLua.CheckObject<System.Enum>(L, 2);
			obj.clickAudio = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index clickAudio on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_clickAudioName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			// CheckString validates index 2 before the field is written, so a failed check leaves
			// clickAudioName as it was.
			string arg0 = ToLua.CheckString(L, 2);
			obj.clickAudioName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index clickAudioName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_clickAudioClip(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			// Uses the non-generic CheckObject with an explicit type, unlike the generic form used
			// for Text and Image. In both forms a mismatched value raises an error before the
			// assignment.
			UnityEngine.AudioClip arg0 = (UnityEngine.AudioClip)ToLua.CheckObject(L, 2, typeof(UnityEngine.AudioClip));
			obj.clickAudioClip = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index clickAudioClip on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_errorAudio(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			System.Enum arg0 = (System.Enum)ToLua.CheckObject<System.Enum>(L, 2);
			obj.errorAudio = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index errorAudio on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_errorAudioName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			// Same string check as clickAudioName; the old errorAudioName stays in place if the
			// check fails.
			string arg0 = ToLua.CheckString(L, 2);
			obj.errorAudioName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index errorAudioName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_errorAudioClip(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			UnityEngine.AudioClip arg0 = (UnityEngine.AudioClip)ToLua.CheckObject(L, 2, typeof(UnityEngine.AudioClip));
			obj.errorAudioClip = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index errorAudioClip on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_clickAsyncResultAudio(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			// Same enum check as the other audio setters, applied to the async-result sound.
			System.Enum arg0 = (System.Enum)ToLua.CheckObject<System.Enum>(L, 2);
			obj.clickAsyncResultAudio = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index clickAsyncResultAudio on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_clickAsyncResultAudioName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.clickAsyncResultAudioName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index clickAsyncResultAudioName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_clickAsyncResultAudioClip(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			UnityEngine.AudioClip arg0 = (UnityEngine.AudioClip)ToLua.CheckObject(L, 2, typeof(UnityEngine.AudioClip));
			obj.clickAsyncResultAudioClip = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index clickAsyncResultAudioClip on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_errorMsg(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			// The new errorMsg is stored exactly as the string Lua supplied; no formatting happens
			// here.
			string arg0 = ToLua.CheckString(L, 2);
			obj.errorMsg = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index errorMsg on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isClickAsyncResult(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			// luaL_checkboolean requires an actual boolean at index 2 instead of applying Lua's
			// truthiness, so values such as 0 or a string raise an error.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isClickAsyncResult = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isClickAsyncResult on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_textTitle(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			// The generic CheckObject confirms that index 2 is a UnityEngine.UI.Text before the
			// reference replaces textTitle.
			UnityEngine.UI.Text arg0 = (UnityEngine.UI.Text)ToLua.CheckObject<UnityEngine.UI.Text>(L, 2);
			obj.textTitle = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index textTitle on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_textTips(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			UnityEngine.UI.Text arg0 = (UnityEngine.UI.Text)ToLua.CheckObject<UnityEngine.UI.Text>(L, 2);
			obj.textTips = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index textTips on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_imageIcon(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			// Same generic check for UnityEngine.UI.Image; an Image is only assigned after it
			// passes.
			UnityEngine.UI.Image arg0 = (UnityEngine.UI.Image)ToLua.CheckObject<UnityEngine.UI.Image>(L, 2);
			obj.imageIcon = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index imageIcon on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_imageLight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			UnityEngine.UI.Image arg0 = (UnityEngine.UI.Image)ToLua.CheckObject<UnityEngine.UI.Image>(L, 2);
			obj.imageLight = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index imageLight on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_autoCheck(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			// Same strict boolean check as isClickAsyncResult. autoCheck changes only when a real
			// boolean is passed.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.autoCheck = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index autoCheck on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_interactable(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AlviTec.CibaButton obj = (AlviTec.CibaButton)o;
			// The value reaches the component's interactable member only after the boolean check
			// succeeds, and nothing is pushed back to Lua.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.interactable = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index interactable on a nil value");
		}
	}
}
