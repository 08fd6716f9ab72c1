/*
 * Binds VSMissionData.Mission into a ToLua LuaState so Lua code can construct missions, call three
 * of its methods, and read or assign its fields as if they were table keys. Register must run
 * during Lua state setup, before any script touches the type. It opens a class entry, attaches
 * each static callback under its Lua name, and closes the entry. Every callback follows the same
 * path: it takes the mission at stack index 1 and, for setters, the new value at index 2. It
 * converts them to C# values, does one field access or method call, and returns how many values it
 * pushed.
 */
using System;
using LuaInterface;
using System.Collections.Generic;

/// <summary>
/// Has no instance state: every member is static, and the shown code never creates an instance. Its
/// only job is to supply callbacks to Register.
/// </summary>
public class VSMissionData_MissionWrap
{
    /// <summary>
    /// Each delegate is created once and kept in a static field. Native Lua holds only a raw
    /// function pointer, and the field keeps the delegate reachable so the garbage collector cannot
    /// free it while Lua may still call it. The ?? pattern in Register reuses the same delegate if
    /// Register runs again, for example for a second LuaState.
    /// </summary>
    static LuaCSFunction checkFunc;
    static LuaCSFunction isBossMissionFunc;
    static LuaCSFunction getGameTimeInMinuteFunc;
    static LuaCSFunction newFunc;
    static LuaCSFunction toStringFunc;
    static LuaCSFunction getIdFunc;
    static LuaCSFunction setIdFunc;
    static LuaCSFunction getFactionFunc;
    static LuaCSFunction setFactionFunc;
    static LuaCSFunction getLevelFunc;
    static LuaCSFunction setLevelFunc;
    static LuaCSFunction getStarFunc;
    static LuaCSFunction setStarFunc;
    static LuaCSFunction getStarHardFunc;
    static LuaCSFunction setStarHardFunc;
    static LuaCSFunction getRecommendFunc;
    static LuaCSFunction setRecommendFunc;
    static LuaCSFunction getQuestFunc;
    static LuaCSFunction setQuestFunc;
    static LuaCSFunction getAiPerferenceFunc;
    static LuaCSFunction setAiPerferenceFunc;
    static LuaCSFunction getBuildFunc;
    static LuaCSFunction setBuildFunc;
    static LuaCSFunction getBaseInfoFunc;
    static LuaCSFunction setBaseInfoFunc;
    static LuaCSFunction getTurretFunc;
    static LuaCSFunction setTurretFunc;
    static LuaCSFunction getSkillFunc;
    static LuaCSFunction setSkillFunc;
    static LuaCSFunction getEventListFunc;
    static LuaCSFunction setEventListFunc;
    static LuaCSFunction getUnitsFunc;
    static LuaCSFunction setUnitsFunc;
    static LuaCSFunction getLevelBackupFunc;
    static LuaCSFunction setLevelBackupFunc;
    static LuaCSFunction getStarBackupFunc;
    static LuaCSFunction setStarBackupFunc;
    static LuaCSFunction getMissionSpecialNameFunc;
    static LuaCSFunction setMissionSpecialNameFunc;

    /// <summary>
    /// Call this while the LuaState is open for registration and before scripts use the Mission
    /// type. BeginClass and EndClass bracket every RegFunction and RegVar call, and a registration
    /// placed after EndClass falls outside this class's bracket.
    /// </summary>
    public static void Register(LuaState L)
    {

        // Registers the Lua side of VSMissionData.Mission with System.Object as its base, so
        // lookups that miss here continue in the base type's registration.
        L.BeginClass(typeof(VSMissionData.Mission), typeof(System.Object), null);
        // Scripts look up RegFunction methods by key and call them with colon syntax, which
        // supplies the mission as the single argument the callbacks check for.
        L.RegFunction("Check", checkFunc ?? (checkFunc = new LuaCSFunction(Check)));
        L.RegFunction("IsBossMission", isBossMissionFunc ?? (isBossMissionFunc = new LuaCSFunction(IsBossMission)));
        L.RegFunction("GetGameTimeInMinute", getGameTimeInMinuteFunc ?? (getGameTimeInMinuteFunc = new LuaCSFunction(GetGameTimeInMinute)));
        // New is registered like a method but is reached through the class table, as
        // Mission.New(), and takes no arguments.
        L.RegFunction("New", newFunc ?? (newFunc = new LuaCSFunction(_CreateVSMissionData_Mission)));
        // __tostring is the metamethod Lua uses for tostring and print. ToLua.op_ToString answers
        // it with the object's C# ToString text.
        L.RegFunction("__tostring", toStringFunc ?? (toStringFunc = new LuaCSFunction(ToLua.op_ToString)));
        // RegVar pairs a getter and a setter under one key: m.id reads through get_id, and m.id =
        // 7 writes through set_id. Every field registered here is read-write, and each Lua key is
        // exactly the C# field name.
        L.RegVar("id", getIdFunc ?? (getIdFunc = new LuaCSFunction(get_id)), setIdFunc ?? (setIdFunc = new LuaCSFunction(set_id)));
        L.RegVar("faction", getFactionFunc ?? (getFactionFunc = new LuaCSFunction(get_faction)), setFactionFunc ?? (setFactionFunc = new LuaCSFunction(set_faction)));
        L.RegVar("level", getLevelFunc ?? (getLevelFunc = new LuaCSFunction(get_level)), setLevelFunc ?? (setLevelFunc = new LuaCSFunction(set_level)));
        L.RegVar("star", getStarFunc ?? (getStarFunc = new LuaCSFunction(get_star)), setStarFunc ?? (setStarFunc = new LuaCSFunction(set_star)));
        L.RegVar("starHard", getStarHardFunc ?? (getStarHardFunc = new LuaCSFunction(get_starHard)), setStarHardFunc ?? (setStarHardFunc = new LuaCSFunction(set_starHard)));
        L.RegVar("Recommend", getRecommendFunc ?? (getRecommendFunc = new LuaCSFunction(get_Recommend)), setRecommendFunc ?? (setRecommendFunc = new LuaCSFunction(set_Recommend)));
        L.RegVar("quest", getQuestFunc ?? (getQuestFunc = new LuaCSFunction(get_quest)), setQuestFunc ?? (setQuestFunc = new LuaCSFunction(set_quest)));
        L.RegVar("aiPerference", getAiPerferenceFunc ?? (getAiPerferenceFunc = new LuaCSFunction(get_aiPerference)), setAiPerferenceFunc ?? (setAiPerferenceFunc = new LuaCSFunction(set_aiPerference)));
        L.RegVar("build", getBuildFunc ?? (getBuildFunc = new LuaCSFunction(get_build)), setBuildFunc ?? (setBuildFunc = new LuaCSFunction(set_build)));
        L.RegVar("baseInfo", getBaseInfoFunc ?? (getBaseInfoFunc = new LuaCSFunction(get_baseInfo)), setBaseInfoFunc ?? (setBaseInfoFunc = new LuaCSFunction(set_baseInfo)));
        L.RegVar("turret", getTurretFunc ?? (getTurretFunc = new LuaCSFunction(get_turret)), setTurretFunc ?? (setTurretFunc = new LuaCSFunction(set_turret)));
        L.RegVar("skill", getSkillFunc ?? (getSkillFunc = new LuaCSFunction(get_skill)), setSkillFunc ?? (setSkillFunc = new LuaCSFunction(set_skill)));
        L.RegVar("eventList", getEventListFunc ?? (getEventListFunc = new LuaCSFunction(get_eventList)), setEventListFunc ?? (setEventListFunc = new LuaCSFunction(set_eventList)));
        L.RegVar("units", getUnitsFunc ?? (getUnitsFunc = new LuaCSFunction(get_units)), setUnitsFunc ?? (setUnitsFunc = new LuaCSFunction(set_units)));
        L.RegVar("_levelBackup", getLevelBackupFunc ?? (getLevelBackupFunc = new LuaCSFunction(get__levelBackup)), setLevelBackupFunc ?? (setLevelBackupFunc = new LuaCSFunction(set__levelBackup)));
        L.RegVar("_starBackup", getStarBackupFunc ?? (getStarBackupFunc = new LuaCSFunction(get__starBackup)), setStarBackupFunc ?? (setStarBackupFunc = new LuaCSFunction(set__starBackup)));
        L.RegVar("missionSpecialName", getMissionSpecialNameFunc ?? (getMissionSpecialNameFunc = new LuaCSFunction(get_missionSpecialName)), setMissionSpecialNameFunc ?? (setMissionSpecialNameFunc = new LuaCSFunction(set_missionSpecialName)));
        // Closes the class entry opened by BeginClass. The type's Lua registration is complete
        // only after this call.
        L.EndClass();
    }

    /// <summary>
    /// Marks the callback for Mono's ahead-of-time compilation so native Lua can call this static
    /// method through a function pointer. Every callback below carries the same attribute for the
    /// same reason.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int _CreateVSMissionData_Mission(IntPtr L)
    {
        try
        {
            // lua_gettop gives the number of values Lua passed. Mission.New() with dot syntax
            // gives zero. Mission.New(5), or Mission:New(), which passes the class table as a
            // hidden first argument, gives 1 and lands in the error branch.
            int count = LuaDLL.lua_gettop(L);

            if (count == 0)
            {
                // Uses the parameterless constructor, the only one exposed. PushObject wraps the
                // new instance as userdata linked to this class's registration, so its fields and
                // methods are reachable from Lua.
                VSMissionData.Mission obj = new VSMissionData.Mission();
                ToLua.PushObject(L, obj);
                // One result, the new mission, is left on the Lua stack.
                return 1;
            }
            else
            {
                // luaL_throw raises a Lua error carrying this message. A script that passes
                // arguments to New therefore gets a failure rather than a mission built with the
                // values silently ignored.
                return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: VSMissionData.Mission.New");
            }
        }
        catch (Exception e)
        {
            // A managed exception is handed to Lua as a Lua error rather than being allowed to
            // unwind into the native runtime. The int return only satisfies the LuaCSFunction
            // signature.
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int Check(IntPtr L)
    {
        try
        {
            // Exactly one argument is required: the mission itself, supplied by colon syntax as in
            // m:Check(). Writing m.Check() passes nothing and fails here before any mission code
            // runs, and extra arguments fail too.
            ToLua.CheckArgsCount(L, 1);
            // CheckObject verifies that argument 1 is a Mission userdata and raises a Lua argument
            // error otherwise, so a wrong type is reported before the cast.
            VSMissionData.Mission obj = (VSMissionData.Mission)ToLua.CheckObject<VSMissionData.Mission>(L, 1);
            // Whatever Check does, it gives Lua no value back. An exception thrown from it
            // surfaces in Lua through the catch below.
            obj.Check();
            // Zero results are pushed, so the Lua call returns nothing.
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int IsBossMission(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)ToLua.CheckObject<VSMissionData.Mission>(L, 1);
            // The bool is pushed as a real Lua boolean, so a script can test it directly, as in if
            // m:IsBossMission() then.
            bool o = obj.IsBossMission();
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int GetGameTimeInMinute(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)ToLua.CheckObject<VSMissionData.Mission>(L, 1);
            // The minute count reaches Lua as an integer, with no unit conversion on the way.
            int o = obj.GetGameTimeInMinute();
            LuaDLL.lua_pushinteger(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_id(IntPtr L)
    {
        // o is declared outside the try so the catch can pass it on. A null there means index 1
        // held nil, which is the case the nil-index message describes. A non-null o means the
        // failure came from a later step.
        object o = null;

        try
        {
            // ToObject fetches whatever object sits at index 1 without checking its type. A nil
            // receiver yields null and fails on the field access, and an object of another type
            // fails in the cast; both end in the catch.
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            int ret = obj.id;
            // lua_pushinteger hands the int to Lua unchanged. The getters for faction, level,
            // star, starHard, Recommend and the two backup fields take the same route.
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            // The message names the field being read, so a script that indexes id on a nil mission
            // gets an error pointing at that field.
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index id on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_faction(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            int ret = obj.faction;
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index faction on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_level(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            int ret = obj.level;
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index level on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_star(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            int ret = obj.star;
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index star on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_starHard(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            int ret = obj.starHard;
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index starHard on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Recommend(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            int ret = obj.Recommend;
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index Recommend on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_quest(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            VSMissionData.Quest ret = obj.quest;
            // PushObject wraps the field's current value for Lua. Unlike the setter, this getter
            // does no type check and pushes whatever the field holds.
            ToLua.PushObject(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index quest on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_aiPerference(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            // aiPerference is pushed the same way as quest, and scripts reach it only under that
            // exact key.
            AIPreference ret = obj.aiPerference;
            ToLua.PushObject(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index aiPerference on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_build(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            VSMissionData.Build ret = obj.build;
            ToLua.PushObject(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index build on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_baseInfo(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            VSPlayerBaseInfo ret = obj.baseInfo;
            ToLua.PushObject(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index baseInfo on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_turret(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            string ret = obj.turret;
            // String fields go out as Lua strings. turret, skill, eventList and missionSpecialName
            // all share this path.
            LuaDLL.lua_pushstring(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index turret on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_skill(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            string ret = obj.skill;
            LuaDLL.lua_pushstring(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index skill on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_eventList(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            string ret = obj.eventList;
            LuaDLL.lua_pushstring(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index eventList on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_units(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            List<DataGenericUnit> ret = obj.units;
            // PushSealed pushes the list object itself, not a copy converted to a Lua table. Lua
            // therefore sees the same List<DataGenericUnit> the mission holds, and changes made
            // through it from Lua change the mission's units.
            ToLua.PushSealed(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index units on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get__levelBackup(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            // _levelBackup and _starBackup are plain int fields here. They are read and written
            // exactly like level and star, and the wrapper keeps no link between a field and its
            // backup.
            int ret = obj._levelBackup;
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _levelBackup on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get__starBackup(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            int ret = obj._starBackup;
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _starBackup on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_missionSpecialName(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            string ret = obj.missionSpecialName;
            LuaDLL.lua_pushstring(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index missionSpecialName on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_id(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            // luaL_checknumber raises a Lua error unless argument 2 is a number, or a string Lua
            // can convert to one, and it returns a double. The cast then truncates toward zero:
            // m.id = 3.9 stores 3, and m.id = -2.5 stores -2. A double outside the int range gets
            // an unspecified result under C#'s default unchecked conversion.
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.id = arg0;
            // Setters push nothing, since Lua's assignment statement takes no result.
            return 0;
        }
        catch (Exception e)
        {
            // Setters reuse the getter's nil-index message, so a failed assignment on a nil
            // mission reads as an index error naming the field.
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index id on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_faction(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.faction = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index faction on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_level(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.level = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index level on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_star(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            // No range check is made here, so any int, negative or large, lands in star unchanged.
            obj.star = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index star on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_starHard(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            // starHard is stored independently of star. Setting one never changes the other in
            // this wrapper.
            obj.starHard = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index starHard on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_Recommend(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            // The registered key is Recommend with a capital R. Lua keys are case-sensitive, so
            // m.recommend = 2 does not reach this setter.
            obj.Recommend = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index Recommend on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_quest(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            // Unlike the mission at index 1, the assigned value at index 2 is type-checked with
            // CheckObject. Assigning a number or a plain table is reported as a Lua argument error
            // before the field changes.
            VSMissionData.Quest arg0 = (VSMissionData.Quest)ToLua.CheckObject<VSMissionData.Quest>(L, 2);
            obj.quest = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index quest on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_aiPerference(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            // The field is replaced only after the check succeeds, so a value of the wrong type
            // leaves the old preference in place.
            AIPreference arg0 = (AIPreference)ToLua.CheckObject<AIPreference>(L, 2);
            obj.aiPerference = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index aiPerference on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_build(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            VSMissionData.Build arg0 = (VSMissionData.Build)ToLua.CheckObject<VSMissionData.Build>(L, 2);
            obj.build = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index build on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_baseInfo(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            // Like build above, baseInfo is replaced as a whole value. Nothing from the previous
            // value is merged into the new one.
            VSPlayerBaseInfo arg0 = (VSPlayerBaseInfo)ToLua.CheckObject<VSPlayerBaseInfo>(L, 2);
            obj.baseInfo = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index baseInfo on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_turret(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            // CheckString raises a Lua error when argument 2 cannot be taken as a string, and
            // turret then keeps its previous value.
            string arg0 = ToLua.CheckString(L, 2);
            obj.turret = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index turret on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_skill(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            // The string is stored exactly as received, with no trimming or content validation in
            // the wrapper.
            string arg0 = ToLua.CheckString(L, 2);
            obj.skill = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index skill on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_eventList(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            // eventList is a single string field, so a script replaces the whole text at once.
            string arg0 = ToLua.CheckString(L, 2);
            obj.eventList = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index eventList on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_units(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            // This uses the overload of CheckObject that takes a Type rather than the generic
            // form; it checks the userdata against List<DataGenericUnit>. Only the reference is
            // stored, so after m2.units = m1.units both missions share one list object.
            List<DataGenericUnit> arg0 = (List<DataGenericUnit>)ToLua.CheckObject(L, 2, typeof(List<DataGenericUnit>));
            obj.units = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index units on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set__levelBackup(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            // Assigning _levelBackup does not touch level. The two fields are independent as far
            // as this wrapper is concerned.
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj._levelBackup = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _levelBackup on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set__starBackup(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj._starBackup = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _starBackup on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_missionSpecialName(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            VSMissionData.Mission obj = (VSMissionData.Mission)o;
            // missionSpecialName is the last registered field. Adding another field needs a getter
            // and a setter here, a cached delegate pair at the top, and a RegVar line between
            // BeginClass and EndClass.
            string arg0 = ToLua.CheckString(L, 2);
            obj.missionSpecialName = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index missionSpecialName on a nil value");
        }
    }
}
