/*
 * Exposes the C# class DataTopUp to Lua through tolua. Register builds a class table with
 * System.Object as its base. In that table it binds a zero-argument New, three instance methods,
 * __tostring, eleven read/write fields and a read-only dataTarget, each mapped to one static
 * callback below. Every callback reads self from stack slot 1 and any argument from slot 2, then
 * returns the count of values it pushed. Each callback catches C# exceptions and hands them to
 * toluaL_exception. Scripts only see these names once Register has run on that LuaState.
 */
using System;
using LuaInterface;

public class DataTopUpWrap {
    /// <summary>
    /// Every RegFunction and RegVar call sits between BeginClass and EndClass, so each name lands
    /// in the DataTopUp class table rather than the global scope.
    /// </summary>
    public static void Register(LuaState L) {
        L.BeginClass(typeof(DataTopUp), typeof(System.Object), null);
        L.RegFunction("FillDataFromRsp", FillDataFromRsp);
        L.RegFunction("Pull", Pull);
        L.RegFunction("Refresh", Refresh);
        // Lua builds instances by calling DataTopUp.New() with no arguments, which reaches
        // _CreateDataTopUp.
        L.RegFunction("New", _CreateDataTopUp);
        L.RegFunction("__tostring", ToLua.op_ToString);
        // Each field gets a getter and a setter callback, which makes it both readable and
        // writable from scripts.
        L.RegVar("vipLevel", get_vipLevel, set_vipLevel);
        L.RegVar("topUpPoint", get_topUpPoint, set_topUpPoint);
        L.RegVar("contract1", get_contract1, set_contract1);
        L.RegVar("contract2", get_contract2, set_contract2);
        L.RegVar("contract1CanSign", get_contract1CanSign, set_contract1CanSign);
        L.RegVar("contract2CanSign", get_contract2CanSign, set_contract2CanSign);
        L.RegVar("contract1End", get_contract1End, set_contract1End);
        L.RegVar("contract2End", get_contract2End, set_contract2End);
        L.RegVar("contract1Point", get_contract1Point, set_contract1Point);
        L.RegVar("contract2Point", get_contract2Point, set_contract2Point);
        // No setter is bound, so scripts can read dataTarget but have no callback for assigning
        // it.
        L.RegVar("dataTarget", get_dataTarget, null);
        L.RegVar("init", get_init, set_init);
        L.EndClass();
    }

    /// <summary>
    /// The attribute lets AOT builds such as IL2CPP hand this static method to native Lua as a
    /// callback; every callback in the class carries it.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int _CreateDataTopUp(IntPtr L) {
        try {
            // lua_gettop is the number of arguments passed, and only an empty call builds an
            // object, so DataTopUp.New(5) falls through to the throw below.
            int count = LuaDLL.lua_gettop(L);

            if (count == 0) {
                DataTopUp obj = new DataTopUp();
                // Returning 1 tells Lua that exactly one value, the new userdata, is left on the
                // stack as the result.
                ToLua.PushObject(L, obj);
                return 1;
            }
            return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: DataTopUp.New");
        } catch (Exception e) {
            // Turns the C# exception into a Lua error on this state instead of letting it leave
            // the callback.
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int FillDataFromRsp(IntPtr L) {
        try {
            // Requires exactly self plus one argument, as in obj:FillDataFromRsp(rsp); any other
            // count raises a Lua error before anything runs.
            ToLua.CheckArgsCount(L, 2);
            DataTopUp obj = (DataTopUp)ToLua.CheckObject<DataTopUp>(L, 1);
            // CheckObject raises a Lua error when slot 2 is not a WelveNo.CibaRequest, so
            // FillDataFromRsp only ever receives that type.
            WelveNo.CibaRequest arg0 = (WelveNo.CibaRequest)ToLua.CheckObject<WelveNo.CibaRequest>(L, 2);
            obj.FillDataFromRsp(arg0);
            // Nothing is pushed, so the Lua call yields no return values.
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int Pull(IntPtr L) {
        try {
            // Only self is allowed; obj:Pull() works, while any extra argument raises.
            ToLua.CheckArgsCount(L, 1);
            DataTopUp obj = (DataTopUp)ToLua.CheckObject<DataTopUp>(L, 1);
            WelveNo.CibaRequest ret = obj.Pull();
            // The CibaRequest that Pull returns becomes the single Lua return value.
            ToLua.PushObject(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int Refresh(IntPtr L) {
        try {
            ToLua.CheckArgsCount(L, 1);
            DataTopUp obj = (DataTopUp)ToLua.CheckObject<DataTopUp>(L, 1);
            // Refresh gets no arguments from Lua and returns nothing to it.
            obj.Refresh();
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_vipLevel(IntPtr L) {
        // o is declared outside the try so the catch can pass it on and tell a nil receiver apart
        // from other failures.
        object o = null;

        try {
            // ToObject fetches slot 1 without a type check. A nil self leaves o null, so the field
            // read throws, and a foreign object throws at the cast; both end in the catch.
            o = ToLua.ToObject(L, 1);
            DataTopUp obj = (DataTopUp)o;
            int ret = obj.vipLevel;
            // The int goes back as a Lua integer.
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        } catch (Exception e) {
            // With o and this message, the error can report indexing vipLevel on nil when self was
            // nil, rather than a bare exception text.
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index vipLevel on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_topUpPoint(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            DataTopUp obj = (DataTopUp)o;
            int ret = obj.topUpPoint;
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index topUpPoint on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_contract1(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            DataTopUp obj = (DataTopUp)o;
            bool ret = obj.contract1;
            // Booleans map directly to Lua booleans.
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index contract1 on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_contract2(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            DataTopUp obj = (DataTopUp)o;
            bool ret = obj.contract2;
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index contract2 on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_contract1CanSign(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            DataTopUp obj = (DataTopUp)o;
            bool ret = obj.contract1CanSign;
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index contract1CanSign on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_contract2CanSign(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            DataTopUp obj = (DataTopUp)o;
            bool ret = obj.contract2CanSign;
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index contract2CanSign on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_contract1End(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            DataTopUp obj = (DataTopUp)o;
            DateTime ret = obj.contract1End;
            // DateTime is a value type, so it goes through ToLua.PushValue rather than a lua_push
            // call or PushObject.
            ToLua.PushValue(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index contract1End on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_contract2End(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            DataTopUp obj = (DataTopUp)o;
            DateTime ret = obj.contract2End;
            ToLua.PushValue(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index contract2End on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_contract1Point(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            DataTopUp obj = (DataTopUp)o;
            // Same pattern as vipLevel: read the int field and push it as a Lua integer.
            int ret = obj.contract1Point;
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index contract1Point on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_contract2Point(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            DataTopUp obj = (DataTopUp)o;
            int ret = obj.contract2Point;
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index contract2Point on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_dataTarget(IntPtr L) {
        try {
            // No self is read and no DataTopUp member is touched; the getter always pushes the
            // constant string "topUp", whatever instance it is read from.
            LuaDLL.lua_pushstring(L, "topUp");
            return 1;
        } catch (Exception e) {
            // Only the plain exception form is used, since there is no receiver to report.
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_init(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            DataTopUp obj = (DataTopUp)o;
            bool ret = obj.init;
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index init on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_vipLevel(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            DataTopUp obj = (DataTopUp)o;
            // luaL_checknumber raises a Lua error for a non-number, leaving the field unchanged.
            // The cast truncates toward zero, so 7.9 stores 7 and -2.5 stores -2.
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            // The field is written only after the argument has been checked and converted, so a
            // failed check never leaves a partial value.
            obj.vipLevel = arg0;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index vipLevel on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_topUpPoint(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            DataTopUp obj = (DataTopUp)o;
            // Same truncation as vipLevel; assigning 150.6 stores 150.
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.topUpPoint = arg0;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index topUpPoint on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_contract1(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            DataTopUp obj = (DataTopUp)o;
            // luaL_checkboolean raises on a non-boolean argument, so assigning nil or 0 errors
            // instead of storing false.
            bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
            obj.contract1 = arg0;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index contract1 on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_contract2(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            DataTopUp obj = (DataTopUp)o;
            bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
            obj.contract2 = arg0;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index contract2 on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_contract1CanSign(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            DataTopUp obj = (DataTopUp)o;
            // Same strict boolean check as contract1; only true or false is accepted.
            bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
            obj.contract1CanSign = arg0;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index contract1CanSign on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_contract2CanSign(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            DataTopUp obj = (DataTopUp)o;
            bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
            obj.contract2CanSign = arg0;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index contract2CanSign on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_contract1End(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            DataTopUp obj = (DataTopUp)o;
            // StackTraits<DateTime>.Check converts slot 2 to a DateTime and raises a Lua error
            // when it is not one, so contract1End keeps its previous value.
            DateTime arg0 = StackTraits<DateTime>.Check(L, 2);
            obj.contract1End = arg0;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index contract1End on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_contract2End(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            DataTopUp obj = (DataTopUp)o;
            // Same DateTime conversion as contract1End.
            DateTime arg0 = StackTraits<DateTime>.Check(L, 2);
            obj.contract2End = arg0;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index contract2End on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_contract1Point(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            DataTopUp obj = (DataTopUp)o;
            // Non-numbers raise; fractional values truncate toward zero before storing.
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.contract1Point = arg0;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index contract1Point on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_contract2Point(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            DataTopUp obj = (DataTopUp)o;
            // Same conversion as contract1Point; 12.99 stores 12.
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.contract2Point = arg0;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index contract2Point on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_init(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            DataTopUp obj = (DataTopUp)o;
            // init takes only a Lua boolean, like the contract flags.
            bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
            obj.init = arg0;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index init on a nil value");
        }
    }
}
