/*
 * Publishes the UnitSize enum to Lua as a table of six named values, each read-only, plus an
 * IntToEnum converter. Register also installs push and type-check hooks so that generic ToLua code
 * can move UnitSize values between Lua and C#. Register must run before scripts use these names or
 * pass UnitSize arguments.
 */
using UnityEngine;
using System;
using LuaInterface;

public class UnitSizeWrap
{
    public static void Register(LuaState L)
    {
        L.BeginEnum(typeof(UnitSize));
        L.RegVar("Mini", get_Mini, null);
        L.RegVar("Small", get_Small, null);
        L.RegVar("Middle", get_Middle, null);
        L.RegVar("Large", get_Large, null);
        L.RegVar("VeryLarge", get_VeryLarge, null);
        L.RegVar("Huge", get_Huge, null);
        L.RegFunction("IntToEnum", IntToEnum);
        L.EndEnum();
        // Storing these delegates in the per-type trait slots lets code that is generic over the
        // type check and push UnitSize through the two methods below.
        TypeTraits<UnitSize>.Check = CheckType;
        StackTraits<UnitSize>.Push = Push;
    }

    static void Push(IntPtr L, UnitSize arg)
    {
        ToLua.Push(L, arg);
    }

    static bool CheckType(IntPtr L, int pos)
    {
        return TypeChecker.CheckEnumType(typeof(UnitSize), L, pos);
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Mini(IntPtr L)
    {
        ToLua.Push(L, UnitSize.Mini);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Small(IntPtr L)
    {
        ToLua.Push(L, UnitSize.Small);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Middle(IntPtr L)
    {
        ToLua.Push(L, UnitSize.Middle);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Large(IntPtr L)
    {
        ToLua.Push(L, UnitSize.Large);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_VeryLarge(IntPtr L)
    {
        ToLua.Push(L, UnitSize.VeryLarge);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Huge(IntPtr L)
    {
        ToLua.Push(L, UnitSize.Huge);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int IntToEnum(IntPtr L)
    {
        // For a non-numeric or missing argument lua_tonumber yields 0, giving (UnitSize)0.
        // Fractions are truncated, so 2.7 becomes 2, and the cast also accepts integers that match
        // no named member.
        int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
        UnitSize o = (UnitSize)arg0;
        ToLua.Push(L, o);
        return 1;
    }
}
