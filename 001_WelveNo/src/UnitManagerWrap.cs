/*
 * Exposes the static UnitManager class to Lua as a global library of the same name, so scripts can
 * query, create, free and update units. Register must run against a LuaState before any script
 * uses these names. It binds each Lua name to one static callback here and publishes allUnits and
 * playerUnits as getters. Each callback reads its arguments from the Lua stack by position,
 * forwards them to the matching UnitManager method, pushes any result and returns how many values
 * it pushed. An exception thrown while reading arguments or inside UnitManager is turned into a
 * Lua error instead of escaping into native code.
 */
using UnityEngine;
using System;
using LuaInterface;
using System.Collections.Generic;

public class UnitManagerWrap
{
    public static void Register(LuaState L)
    {
        // Everything registered between BeginStaticLibs and EndStaticLibs goes into the
        // UnitManager table, so the closing call must come after the last registration.
        L.BeginStaticLibs("UnitManager");
        L.RegFunction("Debug", Debug);
        L.RegFunction("DebugMsg", DebugMsg);
        L.RegFunction("GetUnits", GetUnits);
        L.RegFunction("GetNearestUnits", GetNearestUnits);
        L.RegFunction("GetNearestUnit", GetNearestUnit);
        L.RegFunction("Init", Init);
        L.RegFunction("Clear", Clear);
        L.RegFunction("Free", Free);
        L.RegFunction("Update", Update);
        L.RegFunction("CreateCustomUnit", CreateCustomUnit);
        L.RegFunction("CreateCustomUnitNoReg", CreateCustomUnitNoReg);
        L.RegFunction("CreatePrefabUnit", CreatePrefabUnit);
        L.RegFunction("CreatePrefabUnitNoReg", CreatePrefabUnitNoReg);
        L.RegFunction("CreateSimpleUnit", CreateSimpleUnit);
        L.RegFunction("CreateSimpleUnitSummoned", CreateSimpleUnitSummoned);
        L.RegFunction("CreateSimpleUnitNoReg", CreateSimpleUnitNoReg);
        // Passing null as the setter registers no assignment path, so allUnits and playerUnits can
        // only be read from Lua.
        L.RegVar("allUnits", get_allUnits, null);
        L.RegVar("playerUnits", get_playerUnits, null);
        L.EndStaticLibs();
    }

    /// <summary>
    /// The attribute marks the method as called back from native Lua code, which ahead-of-time
    /// compiled platforms need in order to build a reverse-call stub for it.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Debug(IntPtr L)
    {
        try
        {
            // The count must match exactly, so a Lua call that passes any argument fails here
            // before UnitManager is touched.
            ToLua.CheckArgsCount(L, 0);
            UnitManager.Debug();
            // The return value is the number of results left on the Lua stack, and here there are
            // none.
            return 0;
        }
        catch (Exception e)
        {
            // This converts the managed exception into a Lua error, so it does not unwind through
            // the interpreter's native frames.
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int DebugMsg(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            // CheckObject raises when the first argument is not a Unit, and the catch below
            // reports that to Lua.
            Unit arg0 = (Unit)ToLua.CheckObject<Unit>(L, 1);
            string o = UnitManager.DebugMsg(arg0);
            LuaDLL.lua_pushstring(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetUnits(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            // The int cast truncates the Lua number toward zero, so 2.9 selects type 2. The type
            // is taken as a plain integer here, not as a UnitType value.
            int type = (int)LuaDLL.luaL_checknumber(L, 1);
            LinkedList<Unit> o = UnitManager.GetUnits(type);
            // PushObject hands the LinkedList to Lua as a C# object, so scripts walk the managed
            // list rather than a Lua table.
            ToLua.PushObject(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetNearestUnits(IntPtr L)
    {
        try
        {
            // The overloads are told apart only by argument count. Five arguments select the form
            // that starts from a Unit, and six select the form that starts from a position and has
            // one extra integer.
            int count = LuaDLL.lua_gettop(L);

            if (count == 5)
            {
                Unit arg0 = (Unit)ToLua.CheckObject<Unit>(L, 1);
                int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
                // The Lua number is a double and is narrowed to float for the radius-like third
                // parameter, whatever UnitManager uses it for.
                float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
                bool arg3 = LuaDLL.luaL_checkboolean(L, 4);
                // The last argument is converted to a Func<Unit, bool> and passed to UnitManager
                // unchanged.
                Func<Unit, bool> arg4 = (Func<Unit, bool>)ToLua.CheckDelegate<Func<Unit, bool>>(L, 5);
                List<Unit> o = UnitManager.GetNearestUnits(arg0, arg1, arg2, arg3, arg4);
                ToLua.PushSealed(L, o);
                return 1;
            }
            else if (count == 6)
            {
                Vector3 arg0 = ToLua.ToVector3(L, 1);
                int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
                float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
                bool arg3 = LuaDLL.luaL_checkboolean(L, 4);
                // This integer has no counterpart in the five-argument form and fills the fifth
                // UnitManager parameter, before the predicate.
                int arg4 = (int)LuaDLL.luaL_checknumber(L, 5);
                Func<Unit, bool> arg5 = (Func<Unit, bool>)ToLua.CheckDelegate<Func<Unit, bool>>(L, 6);
                List<Unit> o = UnitManager.GetNearestUnits(arg0, arg1, arg2, arg3, arg4, arg5);
                // The List<Unit> goes through PushSealed, which is also how playerUnits is pushed
                // further down.
                ToLua.PushSealed(L, o);
                return 1;
            }
            else
            {
                // Any other count, such as 4 or 7 arguments, raises this message as a Lua error.
                return LuaDLL.luaL_throw(L, "invalid arguments to method: UnitManager.GetNearestUnits");
            }
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetNearestUnit(IntPtr L)
    {
        try
        {
            // The dispatch mirrors GetNearestUnits, but a single Unit is pushed instead of a list.
            int count = LuaDLL.lua_gettop(L);

            if (count == 5)
            {
                Unit arg0 = (Unit)ToLua.CheckObject<Unit>(L, 1);
                int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
                float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
                bool arg3 = LuaDLL.luaL_checkboolean(L, 4);
                Func<Unit, bool> arg4 = (Func<Unit, bool>)ToLua.CheckDelegate<Func<Unit, bool>>(L, 5);
                Unit o = UnitManager.GetNearestUnit(arg0, arg1, arg2, arg3, arg4);
                // The result is pushed through the general Push overload for objects, not through
                // PushObject or PushSealed.
                ToLua.Push(L, o);
                return 1;
            }
            else if (count == 6)
            {
                Vector3 arg0 = ToLua.ToVector3(L, 1);
                int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
                float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
                bool arg3 = LuaDLL.luaL_checkboolean(L, 4);
                int arg4 = (int)LuaDLL.luaL_checknumber(L, 5);
                Func<Unit, bool> arg5 = (Func<Unit, bool>)ToLua.CheckDelegate<Func<Unit, bool>>(L, 6);
                Unit o = UnitManager.GetNearestUnit(arg0, arg1, arg2, arg3, arg4, arg5);
                ToLua.Push(L, o);
                return 1;
            }
            else
            {
                return LuaDLL.luaL_throw(L, "invalid arguments to method: UnitManager.GetNearestUnit");
            }
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Init(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 0);
            // Init, Clear and Update take no arguments, and the Lua side decides when each one
            // runs.
            UnitManager.Init();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Clear(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 0);
            UnitManager.Clear();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Free(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            // Free takes exactly one argument, and it must be a Unit.
            Unit unit = (Unit)ToLua.CheckObject<Unit>(L, 1);
            UnitManager.Free(unit);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Update(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 0);
            UnitManager.Update();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int CreateCustomUnit(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            PlayerData playerData = (PlayerData)ToLua.CheckObject<PlayerData>(L, 1);
            // The hash is truncated toward zero like every other integer read in this wrapper, so
            // 7.5 becomes 7.
            int hash = (int)LuaDLL.luaL_checknumber(L, 2);
            CustomUnit o = UnitManager.CreateCustomUnit(playerData, hash);
            ToLua.Push(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int CreateCustomUnitNoReg(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            PlayerData playerData = (PlayerData)ToLua.CheckObject<PlayerData>(L, 1);
            int hash = (int)LuaDLL.luaL_checknumber(L, 2);
            // The NoReg variant reads the same two arguments as CreateCustomUnit. Any difference
            // in what it does lies inside UnitManager.
            CustomUnit o = UnitManager.CreateCustomUnitNoReg(playerData, hash);
            ToLua.Push(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int CreatePrefabUnit(IntPtr L)
    {
        try
        {
            // The prefab and simple creators share one argument order: player data, path string,
            // id, then level.
            ToLua.CheckArgsCount(L, 4);
            PlayerData arg0 = (PlayerData)ToLua.CheckObject<PlayerData>(L, 1);
            string path = ToLua.CheckString(L, 2);
            int id = (int)LuaDLL.luaL_checknumber(L, 3);
            int level = (int)LuaDLL.luaL_checknumber(L, 4);
            PrefabUnit o = UnitManager.CreatePrefabUnit(arg0, path, id, level);
            ToLua.Push(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int CreatePrefabUnitNoReg(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 4);
            PlayerData arg0 = (PlayerData)ToLua.CheckObject<PlayerData>(L, 1);
            string path = ToLua.CheckString(L, 2);
            int id = (int)LuaDLL.luaL_checknumber(L, 3);
            int level = (int)LuaDLL.luaL_checknumber(L, 4);
            // As with the custom units, the NoReg form differs from CreatePrefabUnit only in which
            // UnitManager method it calls.
            PrefabUnit o = UnitManager.CreatePrefabUnitNoReg(arg0, path, id, level);
            ToLua.Push(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int CreateSimpleUnit(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 4);
            PlayerData arg0 = (PlayerData)ToLua.CheckObject<PlayerData>(L, 1);
            string path = ToLua.CheckString(L, 2);
            int id = (int)LuaDLL.luaL_checknumber(L, 3);
            int level = (int)LuaDLL.luaL_checknumber(L, 4);
            SimpleUnit o = UnitManager.CreateSimpleUnit(arg0, path, id, level);
            ToLua.Push(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int CreateSimpleUnitSummoned(IntPtr L)
    {
        try
        {
            // The summoned variant adds a fifth argument, the Unit recorded as the summoner, and
            // checks it as strictly as the first.
            ToLua.CheckArgsCount(L, 5);
            PlayerData arg0 = (PlayerData)ToLua.CheckObject<PlayerData>(L, 1);
            string path = ToLua.CheckString(L, 2);
            int id = (int)LuaDLL.luaL_checknumber(L, 3);
            int level = (int)LuaDLL.luaL_checknumber(L, 4);
            Unit summonedBy = (Unit)ToLua.CheckObject<Unit>(L, 5);
            SimpleUnit o = UnitManager.CreateSimpleUnitSummoned(arg0, path, id, level, summonedBy);
            ToLua.Push(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int CreateSimpleUnitNoReg(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 4);
            PlayerData arg0 = (PlayerData)ToLua.CheckObject<PlayerData>(L, 1);
            string path = ToLua.CheckString(L, 2);
            int id = (int)LuaDLL.luaL_checknumber(L, 3);
            int level = (int)LuaDLL.luaL_checknumber(L, 4);
            // Apart from the method it calls, this repeats CreateSimpleUnit argument for argument.
            SimpleUnit o = UnitManager.CreateSimpleUnitNoReg(arg0, path, id, level);
            ToLua.Push(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_allUnits(IntPtr L)
    {
        try
        {
            // The getter runs on every read of UnitManager.allUnits in Lua, so each access pushes
            // whatever the field holds at that moment.
            ToLua.PushObject(L, UnitManager.allUnits);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_playerUnits(IntPtr L)
    {
        try
        {
            // Unlike allUnits, which goes through PushObject, playerUnits is pushed with
            // PushSealed, the same call GetNearestUnits uses for its List<Unit>.
            ToLua.PushSealed(L, UnitManager.playerUnits);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
}
