/*
 * Binds the C# PlayerData class into Lua through tolua, so battle-setup scripts can build a player
 * record, fill in its fields and run its calculation and loading steps. Register adds the
 * PlayerData class table to a LuaState once and points each Lua name at one of the static
 * callbacks below. Every callback reads its arguments from the Lua stack, with the PlayerData
 * instance always at index 1. It then calls straight into the C# object, pushes any result and
 * returns how many values it left for Lua. Any C# exception is turned into a Lua error instead of
 * crossing back into native code.
 */
using System;
using LuaInterface;
using LuaDLL = LuaInterface.LuaDLL;

/// <summary>
/// Holds no state of its own; every member is static and works only on the Lua stack it is handed,
/// so one Register call per LuaState is enough.
/// </summary>
public class PlayerDataWrap
{
    public static void Register(LuaState L)
    {
        // Opens the class table for PlayerData with System.Object as its base; every RegFunction
        // and RegVar call must come before EndClass, since they add entries to the table opened
        // here.
        L.BeginClass(typeof(PlayerData), typeof(System.Object));
        // Methods are meant to be called with colon syntax, such as pd:CalcGlobal(), so that the
        // instance arrives as the first stack argument that the callbacks check.
        L.RegFunction("CalcGlobal", CalcGlobal);
        L.RegFunction("CalcSourceList", CalcSourceList);
        L.RegFunction("ClearSourceList", ClearSourceList);
        L.RegFunction("LoadSourceList", LoadSourceList);
        L.RegFunction("InitMain", InitMain);
        L.RegFunction("LoadDefaultComputer", LoadDefaultComputer);
        L.RegFunction("LoadNone", LoadNone);
        L.RegFunction("LoadCruiseFleetPVE", LoadCruiseFleetPVE);
        L.RegFunction("LoadCruiseFleetPVP", LoadCruiseFleetPVP);
        L.RegFunction("GetCruiseCLevelAdd", GetCruiseCLevelAdd);
        L.RegFunction("GetCruiseMFLevelAdd", GetCruiseMFLevelAdd);
        L.RegFunction("GetCLevelAdd", GetCLevelAdd);
        L.RegFunction("GetMFLevelAdd", GetMFLevelAdd);
        // Lua builds instances with PlayerData.New(); the callback accepts no arguments at all.
        L.RegFunction("New", _CreatePlayerData);
        // Uses tolua's shared handler for Lua's tostring rather than one written for PlayerData.
        L.RegFunction("__tostring", ToLua.op_ToString);
        // Each RegVar pairs a getter and a setter, so reading pd.playerType in Lua runs
        // get_playerType and assigning pd.playerType = x runs set_playerType.
        L.RegVar("playerType", get_playerType, set_playerType);
        L.RegVar("playerId", get_playerId, set_playerId);
        L.RegVar("faction", get_faction, set_faction);
        L.RegVar("talentTech", get_talentTech, set_talentTech);
        L.RegVar("units", get_units, set_units);
        L.RegVar("playerBase", get_playerBase, set_playerBase);
        L.RegVar("parts", get_parts, set_parts);
        L.RegVar("customUnits", get_customUnits, set_customUnits);
        L.RegVar("cruiseFleets", get_cruiseFleets, set_cruiseFleets);
        L.RegVar("prefabUnits", get_prefabUnits, set_prefabUnits);
        L.RegVar("fleetInUse", get_fleetInUse, set_fleetInUse);
        L.RegVar("globalChars", get_globalChars, set_globalChars);
        L.RegVar("sourceList", get_sourceList, set_sourceList);
        // Registered with a null setter, so Lua can read sourceMainPlayerList but this binding
        // gives it no way to assign it, unlike sourceList above.
        L.RegVar("sourceMainPlayerList", get_sourceMainPlayerList, null);
        L.EndClass();
    }

    /// <summary>
    /// Marks the static method as a native callback; Mono ahead-of-time builds need this for
    /// methods whose delegates are handed to the native Lua library.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreatePlayerData(IntPtr L)
    {
        try
        {
            // lua_gettop gives the number of arguments Lua passed, so New() sees 0 and New(5) sees
            // 1.
            int count = LuaDLL.lua_gettop(L);

            if (count == 0)
            {
                PlayerData obj = new PlayerData();
                // Pushes the new object as userdata and returns 1, the count of values Lua
                // receives.
                ToLua.PushObject(L, obj);
                return 1;
            }
            else
            {
                // Any argument at all is rejected here with a Lua error rather than ignored.
                return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: PlayerData.New");
            }
        }
        catch (Exception e)
        {
            // Turns the C# exception into a Lua error raised in the calling script.
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int CalcGlobal(IntPtr L)
    {
        try
        {
            // Requires exactly one argument, the instance itself: pd:CalcGlobal() passes one,
            // while PlayerData.CalcGlobal() with no self fails here.
            ToLua.CheckArgsCount(L, 1);
            // Raises a Lua error if argument 1 is not a PlayerData, before any method runs.
            PlayerData obj = (PlayerData)ToLua.CheckObject<PlayerData>(L, 1);
            obj.CalcGlobal();
            // Returns 0, so the Lua call yields no values.
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int CalcSourceList(IntPtr L)
    {
        try
        {
            // Same self-only check as CalcGlobal; the source-list and setup calls that follow
            // share this shape and differ only in the PlayerData method they run.
            ToLua.CheckArgsCount(L, 1);
            PlayerData obj = (PlayerData)ToLua.CheckObject<PlayerData>(L, 1);
            obj.CalcSourceList();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int ClearSourceList(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            PlayerData obj = (PlayerData)ToLua.CheckObject<PlayerData>(L, 1);
            obj.ClearSourceList();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int LoadSourceList(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            PlayerData obj = (PlayerData)ToLua.CheckObject<PlayerData>(L, 1);
            obj.LoadSourceList();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int InitMain(IntPtr L)
    {
        try
        {
            // InitMain also takes only the instance; any ordering between it and the load and calc
            // calls is left to the script, since this wrapper enforces none.
            ToLua.CheckArgsCount(L, 1);
            PlayerData obj = (PlayerData)ToLua.CheckObject<PlayerData>(L, 1);
            obj.InitMain();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int LoadDefaultComputer(IntPtr L)
    {
        try
        {
            // Expects three stack values: the instance and two numbers, as in
            // pd:LoadDefaultComputer(a, b).
            ToLua.CheckArgsCount(L, 3);
            PlayerData obj = (PlayerData)ToLua.CheckObject<PlayerData>(L, 1);
            // luaL_checknumber raises a Lua error for a non-number and returns a double. The int
            // cast drops the fraction toward zero, so 3.7 becomes 3 and -2.5 becomes -2. A double
            // outside the int range gives an unspecified value under C#'s default unchecked
            // conversion.
            System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
            obj.LoadDefaultComputer(arg0, arg1);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int LoadNone(IntPtr L)
    {
        try
        {
            // LoadNone takes no data from Lua; only the instance is checked.
            ToLua.CheckArgsCount(L, 1);
            PlayerData obj = (PlayerData)ToLua.CheckObject<PlayerData>(L, 1);
            obj.LoadNone();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int LoadCruiseFleetPVE(IntPtr L)
    {
        try
        {
            // Expects the instance, a VSCruiseFleetPVEInfo and a VSCruiseMode, in that order.
            ToLua.CheckArgsCount(L, 3);
            PlayerData obj = (PlayerData)ToLua.CheckObject<PlayerData>(L, 1);
            VSCruiseFleetPVEInfo arg0 = (VSCruiseFleetPVEInfo)ToLua.CheckObject<VSCruiseFleetPVEInfo>(L, 2);
            // VSCruiseMode is checked through the overload that takes a Type, the same form
            // set_playerType uses for PlayerType, and the result is cast from object.
            VSCruiseMode arg1 = (VSCruiseMode)ToLua.CheckObject(L, 3, typeof(VSCruiseMode));
            obj.LoadCruiseFleetPVE(arg0, arg1);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int LoadCruiseFleetPVP(IntPtr L)
    {
        try
        {
            // The PVP path takes a JSONObject instead of the PVE info and mode, so scripts must
            // pass that object; a raw string fails the check at argument 2.
            ToLua.CheckArgsCount(L, 2);
            PlayerData obj = (PlayerData)ToLua.CheckObject<PlayerData>(L, 1);
            JSONObject arg0 = (JSONObject)ToLua.CheckObject<JSONObject>(L, 2);
            obj.LoadCruiseFleetPVP(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetCruiseCLevelAdd(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            PlayerData obj = (PlayerData)ToLua.CheckObject<PlayerData>(L, 1);
            DataCruiseFleet arg0 = (DataCruiseFleet)ToLua.CheckObject<DataCruiseFleet>(L, 2);
            // Pushes the int result and returns 1, so local n = pd:GetCruiseCLevelAdd(fleet)
            // receives a Lua integer.
            int o = obj.GetCruiseCLevelAdd(arg0);
            LuaDLL.lua_pushinteger(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetCruiseMFLevelAdd(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            PlayerData obj = (PlayerData)ToLua.CheckObject<PlayerData>(L, 1);
            // Same shape as GetCruiseCLevelAdd, with the DataCruiseFleet at argument 2 checked
            // before the call.
            DataCruiseFleet arg0 = (DataCruiseFleet)ToLua.CheckObject<DataCruiseFleet>(L, 2);
            int o = obj.GetCruiseMFLevelAdd(arg0);
            LuaDLL.lua_pushinteger(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetCLevelAdd(IntPtr L)
    {
        try
        {
            // Unlike the cruise variants, this takes no fleet argument; only the instance is
            // passed.
            ToLua.CheckArgsCount(L, 1);
            PlayerData obj = (PlayerData)ToLua.CheckObject<PlayerData>(L, 1);
            int o = obj.GetCLevelAdd();
            LuaDLL.lua_pushinteger(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetMFLevelAdd(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            PlayerData obj = (PlayerData)ToLua.CheckObject<PlayerData>(L, 1);
            // The result is pushed as an integer and returned as the single value.
            int o = obj.GetMFLevelAdd();
            LuaDLL.lua_pushinteger(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_playerType(IntPtr L)
    {
        // Declared outside the try so the catch can pass it to toluaL_exception together with the
        // nil-value message for this field.
        object o = null;
        try
        {
            // ToObject reads argument 1 without the type check that CheckObject does in the
            // methods above. The cast on the next line is what rejects a wrong type, by throwing
            // into the catch.
            o = ToLua.ToObject(L, 1);
            PlayerData obj = (PlayerData)o;
            PlayerType ret = obj.playerType;
            // PlayerType goes through ToLua.Push, while the int fields below use lua_pushinteger
            // and the class-typed fields use PushObject.
            ToLua.Push(L, ret);
            // Getters return 1: the field's value is the single result of the Lua index
            // expression.
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index playerType on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_playerId(IntPtr L)
    {
        object o = null;
        try
        {
            o = ToLua.ToObject(L, 1);
            PlayerData obj = (PlayerData)o;
            System.Int32 ret = obj.playerId;
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index playerId on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_faction(IntPtr L)
    {
        object o = null;
        try
        {
            o = ToLua.ToObject(L, 1);
            PlayerData obj = (PlayerData)o;
            System.Int32 ret = obj.faction;
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index faction on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_talentTech(IntPtr L)
    {
        object o = null;
        try
        {
            o = ToLua.ToObject(L, 1);
            PlayerData obj = (PlayerData)o;
            // The field is read fresh on every index, so a value set from C# after an earlier read
            // shows up on the next pd.talentTech access.
            DataTalentTechList ret = obj.talentTech;
            ToLua.PushObject(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index talentTech on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_units(IntPtr L)
    {
        object o = null;
        try
        {
            o = ToLua.ToObject(L, 1);
            PlayerData obj = (PlayerData)o;
            DataGenericUnitList ret = obj.units;
            ToLua.PushObject(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index units on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_playerBase(IntPtr L)
    {
        object o = null;
        try
        {
            o = ToLua.ToObject(L, 1);
            PlayerData obj = (PlayerData)o;
            DataPlayerBase ret = obj.playerBase;
            ToLua.PushObject(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index playerBase on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_parts(IntPtr L)
    {
        object o = null;
        try
        {
            o = ToLua.ToObject(L, 1);
            PlayerData obj = (PlayerData)o;
            DataPartList ret = obj.parts;
            ToLua.PushObject(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index parts on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_customUnits(IntPtr L)
    {
        object o = null;
        try
        {
            o = ToLua.ToObject(L, 1);
            PlayerData obj = (PlayerData)o;
            DataCustomUnitList ret = obj.customUnits;
            ToLua.PushObject(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index customUnits on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_cruiseFleets(IntPtr L)
    {
        object o = null;
        try
        {
            o = ToLua.ToObject(L, 1);
            PlayerData obj = (PlayerData)o;
            // Each remaining getter repeats this pattern; only the field type and the nil-value
            // message change.
            DataCruiseFleetList ret = obj.cruiseFleets;
            ToLua.PushObject(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index cruiseFleets on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_prefabUnits(IntPtr L)
    {
        object o = null;
        try
        {
            o = ToLua.ToObject(L, 1);
            PlayerData obj = (PlayerData)o;
            DataPrefabUnitList ret = obj.prefabUnits;
            ToLua.PushObject(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index prefabUnits on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_fleetInUse(IntPtr L)
    {
        object o = null;
        try
        {
            o = ToLua.ToObject(L, 1);
            PlayerData obj = (PlayerData)o;
            DataFleetInUse ret = obj.fleetInUse;
            ToLua.PushObject(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index fleetInUse on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_globalChars(IntPtr L)
    {
        object o = null;
        try
        {
            o = ToLua.ToObject(L, 1);
            PlayerData obj = (PlayerData)o;
            PlayerGlobalChars ret = obj.globalChars;
            ToLua.PushObject(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index globalChars on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_sourceList(IntPtr L)
    {
        object o = null;
        try
        {
            o = ToLua.ToObject(L, 1);
            PlayerData obj = (PlayerData)o;
            // sourceList has both a getter and a setter, so scripts can replace it as well as read
            // it.
            VS2GenericSourceList ret = obj.sourceList;
            ToLua.PushObject(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index sourceList on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_sourceMainPlayerList(IntPtr L)
    {
        object o = null;
        try
        {
            o = ToLua.ToObject(L, 1);
            PlayerData obj = (PlayerData)o;
            // The only getter without a matching setter; see Register.
            VS2GenericSourceMainPlayerList ret = obj.sourceMainPlayerList;
            ToLua.PushObject(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index sourceMainPlayerList on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_playerType(IntPtr L)
    {
        // Setters use the same nil handling as getters: argument 1 is the instance and argument 2
        // is the new value.
        object o = null;
        try
        {
            o = ToLua.ToObject(L, 1);
            PlayerData obj = (PlayerData)o;
            // A value that is not a PlayerType raises a Lua error here, before the field is
            // touched, so a failed assignment leaves the old value in place.
            PlayerType arg0 = (PlayerType)ToLua.CheckObject(L, 2, typeof(PlayerType));
            obj.playerType = arg0;
            // Returns 0 because an assignment in Lua produces no values.
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index playerType on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_playerId(IntPtr L)
    {
        object o = null;
        try
        {
            o = ToLua.ToObject(L, 1);
            PlayerData obj = (PlayerData)o;
            // Same truncating conversion as LoadDefaultComputer: pd.playerId = 12.9 stores 12.
            System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.playerId = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index playerId on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_faction(IntPtr L)
    {
        object o = null;
        try
        {
            o = ToLua.ToObject(L, 1);
            PlayerData obj = (PlayerData)o;
            // faction gets the same check and cast; as with any luaL_checknumber argument, a
            // numeric string such as "3" is accepted and stored as 3.
            System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.faction = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index faction on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_talentTech(IntPtr L)
    {
        object o = null;
        try
        {
            o = ToLua.ToObject(L, 1);
            PlayerData obj = (PlayerData)o;
            // Class-typed setters check the value against the wrapped type with CheckObject<T>
            // before storing it in place of the old reference.
            DataTalentTechList arg0 = (DataTalentTechList)ToLua.CheckObject<DataTalentTechList>(L, 2);
            obj.talentTech = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index talentTech on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_units(IntPtr L)
    {
        object o = null;
        try
        {
            o = ToLua.ToObject(L, 1);
            PlayerData obj = (PlayerData)o;
            DataGenericUnitList arg0 = (DataGenericUnitList)ToLua.CheckObject<DataGenericUnitList>(L, 2);
            obj.units = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index units on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_playerBase(IntPtr L)
    {
        object o = null;
        try
        {
            o = ToLua.ToObject(L, 1);
            PlayerData obj = (PlayerData)o;
            DataPlayerBase arg0 = (DataPlayerBase)ToLua.CheckObject<DataPlayerBase>(L, 2);
            obj.playerBase = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index playerBase on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_parts(IntPtr L)
    {
        object o = null;
        try
        {
            o = ToLua.ToObject(L, 1);
            PlayerData obj = (PlayerData)o;
            DataPartList arg0 = (DataPartList)ToLua.CheckObject<DataPartList>(L, 2);
            obj.parts = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index parts on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_customUnits(IntPtr L)
    {
        object o = null;
        try
        {
            o = ToLua.ToObject(L, 1);
            PlayerData obj = (PlayerData)o;
            DataCustomUnitList arg0 = (DataCustomUnitList)ToLua.CheckObject<DataCustomUnitList>(L, 2);
            obj.customUnits = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index customUnits on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_cruiseFleets(IntPtr L)
    {
        object o = null;
        try
        {
            o = ToLua.ToObject(L, 1);
            PlayerData obj = (PlayerData)o;
            // Assigning cruiseFleets from Lua swaps the whole list object, and the getter then
            // returns the new one.
            DataCruiseFleetList arg0 = (DataCruiseFleetList)ToLua.CheckObject<DataCruiseFleetList>(L, 2);
            obj.cruiseFleets = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index cruiseFleets on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_prefabUnits(IntPtr L)
    {
        object o = null;
        try
        {
            o = ToLua.ToObject(L, 1);
            PlayerData obj = (PlayerData)o;
            DataPrefabUnitList arg0 = (DataPrefabUnitList)ToLua.CheckObject<DataPrefabUnitList>(L, 2);
            obj.prefabUnits = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index prefabUnits on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_fleetInUse(IntPtr L)
    {
        object o = null;
        try
        {
            o = ToLua.ToObject(L, 1);
            PlayerData obj = (PlayerData)o;
            DataFleetInUse arg0 = (DataFleetInUse)ToLua.CheckObject<DataFleetInUse>(L, 2);
            obj.fleetInUse = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index fleetInUse on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_globalChars(IntPtr L)
    {
        object o = null;
        try
        {
            o = ToLua.ToObject(L, 1);
            PlayerData obj = (PlayerData)o;
            PlayerGlobalChars arg0 = (PlayerGlobalChars)ToLua.CheckObject<PlayerGlobalChars>(L, 2);
            obj.globalChars = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index globalChars on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_sourceList(IntPtr L)
    {
        object o = null;
        try
        {
            o = ToLua.ToObject(L, 1);
            PlayerData obj = (PlayerData)o;
            // The value must be a VS2GenericSourceList; after assignment, the getter returns this
            // object until the field is assigned again.
            VS2GenericSourceList arg0 = (VS2GenericSourceList)ToLua.CheckObject<VS2GenericSourceList>(L, 2);
            obj.sourceList = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index sourceList on a nil value");
        }
    }
}
