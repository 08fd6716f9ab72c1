/*
 * Exposes the Model component to Lua scripts through ToLua. Register declares the class with
 * MonoBehaviour as its base, binds each Lua-visible name to a static callback in this class, and
 * attaches getter/setter pairs for fields. Each callback reads self from stack slot 1 and any
 * arguments from the slots after it. It then calls the matching Model member, pushes any result,
 * and returns how many values it pushed. Overloaded methods pick a C# overload from the argument
 * count, and UseEffect and UseEffectStop also check the type in slot 2. Every callback catches C#
 * exceptions and converts them into Lua errors through toluaL_exception.
 */
using System;
using LuaInterface;

public class ModelWrap
{
	/// <summary>
	/// BeginClass and EndClass bracket every RegFunction and RegVar, so all the names below are
	/// entered into the Model class table, with MonoBehaviour given as its base type.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Model), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("New", _m_New);
		L.RegFunction("PlaySpriteAnim", _m_PlaySpriteAnim);
		L.RegFunction("IsSpriteAnimPlaying", _m_IsSpriteAnimPlaying);
		L.RegFunction("Free", _m_Free);
		L.RegFunction("FindPoints", _m_FindPoints);
		L.RegFunction("FindPoint", _m_FindPoint);
		L.RegFunction("FindPoint_Effect", _m_FindPoint_Effect);
		L.RegFunction("CreateEffect", _m_CreateEffect);
		L.RegFunction("UseEffect", _m_UseEffect);
		L.RegFunction("UseEffectStop", _m_UseEffectStop);
		L.RegFunction("PlayEffect", _m_PlayEffect);
		L.RegFunction("StopEffect", _m_StopEffect);
		L.RegFunction("UseAnim", _m_UseAnim);
		L.RegFunction("UseAnimStop", _m_UseAnimStop);
		// __eq is the Lua metamethod behind ==, so comparing two Model values in Lua goes through
		// op_Equality below instead of raw userdata identity.
		L.RegFunction("__eq", op_Equality);
		// __tostring is used by Lua's tostring and print, and is routed to ToLua's shared
		// formatter.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a getter with a setter, so a Lua read such as model.scale reaches
		// _g_get_scale and an assignment such as model.scale = 2 reaches _s_set_scale.
		L.RegVar("mainCollider", _g_get_mainCollider, _s_set_mainCollider);
		L.RegVar("mainRenderer", _g_get_mainRenderer, _s_set_mainRenderer);
		L.RegVar("animator", _g_get_animator, _s_set_animator);
		L.RegVar("animators", _g_get_animators, _s_set_animators);
		L.RegVar("effectDefaultNode", _g_get_effectDefaultNode, _s_set_effectDefaultNode);
		L.RegVar("infoEffectList", _g_get_infoEffectList, _s_set_infoEffectList);
		L.RegVar("infoModel", _g_get_infoModel, _s_set_infoModel);
		L.RegVar("color", _g_get_color, _s_set_color);
		L.RegVar("scale", _g_get_scale, _s_set_scale);
		L.RegVar("faction", _g_get_faction, _s_set_faction);
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the static method as callable from native Lua code under
	/// ahead-of-time compilation. Every callback returns the count of values it left on the Lua
	/// stack as results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _m_New(IntPtr L)
	{
		try
		{
			// Seven slots means self plus six arguments, because a Lua colon call such as
			// model:New(...) passes the Model as slot 1. Any other count raises a Lua error before
			// New runs.
			ToLua.CheckArgsCount(L, 7);
			Model obj = (Model)ToLua.CheckObject<Model>(L, 1);
			InfoModel arg0 = (InfoModel)ToLua.CheckObject<InfoModel>(L, 2);
			InfoEffectList arg1 = (InfoEffectList)ToLua.CheckObject<InfoEffectList>(L, 3);
			UnityEngine.Color arg2 = ToLua.ToColor(L, 4);
			// luaL_checknumber yields a double, so the int cast truncates toward zero; 3.9 from
			// Lua becomes 3.
			int arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
			float arg4 = (float)LuaDLL.luaL_checknumber(L, 6);
			string arg5 = ToLua.CheckString(L, 7);
			obj.New(arg0, arg1, arg2, arg3, arg4, arg5);
			// Returns zero because New gives nothing back to Lua.
			return 0;
		}
		catch(Exception e)
		{
			// Converts the C# exception into a Lua error and hands its return value back as the
			// callback's result.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _m_PlaySpriteAnim(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Model obj = (Model)ToLua.CheckObject<Model>(L, 1);
			obj.PlaySpriteAnim();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _m_IsSpriteAnimPlaying(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Model obj = (Model)ToLua.CheckObject<Model>(L, 1);
			bool o = obj.IsSpriteAnimPlaying();
			LuaDLL.lua_pushboolean(L, o);
			// Returns one because exactly one boolean was pushed.
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _m_Free(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Model obj = (Model)ToLua.CheckObject<Model>(L, 1);
			obj.Free();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _m_FindPoints(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Model obj = (Model)ToLua.CheckObject<Model>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			System.Collections.Generic.List<UnityEngine.Transform> o = obj.FindPoints(arg0);
			// The list is pushed as a single wrapped C# object rather than being converted into a
			// Lua table.
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _m_FindPoint(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Model obj = (Model)ToLua.CheckObject<Model>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			UnityEngine.Transform o = obj.FindPoint(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _m_FindPoint_Effect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Model obj = (Model)ToLua.CheckObject<Model>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			UnityEngine.Transform o = obj.FindPoint_Effect(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _m_CreateEffect(IntPtr L)
	{
		try
		{
			// The overload is chosen by stack size alone, with no type tests. Two slots select
			// CreateEffect(InfoEffect), four select the three-string form, and eight select the
			// seven-argument form. For example, model:CreateEffect("a", "b", "c") gives a top of
			// 4. Counts such as 3 or 5 reach the error branch.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				Model obj = (Model)ToLua.CheckObject<Model>(L, 1);
				InfoEffect arg0 = (InfoEffect)ToLua.CheckObject<InfoEffect>(L, 2);
				Effect o = obj.CreateEffect(arg0);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 4)
			{
				Model obj = (Model)ToLua.CheckObject<Model>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				string arg2 = ToLua.CheckString(L, 4);
				Effect o = obj.CreateEffect(arg0, arg1, arg2);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 8)
			{
				Model obj = (Model)ToLua.CheckObject<Model>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				// Uses the non-generic CheckObject with a runtime Type, then casts the returned
				// object to EffectPlayMode.
				EffectPlayMode arg2 = (EffectPlayMode)ToLua.CheckObject(L, 4, typeof(EffectPlayMode));
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
				UnityEngine.Color arg4 = ToLua.ToColor(L, 6);
				string arg5 = ToLua.CheckString(L, 7);
				bool arg6 = LuaDLL.luaL_checkboolean(L, 8);
				Effect o = obj.CreateEffect(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
				ToLua.Push(L, o);
				return 1;
			}
			else
			{
				// luaL_throw raises a Lua error naming the method, and its return value is passed
				// back as the result.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Model.CreateEffect");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _m_UseEffect(IntPtr L)
	{
		try
		{
			// Dispatch uses both the count and the type in slot 2. The InfoUseEffect test runs
			// before the string test. A slot-2 value matching neither type, such as a number,
			// reaches the error branch.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2 && TypeChecker.CheckTypes<InfoUseEffect>(L, 2))
			{
				Model obj = (Model)ToLua.CheckObject<Model>(L, 1);
				// ToObject needs no further check here because CheckTypes has already confirmed
				// the type of slot 2.
				InfoUseEffect arg0 = (InfoUseEffect)ToLua.ToObject(L, 2);
				// The explicit (Action)null cast selects the two-parameter
				// UseEffect(InfoUseEffect, Action) overload with no callback. The string branch
				// below calls a one-parameter UseEffect(string) overload instead.
				Effect o = obj.UseEffect(arg0, (Action)null);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<string>(L, 2))
			{
				Model obj = (Model)ToLua.CheckObject<Model>(L, 1);
				string arg0 = ToLua.ToString(L, 2);
				Effect o = obj.UseEffect(arg0);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<InfoUseEffect, Action>(L, 2))
			{
				Model obj = (Model)ToLua.CheckObject<Model>(L, 1);
				InfoUseEffect arg0 = (InfoUseEffect)ToLua.ToObject(L, 2);
				Action arg1 = (Action)ToLua.ToObject(L, 3);
				Effect o = obj.UseEffect(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<string, Action>(L, 2))
			{
				Model obj = (Model)ToLua.CheckObject<Model>(L, 1);
				string arg0 = ToLua.ToString(L, 2);
				Action arg1 = (Action)ToLua.ToObject(L, 3);
				Effect o = obj.UseEffect(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Model.UseEffect");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _m_UseEffectStop(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Uses the same type-based dispatch as UseEffect, but only for two slots, so passing a
			// third argument always ends in the error below.
			if (count == 2 && TypeChecker.CheckTypes<InfoUseEffect>(L, 2))
			{
				Model obj = (Model)ToLua.CheckObject<Model>(L, 1);
				InfoUseEffect arg0 = (InfoUseEffect)ToLua.ToObject(L, 2);
				obj.UseEffectStop(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<string>(L, 2))
			{
				Model obj = (Model)ToLua.CheckObject<Model>(L, 1);
				string arg0 = ToLua.ToString(L, 2);
				obj.UseEffectStop(arg0);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Model.UseEffectStop");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _m_PlayEffect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Model obj = (Model)ToLua.CheckObject<Model>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			Effect o = obj.PlayEffect(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _m_StopEffect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Model obj = (Model)ToLua.CheckObject<Model>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			Effect o = obj.StopEffect(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _m_UseAnim(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Unlike UseEffect, the choice here depends only on the count. Two slots pass a null
			// callback. Three slots require slot 3 to be a function that CheckDelegate can turn
			// into an Action.
			if (count == 2)
			{
				Model obj = (Model)ToLua.CheckObject<Model>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				InfoAnim o = obj.UseAnim(arg0, null);
				// InfoAnim is pushed with PushObject, as are the other Info types in this class,
				// rather than the typed Push used for Unity components.
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3)
			{
				Model obj = (Model)ToLua.CheckObject<Model>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				Action arg1 = (Action)ToLua.CheckDelegate<Action>(L, 3);
				InfoAnim o = obj.UseAnim(arg0, arg1);
				ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Model.UseAnim");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _m_UseAnimStop(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Model obj = (Model)ToLua.CheckObject<Model>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			obj.UseAnimStop(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
            // Both slots are read with ToObject and cast to UnityEngine.Object. A value that is
            // not a Unity object fails the cast, and the catch turns it into a Lua error.
            ToLua.CheckArgsCount(L, 2);
            UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
            UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Unity's overloaded == runs here, so an object that has been destroyed compares equal
			// to null rather than only to itself.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _g_get_mainCollider(IntPtr L)
	{
		// o is declared outside the try so the catch can pass whatever was read from slot 1, or
		// null if nothing was, to toluaL_exception along with the nil-index message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// Slot 1 is cast without a type check. A wrong type throws InvalidCastException, and a
			// nil slot leaves obj null so the field read throws. Both cases land in the catch.
			Model obj = (Model)o;
			UnityEngine.Collider2D ret = obj.mainCollider;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mainCollider on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _g_get_mainRenderer(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Model obj = (Model)o;
			UnityEngine.Renderer ret = obj.mainRenderer;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mainRenderer on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _g_get_animator(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Model obj = (Model)o;
			UnityEngine.Animator ret = obj.animator;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index animator on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _g_get_animators(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Model obj = (Model)o;
			UnityEngine.Animator[] ret = obj.animators;
			// The Array cast makes the array overload of Push handle Animator[].
			ToLua.Push(L, (Array)ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index animators on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _g_get_effectDefaultNode(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Model obj = (Model)o;
			UnityEngine.Transform ret = obj.effectDefaultNode;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index effectDefaultNode on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _g_get_infoEffectList(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Model obj = (Model)o;
			InfoEffectList ret = obj.infoEffectList;
			// InfoEffectList goes through PushObject, like the other Info values, rather than a
			// typed Push.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index infoEffectList on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _g_get_infoModel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Model obj = (Model)o;
			InfoModel ret = obj.infoModel;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index infoModel on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _g_get_color(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Model obj = (Model)o;
			UnityEngine.Color ret = obj.color;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index color on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _g_get_scale(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Model obj = (Model)o;
			float ret = obj.scale;
			// scale is a float and reaches Lua as a plain number.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index scale on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _g_get_faction(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Model obj = (Model)o;
			int ret = obj.faction;
			// faction is pushed as a Lua integer rather than as a floating-point number.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index faction on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _s_set_mainCollider(IntPtr L)
	{
		// Setters follow the getter pattern: slot 1 holds the Model and slot 2 holds the new
		// value. They return zero because an assignment gives Lua no result.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Model obj = (Model)o;
			// CheckObject validates that slot 2 holds a Collider2D before the field is replaced;
			// on a mismatch the catch turns the failure into a Lua error.
			UnityEngine.Collider2D arg0 = (UnityEngine.Collider2D)ToLua.CheckObject<UnityEngine.Collider2D>(L, 2);
			obj.mainCollider = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mainCollider on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _s_set_mainRenderer(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Model obj = (Model)o;
			UnityEngine.Renderer arg0 = (UnityEngine.Renderer)ToLua.CheckObject<UnityEngine.Renderer>(L, 2);
			obj.mainRenderer = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mainRenderer on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _s_set_animator(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Model obj = (Model)o;
			UnityEngine.Animator arg0 = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 2);
			obj.animator = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index animator on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _s_set_animators(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Model obj = (Model)o;
			// CheckObjectArray converts the value in slot 2 into an Animator[] before it replaces
			// the field.
			UnityEngine.Animator[] arg0 = ToLua.CheckObjectArray<UnityEngine.Animator>(L, 2);
			obj.animators = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index animators on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _s_set_effectDefaultNode(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Model obj = (Model)o;
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			obj.effectDefaultNode = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index effectDefaultNode on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _s_set_infoEffectList(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Model obj = (Model)o;
			InfoEffectList arg0 = (InfoEffectList)ToLua.CheckObject<InfoEffectList>(L, 2);
			obj.infoEffectList = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index infoEffectList on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _s_set_infoModel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Model obj = (Model)o;
			InfoModel arg0 = (InfoModel)ToLua.CheckObject<InfoModel>(L, 2);
			obj.infoModel = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index infoModel on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _s_set_color(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Model obj = (Model)o;
			// The color is read with ToColor, the same conversion New and CreateEffect use for
			// their color arguments.
			UnityEngine.Color arg0 = ToLua.ToColor(L, 2);
			obj.color = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index color on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _s_set_scale(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Model obj = (Model)o;
			// The double from Lua is narrowed to float before it is stored.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.scale = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index scale on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _s_set_faction(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Model obj = (Model)o;
			// As in New, the double is truncated toward zero, so a faction of 2.7 is stored as 2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.faction = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index faction on a nil value");
		}
	}
}
