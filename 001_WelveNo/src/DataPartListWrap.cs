/*
 * Exposes DataPartList to Lua through ToLua: Register binds each method and property name in a Lua
 * class table to a static callback, and each callback reads its arguments off the Lua stack, calls
 * the matching DataPartList member and pushes any result back. Every callback returns how many
 * values it pushed: 0 for void members and 1 otherwise. Overloaded members (FillData, AS_Add,
 * AS_Remove, GetSubData) are resolved at run time from the argument count and the types found from
 * stack slot 2 on, trying the first overload before the second. Exceptions from marshalling or
 * from DataPartList itself are caught and raised as Lua errors through toluaL_exception instead of
 * crossing the native boundary. Register must run against a LuaState before Lua scripts can reach
 * any of these names.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public class DataPartListWrap
{
    /// <summary>
    /// Each field caches the delegate for one callback, so a repeated Register reuses one
    /// LuaCSFunction instead of allocating another. Because the field is static, the delegate that
    /// native Lua holds stays referenced while the type is loaded.
    /// </summary>
    static LuaCSFunction isFullFunc = null;
    static LuaCSFunction taskPullFunc = null;
    static LuaCSFunction fillDataFunc = null;
    static LuaCSFunction checkDataFunc = null;
    static LuaCSFunction tpCheckFunc = null;
    static LuaCSFunction checkFunc = null;
    static LuaCSFunction calcMemoryDataFunc = null;
    static LuaCSFunction addInListFunc = null;
    static LuaCSFunction asAddFunc = null;
    static LuaCSFunction asLevelUpFunc = null;
    static LuaCSFunction asRemoveFunc = null;
    static LuaCSFunction getFunc = null;
    static LuaCSFunction getAllPartDataFunc = null;
    static LuaCSFunction getSubDataFunc = null;
    static LuaCSFunction getFragmentTypeDataFunc = null;
    static LuaCSFunction createFunc = null;
    static LuaCSFunction toStringFunc = null;
    static LuaCSFunction getInitFunc = null;
    static LuaCSFunction setInitFunc = null;
    static LuaCSFunction getDataTargetFunc = null;
    static LuaCSFunction getCapacityFunc = null;
    static LuaCSFunction getIsFullFunc = null;
    static LuaCSFunction getCountFunc = null;

    public static void Register(LuaState L)
    {
        // Every name registered between BeginClass and EndClass is attached to the DataPartList
        // class table, so EndClass must come last.
        L.BeginClass(typeof(DataPartList), typeof(System.Object));
        L.RegFunction("IsFull", isFullFunc ?? (isFullFunc = new LuaCSFunction(IsFull)));
        L.RegFunction("TaskPull", taskPullFunc ?? (taskPullFunc = new LuaCSFunction(TaskPull)));
        L.RegFunction("FillData", fillDataFunc ?? (fillDataFunc = new LuaCSFunction(FillData)));
        L.RegFunction("CheckData", checkDataFunc ?? (checkDataFunc = new LuaCSFunction(CheckData)));
        L.RegFunction("TP_Check", tpCheckFunc ?? (tpCheckFunc = new LuaCSFunction(TP_Check)));
        L.RegFunction("Check", checkFunc ?? (checkFunc = new LuaCSFunction(Check)));
        L.RegFunction("CalcMemoryData", calcMemoryDataFunc ?? (calcMemoryDataFunc = new LuaCSFunction(CalcMemoryData)));
        L.RegFunction("AddInList", addInListFunc ?? (addInListFunc = new LuaCSFunction(AddInList)));
        L.RegFunction("AS_Add", asAddFunc ?? (asAddFunc = new LuaCSFunction(AS_Add)));
        L.RegFunction("AS_LevelUp", asLevelUpFunc ?? (asLevelUpFunc = new LuaCSFunction(AS_LevelUp)));
        L.RegFunction("AS_Remove", asRemoveFunc ?? (asRemoveFunc = new LuaCSFunction(AS_Remove)));
        L.RegFunction("Get", getFunc ?? (getFunc = new LuaCSFunction(Get)));
        L.RegFunction("GetAllPartData", getAllPartDataFunc ?? (getAllPartDataFunc = new LuaCSFunction(GetAllPartData)));
        L.RegFunction("GetSubData", getSubDataFunc ?? (getSubDataFunc = new LuaCSFunction(GetSubData)));
        L.RegFunction("GetFragmentTypeData", getFragmentTypeDataFunc ?? (getFragmentTypeDataFunc = new LuaCSFunction(GetFragmentTypeData)));
        // Lua's DataPartList.New maps to the parameterless constructor wrapper below.
        L.RegFunction("New", createFunc ?? (createFunc = new LuaCSFunction(_CreateDataPartList)));
        // The __tostring metamethod uses ToLua's shared op_ToString rather than a
        // DataPartList-specific callback.
        L.RegFunction("__tostring", toStringFunc ?? (toStringFunc = new LuaCSFunction(ToLua.op_ToString)));
        // init is the only property given a setter; the others pass null and are read-only from
        // Lua.
        L.RegVar("init", getInitFunc ?? (getInitFunc = new LuaCSFunction(get_init)), setInitFunc ?? (setInitFunc = new LuaCSFunction(set_init)));
        L.RegVar("dataTarget", getDataTargetFunc ?? (getDataTargetFunc = new LuaCSFunction(get_dataTarget)), null);
        L.RegVar("capacity", getCapacityFunc ?? (getCapacityFunc = new LuaCSFunction(get_capacity)), null);
        L.RegVar("isFull", getIsFullFunc ?? (getIsFullFunc = new LuaCSFunction(get_isFull)), null);
        L.RegVar("count", getCountFunc ?? (getCountFunc = new LuaCSFunction(get_count)), null);
        L.EndClass();
    }

    /// <summary>
    /// The attribute marks the method as a callback entered from native code, which ahead-of-time
    /// compiled Mono builds need in order to call it.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int _CreateDataPartList(IntPtr L)
    {
        try
        {
            // lua_gettop gives the number of values on the stack. DataPartList.New() yields 0, but
            // DataPartList:New() passes the class table, yields 1 and falls through to the error.
            int count = LuaDLL.lua_gettop(L);

            if (count == 0)
            {
                DataPartList obj = new DataPartList();
                ToLua.PushObject(L, obj);
                return 1;
            }

            // luaL_throw raises a Lua error with this message; the return value only satisfies the
            // callback signature.
            return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: DataPartList.New");
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int IsFull(IntPtr L)
    {
        try
        {
            // Two slots are required because a colon call obj:IsFull(n) puts obj at slot 1 and n
            // at slot 2; any other count raises a Lua error.
            ToLua.CheckArgsCount(L, 2);
            DataPartList obj = (DataPartList)ToLua.CheckObject<DataPartList>(L, 1);
            // luaL_checknumber yields a double, and the cast truncates toward zero, so 2.9 from
            // Lua arrives as 2.
            System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
            System.Boolean o = obj.IsFull(arg0);
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int TaskPull(IntPtr L)
    {
        try
        {
            // TaskPull takes only the receiver, so exactly one slot is expected.
            ToLua.CheckArgsCount(L, 1);
            DataPartList obj = (DataPartList)ToLua.CheckObject<DataPartList>(L, 1);
            WelveNo.CibaRequestTask o = obj.TaskPull();
            ToLua.PushObject(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int FillData(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);

            // The CibaRequest overload is tried first; a value at slot 2 that matches neither type
            // reaches the throw below.
            if (count == 2 && TypeChecker.CheckTypes<WelveNo.CibaRequest>(L, 2))
            {
                DataPartList obj = (DataPartList)ToLua.CheckObject<DataPartList>(L, 1);
                // ToObject is used without a further check because CheckTypes has already verified
                // the type at slot 2.
                WelveNo.CibaRequest arg0 = (WelveNo.CibaRequest)ToLua.ToObject(L, 2);
                obj.FillData(arg0);
                return 0;
            }
            else if (count == 2 && TypeChecker.CheckTypes<JSONObject>(L, 2))
            {
                DataPartList obj = (DataPartList)ToLua.CheckObject<DataPartList>(L, 1);
                JSONObject arg0 = (JSONObject)ToLua.ToObject(L, 2);
                obj.FillData(arg0);
                return 0;
            }

            return LuaDLL.luaL_throw(L, "invalid arguments to method: DataPartList.FillData");
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int CheckData(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            DataPartList obj = (DataPartList)ToLua.CheckObject<DataPartList>(L, 1);
            // With a single overload, CheckObject validates slot 2 directly and raises a Lua error
            // on a wrong type.
            WelveNo.CibaRequest arg0 = (WelveNo.CibaRequest)ToLua.CheckObject<WelveNo.CibaRequest>(L, 2);
            obj.CheckData(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int TP_Check(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            // TP_Check takes no argument beyond the receiver.
            DataPartList obj = (DataPartList)ToLua.CheckObject<DataPartList>(L, 1);
            obj.TP_Check();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int Check(IntPtr L)
    {
        try
        {
            // Three slots: receiver, a DataCustomUnitList and a boolean. luaL_checkboolean rejects
            // any non-boolean, including nil.
            ToLua.CheckArgsCount(L, 3);
            DataPartList obj = (DataPartList)ToLua.CheckObject<DataPartList>(L, 1);
            DataCustomUnitList arg0 = (DataCustomUnitList)ToLua.CheckObject<DataCustomUnitList>(L, 2);
            System.Boolean arg1 = LuaDLL.luaL_checkboolean(L, 3);
            obj.Check(arg0, arg1);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int CalcMemoryData(IntPtr L)
    {
        try
        {
            // Four slots: receiver, a DataCustomUnitList and two booleans, each checked strictly.
            ToLua.CheckArgsCount(L, 4);
            DataPartList obj = (DataPartList)ToLua.CheckObject<DataPartList>(L, 1);
            DataCustomUnitList arg0 = (DataCustomUnitList)ToLua.CheckObject<DataCustomUnitList>(L, 2);
            System.Boolean arg1 = LuaDLL.luaL_checkboolean(L, 3);
            System.Boolean arg2 = LuaDLL.luaL_checkboolean(L, 4);
            obj.CalcMemoryData(arg0, arg1, arg2);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int AddInList(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            DataPartList obj = (DataPartList)ToLua.CheckObject<DataPartList>(L, 1);
            // The part to add must be a DataPart userdata, or CheckObject raises a Lua error.
            DataPart arg0 = (DataPart)ToLua.CheckObject<DataPart>(L, 2);
            obj.AddInList(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int AS_Add(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);

            // CheckTypes with two type arguments from slot 2 checks slots 2 and 3 together. The
            // List<DataPart> overload is tried before the single DataPart overload.
            if (count == 3 && TypeChecker.CheckTypes<List<DataPart>, JSONObject>(L, 2))
            {
                DataPartList obj = (DataPartList)ToLua.CheckObject<DataPartList>(L, 1);
                List<DataPart> arg0 = (List<DataPart>)ToLua.ToObject(L, 2);
                JSONObject arg1 = (JSONObject)ToLua.ToObject(L, 3);
                obj.AS_Add(arg0, arg1);
                return 0;
            }
            else if (count == 3 && TypeChecker.CheckTypes<DataPart, JSONObject>(L, 2))
            {
                DataPartList obj = (DataPartList)ToLua.CheckObject<DataPartList>(L, 1);
                DataPart arg0 = (DataPart)ToLua.ToObject(L, 2);
                JSONObject arg1 = (JSONObject)ToLua.ToObject(L, 3);
                obj.AS_Add(arg0, arg1);
                return 0;
            }

            return LuaDLL.luaL_throw(L, "invalid arguments to method: DataPartList.AS_Add");
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int AS_LevelUp(IntPtr L)
    {
        try
        {
            // Four slots: receiver, a DataPart, a number truncated to Int32 and a JSONObject; the
            // boolean result is pushed back.
            ToLua.CheckArgsCount(L, 4);
            DataPartList obj = (DataPartList)ToLua.CheckObject<DataPartList>(L, 1);
            DataPart arg0 = (DataPart)ToLua.CheckObject<DataPart>(L, 2);
            System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
            JSONObject arg2 = (JSONObject)ToLua.CheckObject<JSONObject>(L, 4);
            System.Boolean o = obj.AS_LevelUp(arg0, arg1, arg2);
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int AS_Remove(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);

            // Same overload order as AS_Add, a list first and then a single part, but each branch
            // pushes the boolean result and returns 1.
            if (count == 3 && TypeChecker.CheckTypes<List<DataPart>, JSONObject>(L, 2))
            {
                DataPartList obj = (DataPartList)ToLua.CheckObject<DataPartList>(L, 1);
                List<DataPart> arg0 = (List<DataPart>)ToLua.ToObject(L, 2);
                JSONObject arg1 = (JSONObject)ToLua.ToObject(L, 3);
                System.Boolean o = obj.AS_Remove(arg0, arg1);
                LuaDLL.lua_pushboolean(L, o);
                return 1;
            }
            else if (count == 3 && TypeChecker.CheckTypes<DataPart, JSONObject>(L, 2))
            {
                DataPartList obj = (DataPartList)ToLua.CheckObject<DataPartList>(L, 1);
                DataPart arg0 = (DataPart)ToLua.ToObject(L, 2);
                JSONObject arg1 = (JSONObject)ToLua.ToObject(L, 3);
                System.Boolean o = obj.AS_Remove(arg0, arg1);
                LuaDLL.lua_pushboolean(L, o);
                return 1;
            }

            return LuaDLL.luaL_throw(L, "invalid arguments to method: DataPartList.AS_Remove");
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int Get(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            DataPartList obj = (DataPartList)ToLua.CheckObject<DataPartList>(L, 1);
            // The index is truncated to Int32. Any exception that Get raises for an unusable index
            // is turned into a Lua error by the catch below.
            System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
            DataPart o = obj.Get(arg0);
            ToLua.PushObject(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int GetAllPartData(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            DataPartList obj = (DataPartList)ToLua.CheckObject<DataPartList>(L, 1);
            // The single boolean flag is checked strictly, so passing nil instead of false raises
            // an error.
            System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
            System.Collections.Generic.List<DataPart> o = obj.GetAllPartData(arg0);
            // PushSealed pushes the list using the declared type List<DataPart> rather than
            // looking up its runtime type.
            ToLua.PushSealed(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int GetSubData(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);

            // The PartSub[] overload is tried first; ToStructArray converts the value at slot 2
            // into an array of PartSub.
            if (count == 3 && TypeChecker.CheckTypes<PartSub[], System.Boolean>(L, 2))
            {
                DataPartList obj = (DataPartList)ToLua.CheckObject<DataPartList>(L, 1);
                PartSub[] arg0 = ToLua.ToStructArray<PartSub>(L, 2);
                // lua_toboolean never raises; CheckTypes has already confirmed a boolean at slot
                // 3, so this read only converts it.
                System.Boolean arg1 = LuaDLL.lua_toboolean(L, 3);
                System.Collections.Generic.List<DataPart> o = obj.GetSubData(arg0, arg1);
                ToLua.PushSealed(L, o);
                return 1;
            }
            else if (count == 3 && TypeChecker.CheckTypes<PartSub, System.Boolean>(L, 2))
            {
                DataPartList obj = (DataPartList)ToLua.CheckObject<DataPartList>(L, 1);
                // The cast unboxes the object from slot 2 into the PartSub value type.
                PartSub arg0 = (PartSub)ToLua.ToObject(L, 2);
                System.Boolean arg1 = LuaDLL.lua_toboolean(L, 3);
                System.Collections.Generic.List<DataPart> o = obj.GetSubData(arg0, arg1);
                ToLua.PushSealed(L, o);
                return 1;
            }

            return LuaDLL.luaL_throw(L, "invalid arguments to method: DataPartList.GetSubData");
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int GetFragmentTypeData(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 3);
            DataPartList obj = (DataPartList)ToLua.CheckObject<DataPartList>(L, 1);
            // The value at slot 2 is checked against typeof(PartRType) before the cast, so a
            // mismatched argument raises a Lua error instead of an invalid cast.
            PartRType arg0 = (PartRType)ToLua.CheckObject(L, 2, typeof(PartRType));
            System.Boolean arg1 = LuaDLL.luaL_checkboolean(L, 3);
            System.Collections.Generic.List<DataPart> o = obj.GetFragmentTypeData(arg0, arg1);
            ToLua.PushSealed(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_init(IntPtr L)
    {
        // o is declared outside the try so the catch can pass it on. When slot 1 is nil, o stays
        // null and the handler reports the nil-index message instead of the raw exception.
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            // A nil receiver gives a null obj, so the property read throws NullReferenceException,
            // which the catch reports.
            DataPartList obj = (DataPartList)o;
            System.Boolean ret = obj.init;
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index init on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_dataTarget(IntPtr L)
    {
        try
        {
            // The receiver is never read, so every DataPartList, and even a nil value, reads
            // dataTarget as the string "parts".
            LuaDLL.lua_pushstring(L, "parts");
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_capacity(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            DataPartList obj = (DataPartList)o;
            System.Int32 ret = obj.capacity;
            // capacity is pushed as a Lua integer instead of a float number.
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index capacity on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_isFull(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            DataPartList obj = (DataPartList)o;
            // isFull is the property form, distinct from the IsFull(int) method registered above
            // under a different case.
            System.Boolean ret = obj.isFull;
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index isFull on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_count(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            DataPartList obj = (DataPartList)o;
            // count is read from the receiver at the moment of access, so Lua sees the current
            // value rather than a cached one.
            System.Int32 ret = obj.count;
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index count on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_init(IntPtr L)
    {
        object o = null;

        try
        {
            // An assignment obj.init = v from Lua arrives with obj at slot 1 and v at slot 2.
            o = ToLua.ToObject(L, 1);
            DataPartList obj = (DataPartList)o;
            // A non-boolean value, including nil, raises a Lua error before init is changed.
            System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
            obj.init = arg0;
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index init on a nil value");
        }
    }
}
