/*
 * Exposes VSAudioPlayer to Lua through ToLua. Register binds Lua names to the static callbacks
 * below, fields to getter and setter pairs, and the BGM constants to fixed numbers. Each callback
 * checks the Lua stack's argument count and types, calls the matching VSAudioPlayer member, and
 * returns how many values it pushed. Any C# exception is caught and handed to
 * LuaDLL.toluaL_exception, so it becomes a Lua error instead of leaving the callback.
 */
using System;
using LuaInterface;

public class VSAudioPlayerWrap
{
	/// <summary>
	/// Everything between BeginClass and EndClass is attached to the VSAudioPlayer class table,
	/// with MonoBehaviour named as its base type.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(VSAudioPlayer), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("Free", Free);
		L.RegFunction("Init", Init);
		L.RegFunction("EnableSound", EnableSound);
		L.RegFunction("IsEnable", IsEnable);
		L.RegFunction("PlayOneShot", PlayOneShot);
		L.RegFunction("Play", Play);
		L.RegFunction("PlayBGM", PlayBGM);
		L.RegFunction("ResetBGM", ResetBGM);
		L.RegFunction("StopBGM", StopBGM);
		L.RegFunction("PauseBGM", PauseBGM);
		L.RegFunction("UnpauseBGM", UnpauseBGM);
		// OnBossIn and OnBossOut are instance methods, so Lua must pass the player object, while
		// BossIn and BossOut are static and find the player themselves.
		L.RegFunction("OnBossIn", OnBossIn);
		L.RegFunction("OnBossOut", OnBossOut);
		L.RegFunction("BossIn", BossIn);
		L.RegFunction("BossOut", BossOut);
		// Maps Lua's == on two wrapped objects to op_Equality, so they compare with Unity's Object
		// equality rather than by Lua reference.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("audioVolumn", get_audioVolumn, set_audioVolumn);
		L.RegVar("bgmSource", get_bgmSource, set_bgmSource);
		L.RegVar("bgm", get_bgm, set_bgm);
		L.RegVar("bossSource", get_bossSource, set_bossSource);
		L.RegVar("instance", get_instance, set_instance);
		// These numbers are written out by hand, so a change to a C# BGM constant has to be
		// repeated here; BGM_BATTLE_BOSS_COM shares 2 with BGM_BATTLE_BOSS, as it does in C#.
		L.RegConstant("BGM_MAIN", 0);
		L.RegConstant("BGM_BATTLE", 1);
		L.RegConstant("BGM_BATTLE_BOSS", 2);
		L.RegConstant("BGM_BATTLE_BOSS_COM", 2);
		L.RegConstant("BGM_BATTLE_WIN", 3);
		L.RegConstant("BGM_BATTLE_LOSS", 4);
		L.RegConstant("BGM_MENU", 5);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets ahead-of-time compiled platforms pass this static method to native Lua as
	/// a callback; every callback here carries it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Free(IntPtr L)
	{
		try
		{
			// Exactly one argument is required, and CheckObject raises a Lua error unless it is a
			// GameObject.
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			VSAudioPlayer.Free(arg0);
			// Returning 0 tells Lua the call pushed no results.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			VSAudioPlayer.Init();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int EnableSound(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// luaL_checkboolean raises a Lua error when the argument is not a boolean.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 1);
			VSAudioPlayer.EnableSound(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsEnable(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			bool o = VSAudioPlayer.IsEnable();
			LuaDLL.lua_pushboolean(L, o);
			// One boolean was pushed, so one result is reported.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PlayOneShot(IntPtr L)
	{
		try
		{
			// The overload is chosen by argument count and Lua types, with string tested before
			// VSAudio; for example ("name", 0.5) fails the first three tests and takes the
			// string-and-float branch.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1 && TypeChecker.CheckTypes<string>(L, 1))
			{
				string arg0 = ToLua.ToString(L, 1);
				VSAudioPlayer.PlayOneShot(arg0);
				return 0;
			}
			else if (count == 1 && TypeChecker.CheckTypes<VSAudio>(L, 1))
			{
				VSAudio arg0 = (VSAudio)ToLua.ToObject(L, 1);
				VSAudioPlayer.PlayOneShot(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<VSAudio, float>(L, 1))
			{
				VSAudio arg0 = (VSAudio)ToLua.ToObject(L, 1);
				// lua_tonumber is enough here because CheckTypes has already confirmed a number at
				// index 2.
				float arg1 = (float)LuaDLL.lua_tonumber(L, 2);
				VSAudioPlayer.PlayOneShot(arg0, arg1);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<string, float>(L, 1))
			{
				string arg0 = ToLua.ToString(L, 1);
				float arg1 = (float)LuaDLL.lua_tonumber(L, 2);
				VSAudioPlayer.PlayOneShot(arg0, arg1);
				return 0;
			}
			else
			{
				// Reached for any other count or type mix, such as three arguments or a number
				// first.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: VSAudioPlayer.PlayOneShot");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Play(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Unlike PlayOneShot, only the count picks the branch; CheckObject and
			// luaL_checknumber then raise an error on a wrong type.
			if (count == 1)
			{
				VSAudio arg0 = (VSAudio)ToLua.CheckObject(L, 1, typeof(VSAudio));
				VSAudioPlayer.Play(arg0);
				return 0;
			}
			else if (count == 2)
			{
				VSAudio arg0 = (VSAudio)ToLua.CheckObject(L, 1, typeof(VSAudio));
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
				VSAudioPlayer.Play(arg0, arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: VSAudioPlayer.Play");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PlayBGM(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				// The Lua number is cast to int, which drops any fraction, so 1.7 plays index 1.
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				VSAudioPlayer.PlayBGM(arg0);
				return 0;
			}
			else if (count == 2)
			{
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				bool arg1 = LuaDLL.luaL_checkboolean(L, 2);
				VSAudioPlayer.PlayBGM(arg0, arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: VSAudioPlayer.PlayBGM");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ResetBGM(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			VSAudioPlayer.ResetBGM();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int StopBGM(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			VSAudioPlayer.StopBGM();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PauseBGM(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			VSAudioPlayer.PauseBGM();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int UnpauseBGM(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			VSAudioPlayer.UnpauseBGM();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnBossIn(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The player comes from stack index 1, so Lua calls this on the object itself, and a
			// value that is not a VSAudioPlayer raises an error.
			VSAudioPlayer obj = (VSAudioPlayer)ToLua.CheckObject<VSAudioPlayer>(L, 1);
			obj.OnBossIn();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnBossOut(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			VSAudioPlayer obj = (VSAudioPlayer)ToLua.CheckObject<VSAudioPlayer>(L, 1);
			obj.OnBossOut();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int BossIn(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			// Takes no arguments; the static call does nothing when no player exists.
			VSAudioPlayer.BossIn();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int BossOut(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			VSAudioPlayer.BossOut();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so nil becomes null; under Unity's equality two nils,
			// or nil and a destroyed object, compare equal.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_audioVolumn(IntPtr L)
	{
		// o is declared outside the try so the catch can pass it to toluaL_exception along with
		// the nil-index message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSAudioPlayer obj = (VSAudioPlayer)o;
			float ret = obj.audioVolumn;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index audioVolumn on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_bgmSource(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSAudioPlayer obj = (VSAudioPlayer)o;
			UnityEngine.AudioSource ret = obj.bgmSource;
			// PushSealed is used for AudioSource, the same as in get_bossSource.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bgmSource on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_bgm(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSAudioPlayer obj = (VSAudioPlayer)o;
			UnityEngine.AudioClip[] ret = obj.bgm;
			// The bgm array is pushed as a whole; PlayBGM's idx is an index into it.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bgm on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_bossSource(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSAudioPlayer obj = (VSAudioPlayer)o;
			UnityEngine.AudioSource ret = obj.bossSource;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bossSource on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_instance(IntPtr L)
	{
		try
		{
			// Reads the static field and takes nothing from the stack.
			ToLua.Push(L, VSAudioPlayer.instance);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_audioVolumn(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSAudioPlayer obj = (VSAudioPlayer)o;
			// luaL_checknumber rejects non-numbers, but the value is stored as given; Play
			// multiplies clip volume by it, so 0.5 makes a 0.8 clip play at 0.4.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.audioVolumn = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index audioVolumn on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_bgmSource(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSAudioPlayer obj = (VSAudioPlayer)o;
			// The new source replaces bgmSource directly; the fade base volume was read from the
			// old source in Awake and is not updated.
			UnityEngine.AudioSource arg0 = (UnityEngine.AudioSource)ToLua.CheckObject(L, 2, typeof(UnityEngine.AudioSource));
			obj.bgmSource = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bgmSource on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_bgm(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSAudioPlayer obj = (VSAudioPlayer)o;
			// The new array replaces bgm, so later PlayBGM indices refer to its entries.
			UnityEngine.AudioClip[] arg0 = ToLua.CheckObjectArray<UnityEngine.AudioClip>(L, 2);
			obj.bgm = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bgm on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_bossSource(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VSAudioPlayer obj = (VSAudioPlayer)o;
			// Same as set_bgmSource: bossVolume keeps the volume read in Awake.
			UnityEngine.AudioSource arg0 = (UnityEngine.AudioSource)ToLua.CheckObject(L, 2, typeof(UnityEngine.AudioSource));
			obj.bossSource = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bossSource on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_instance(IntPtr L)
	{
		try
		{
			// The new value is read from stack index 2, the same position the instance setters
			// use; assigning it redirects every static VSAudioPlayer call that goes through
			// instance.
			VSAudioPlayer arg0 = (VSAudioPlayer)ToLua.CheckObject<VSAudioPlayer>(L, 2);
			VSAudioPlayer.instance = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
