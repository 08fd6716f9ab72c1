/*
 * Exposes the DefenceType enum to Lua. Register publishes its eight named values as read-only
 * fields plus an IntToEnum converter. It then installs check and push hooks so that generic tolua
 * code can move DefenceType values across the boundary. Each value getter pushes one enum constant
 * and reports one result.
 */
using System;
using LuaInterface;

public class DefenceTypeWrap {
    public static void Register(LuaState L) {
        // BeginEnum and EndEnum scope the names below to the DefenceType table; no field has a
        // setter, so scripts cannot reassign them.
        L.BeginEnum(typeof(DefenceType));
        L.RegVar("Mini", get_Mini, null);
        L.RegVar("Light", get_Light, null);
        L.RegVar("Middle", get_Middle, null);
        L.RegVar("Heavy", get_Heavy, null);
        L.RegVar("Super", get_Super, null);
        L.RegVar("Building", get_Building, null);
        L.RegVar("Shield", get_Shield, null);
        L.RegVar("Armor", get_Armor, null);
        L.RegFunction("IntToEnum", IntToEnum);
        L.EndEnum();
        // From here on, generic type checks for DefenceType go through CheckType and generic
        // pushes go through Push.
        TypeTraits<DefenceType>.Check = CheckType;
        StackTraits<DefenceType>.Push = Push;
    }

    static void Push(IntPtr L, DefenceType arg) {
        ToLua.Push(L, arg);
    }

    static bool CheckType(IntPtr L, int pos) {
        // Delegates to CheckEnumType for whether slot pos holds a value usable as DefenceType.
        return TypeChecker.CheckEnumType(typeof(DefenceType), L, pos);
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Mini(IntPtr L) {
        ToLua.Push(L, DefenceType.Mini);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Light(IntPtr L) {
        ToLua.Push(L, DefenceType.Light);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Middle(IntPtr L) {
        ToLua.Push(L, DefenceType.Middle);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Heavy(IntPtr L) {
        ToLua.Push(L, DefenceType.Heavy);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Super(IntPtr L) {
        ToLua.Push(L, DefenceType.Super);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Building(IntPtr L) {
        ToLua.Push(L, DefenceType.Building);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Shield(IntPtr L) {
        ToLua.Push(L, DefenceType.Shield);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Armor(IntPtr L) {
        ToLua.Push(L, DefenceType.Armor);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int IntToEnum(IntPtr L) {
        // lua_tonumber returns 0 for a non-numeric argument and the cast truncates, so
        // IntToEnum(2.9) gives 2 and IntToEnum("x") gives 0.
        int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
        // The enum cast has no range check: IntToEnum(99) yields a DefenceType holding 99 even
        // when no member has that value.
        DefenceType o = (DefenceType)arg0;
        ToLua.Push(L, o);
        return 1;
    }
}
