/*
 * Mirrors the UnitSize wrapper for UnitType. It exposes the five named values to Lua as read-only
 * fields plus IntToEnum, and it hooks UnitType into ToLua's generic push and type-check paths.
 * Register has to run before scripts touch these names.
 */
using UnityEngine;
using System;
using LuaInterface;

public class UnitTypeWrap
{
    public static void Register(LuaState L)
    {
        L.BeginEnum(typeof(UnitType));
        L.RegVar("_None", get__None, null);
        L.RegVar("Ship", get_Ship, null);
        L.RegVar("SuperShip", get_SuperShip, null);
        L.RegVar("Building", get_Building, null);
        L.RegVar("Base", get_Base, null);
        L.RegFunction("IntToEnum", IntToEnum);
        L.EndEnum();
        // Without these assignments, generic ToLua paths keyed on UnitType would have no
        // UnitType-specific handler to call.
        TypeTraits<UnitType>.Check = CheckType;
        StackTraits<UnitType>.Push = Push;
    }

    static void Push(IntPtr L, UnitType arg)
    {
        ToLua.Push(L, arg);
    }

    static bool CheckType(IntPtr L, int pos)
    {
        return TypeChecker.CheckEnumType(typeof(UnitType), L, pos);
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get__None(IntPtr L)
    {
        ToLua.Push(L, UnitType._None);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Ship(IntPtr L)
    {
        ToLua.Push(L, UnitType.Ship);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_SuperShip(IntPtr L)
    {
        ToLua.Push(L, UnitType.SuperShip);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Building(IntPtr L)
    {
        ToLua.Push(L, UnitType.Building);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Base(IntPtr L)
    {
        ToLua.Push(L, UnitType.Base);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int IntToEnum(IntPtr L)
    {
        // The cast has no range check. A number outside the named members still produces a
        // UnitType, and a missing argument gives (UnitType)0.
        int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
        UnitType o = (UnitType)arg0;
        ToLua.Push(L, o);
        return 1;
    }
}
