/// <summary>
/// Binds the Skill class into a Lua state so scripts can call its methods and read or assign its
/// fields by name. Register opens a class table for Skill, binds every name below to a static
/// callback in this type, and then closes the table. Each callback follows the same stack protocol:
/// fetch the receiver and arguments from the Lua stack, check their types, call the matching Skill
/// member, push any result, and return how many values it pushed. Field accessors read the receiver
/// at stack slot 1, and setters read the new value at slot 2. Exceptions inside any callback are
/// turned into Lua errors rather than escaping into the interpreter.
/// </summary>
public class SkillWrap
{
    /// <summary>
    /// Must run on the given state before any script touches Skill, since no name listed here
    /// resolves in Lua until it has been registered. Every RegFunction and RegVar call depends on
    /// the BeginClass call before it and the EndClass call after it.
    /// </summary>
    public static void Register(LuaInterface.LuaState L)
    {
        // Opens the class table for Skill with System.Object as its base, so members registered on
        // the base type stay reachable. Every registration up to EndClass lands in this table.
        L.BeginClass(typeof(Skill), typeof(System.Object));
        // Each method name maps to one static callback. Scripts are expected to use colon syntax
        // such as skill:CheckUnit(), which passes the Skill itself as argument 1; every callback
        // below counts that receiver in its argument checks.
        L.RegFunction("CheckUnit", CheckUnit);
        L.RegFunction("GetSkillState", GetSkillState);
        L.RegFunction("GetLeftTime", GetLeftTime);
        L.RegFunction("GetTotalTime", GetTotalTime);
        L.RegFunction("GetLeftRatio", GetLeftRatio);
        L.RegFunction("CheckTarget", CheckTarget);
        L.RegFunction("Init", Init);
        L.RegFunction("Free", Free);
        L.RegFunction("Delete", Delete);
        // No constructor is registered in this table. The script name "New" is bound to an
        // instance method, so it needs an existing Skill as its receiver and cannot create one on
        // its own.
        L.RegFunction("New", New);
        L.RegFunction("SetTarget", SetTarget);
        L.RegFunction("FindTarget", FindTarget);
        L.RegFunction("CanCast", CanCast);
        L.RegFunction("Cast", Cast);
        L.RegFunction("Cancel", Cancel);
        L.RegFunction("OnUpdate", OnUpdate);
        L.RegFunction("UseEffect", UseEffect);
        L.RegFunction("UseAnimAndEffect", UseAnimAndEffect);
        L.RegFunction("UseAnimAndEffectStop", UseAnimAndEffectStop);
        L.RegFunction("PlayEffect", PlayEffect);
        L.RegFunction("StopEffect", StopEffect);
        // Hooks the __tostring metamethod to the library's op_ToString, so tostring(skill) in a
        // script goes through the library's conversion of the C# object.
        L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
        // RegVar pairs a getter with a setter under one field name. Reading skill.mode calls
        // get_mode, and assigning skill.mode = v calls set_mode. Every field here gets both, so
        // all of them are writable from scripts.
        L.RegVar("mode", get_mode, set_mode);
        L.RegVar("name", get_name, set_name);
        L.RegVar("infoSkill", get_infoSkill, set_infoSkill);
        L.RegVar("skillInfo", get_skillInfo, set_skillInfo);
        L.RegVar("star", get_star, set_star);
        L.RegVar("level", get_level, set_level);
        L.RegVar("genericLevel", get_genericLevel, set_genericLevel);
        L.RegVar("enable", get_enable, set_enable);
        L.RegVar("cancelable", get_cancelable, set_cancelable);
        L.RegVar("special", get_special, set_special);
        L.RegVar("castDistance", get_castDistance, set_castDistance);
        L.RegVar("castRadius", get_castRadius, set_castRadius);
        L.RegVar("exclusive", get_exclusive, set_exclusive);
        L.RegVar("duration", get_duration, set_duration);
        L.RegVar("cooldown", get_cooldown, set_cooldown);
        L.RegVar("targetFinder", get_targetFinder, set_targetFinder);
        L.RegVar("unit", get_unit, set_unit);
        L.RegVar("part", get_part, set_part);
        L.RegVar("allowCast", get_allowCast, set_allowCast);
        L.RegVar("autoCast", get_autoCast, set_autoCast);
        L.RegVar("autoFind", get_autoFind, set_autoFind);
        L.RegVar("attr", get_attr, set_attr);
        L.RegVar("isFree", get_isFree, set_isFree);
        // Closes the Skill class table. A registration placed after this line would not belong to
        // Skill.
        L.EndClass();
    }

    /// <summary>
    /// The attribute lets the library hand this static method to native Lua as a callback on
    /// ahead-of-time compiled platforms. All callbacks in this type carry it, and all of them
    /// return the number of values they left on the stack for the caller.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int CheckUnit(System.IntPtr L)
    {
        try
        {
            // Requires exactly one argument, the receiver. skill:CheckUnit() passes a count of 1,
            // while skill.CheckUnit() passes 0 and skill:CheckUnit(x) passes 2; both of those
            // raise an error before Skill is reached.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            // Type-checks slot 1 as a Skill, so any other userdata or a plain Lua value raises a
            // type error here instead of an invalid cast further down.
            Skill obj = (Skill)LuaInterface.ToLua.CheckObject<Skill>(L, 1);
            Unit o = obj.CheckUnit();
            // Pushes the Unit from CheckUnit, and the return of 1 tells Lua that exactly one
            // result is on the stack.
            LuaInterface.ToLua.Push(L, o);
            return 1;
        }
        catch (System.Exception e)
        {
            // Any exception thrown inside the try ends up here. The library turns it into a Lua
            // error, so it surfaces in the calling script instead of unwinding through the native
            // interpreter frames.
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int GetSkillState(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            Skill obj = (Skill)LuaInterface.ToLua.CheckObject<Skill>(L, 1);
            // Pushes the SkillState value through the library's generic Push overload for that
            // type.
            SkillState o = obj.GetSkillState();
            LuaInterface.ToLua.Push(L, o);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int GetLeftTime(System.IntPtr L)
    {
        try
        {
            // Like the other no-argument methods, this one takes only the receiver, so
            // skill:GetLeftTime() is the sole accepted call shape.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            Skill obj = (Skill)LuaInterface.ToLua.CheckObject<Skill>(L, 1);
            float o = obj.GetLeftTime();
            // The float is widened to a Lua number, a double, so a value such as 0.1f reads back
            // in Lua as about 0.100000001490116 rather than exactly 0.1.
            LuaInterface.LuaDLL.lua_pushnumber(L, o);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int GetTotalTime(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            Skill obj = (Skill)LuaInterface.ToLua.CheckObject<Skill>(L, 1);
            float o = obj.GetTotalTime();
            LuaInterface.LuaDLL.lua_pushnumber(L, o);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int GetLeftRatio(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            Skill obj = (Skill)LuaInterface.ToLua.CheckObject<Skill>(L, 1);
            // Returns the ratio as a plain Lua number. Any clamping or division rule lives inside
            // Skill.GetLeftRatio and is not applied in this callback.
            float o = obj.GetLeftRatio();
            LuaInterface.LuaDLL.lua_pushnumber(L, o);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int CheckTarget(System.IntPtr L)
    {
        try
        {
            // Two arguments are required: the receiver and the target, as in skill:CheckTarget(t).
            // Omitting t gives a count of 1 and raises an error.
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            Skill obj = (Skill)LuaInterface.ToLua.CheckObject<Skill>(L, 1);
            // The second slot must hold a SkillTarget. It is checked the same way as the receiver,
            // so passing a Unit or a table instead raises a type error.
            SkillTarget arg0 = (SkillTarget)LuaInterface.ToLua.CheckObject<SkillTarget>(L, 2);
            bool o = obj.CheckTarget(arg0);
            // The C# bool becomes a real Lua boolean, so scripts can test it directly in an if
            // statement.
            LuaInterface.LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int Init(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            Skill obj = (Skill)LuaInterface.ToLua.CheckObject<Skill>(L, 1);
            // Init returns nothing, so the callback returns 0 and the Lua call yields no values.
            obj.Init();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int Free(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            Skill obj = (Skill)LuaInterface.ToLua.CheckObject<Skill>(L, 1);
            // Free yields no values to the script. Any change it makes to the skill's state, such
            // as the isFree field, has to be read back through the field getters.
            obj.Free();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int Delete(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            Skill obj = (Skill)LuaInterface.ToLua.CheckObject<Skill>(L, 1);
            // Delete is passed straight through. The Lua userdata that wraps this Skill is not
            // released by this callback, so the script still holds a reference to it afterwards.
            obj.Delete();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int New(System.IntPtr L)
    {
        try
        {
            // Four arguments are required: the receiver, then a SkillInfo, a Unit and a Part, in
            // that order, as in skill:New(info, unit, part). Arguments given in another order fail
            // the type checks below.
            LuaInterface.ToLua.CheckArgsCount(L, 4);
            Skill obj = (Skill)LuaInterface.ToLua.CheckObject<Skill>(L, 1);
            SkillInfo arg0 = (SkillInfo)LuaInterface.ToLua.CheckObject<SkillInfo>(L, 2);
            Unit arg1 = (Unit)LuaInterface.ToLua.CheckObject<Unit>(L, 3);
            Part arg2 = (Part)LuaInterface.ToLua.CheckObject<Part>(L, 4);
            // Each argument has already passed its own type check by this point, so Skill.New
            // receives typed references. It returns nothing and the callback pushes nothing.
            obj.New(arg0, arg1, arg2);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int SetTarget(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            Skill obj = (Skill)LuaInterface.ToLua.CheckObject<Skill>(L, 1);
            SkillTarget arg0 = (SkillTarget)LuaInterface.ToLua.CheckObject<SkillTarget>(L, 2);
            // Unlike CheckTarget, SetTarget is called on the Skill to apply the target. Its bool
            // result is pushed so the script can tell whether the target was taken.
            bool o = obj.SetTarget(arg0);
            LuaInterface.LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int FindTarget(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            Skill obj = (Skill)LuaInterface.ToLua.CheckObject<Skill>(L, 1);
            // FindTarget returns nothing to the script. Whatever it selects is kept inside the
            // Skill, not handed back through the stack.
            obj.FindTarget();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int CanCast(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            Skill obj = (Skill)LuaInterface.ToLua.CheckObject<Skill>(L, 1);
            // The decision is made entirely in Skill.CanCast. This callback only forwards the
            // receiver and converts the bool it returns.
            bool o = obj.CanCast();
            LuaInterface.LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int Cast(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            Skill obj = (Skill)LuaInterface.ToLua.CheckObject<Skill>(L, 1);
            // Cast reports its outcome as a boolean. A script that calls skill:Cast() without
            // reading the result cannot tell whether the cast happened.
            bool o = obj.Cast();
            LuaInterface.LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int Cancel(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            Skill obj = (Skill)LuaInterface.ToLua.CheckObject<Skill>(L, 1);
            // Cancel also returns a bool. Fields such as cancelable are not consulted here, so any
            // such rule is applied inside Skill.Cancel.
            bool o = obj.Cancel();
            LuaInterface.LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int OnUpdate(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            Skill obj = (Skill)LuaInterface.ToLua.CheckObject<Skill>(L, 1);
            // No frame time is passed in, so any timing used by OnUpdate comes from inside Skill.
            // The script has to call skill:OnUpdate() itself on every frame it wants to be
            // updated.
            obj.OnUpdate();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int UseEffect(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            Skill obj = (Skill)LuaInterface.ToLua.CheckObject<Skill>(L, 1);
            // Slot 2 is read as a string. A non-string value that is not convertible raises an
            // error before UseEffect runs.
            string arg0 = LuaInterface.ToLua.CheckString(L, 2);
            Effect o = obj.UseEffect(arg0);
            // The Effect returned by UseEffect is pushed back, so the script receives a handle it
            // can keep.
            LuaInterface.ToLua.Push(L, o);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int UseAnimAndEffect(System.IntPtr L)
    {
        try
        {
            // Counts every value on the stack, receiver included. The call is dispatched on that
            // count because two overloads of UseAnimAndEffect share this one script name.
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            // A count of 1, as in skill:UseAnimAndEffect(), selects the overload without a
            // callback.
            if (count == 1)
            {
                Skill obj = (Skill)LuaInterface.ToLua.CheckObject<Skill>(L, 1);
                obj.UseAnimAndEffect();
                return 0;
            }
            else if (count == 2)
            {
                Skill obj = (Skill)LuaInterface.ToLua.CheckObject<Skill>(L, 1);
                // With a count of 2, slot 2 must be a Lua function, which CheckDelegate wraps as a
                // System.Action. C# can then invoke the script function later through that Action.
                System.Action arg0 = (System.Action)LuaInterface.ToLua.CheckDelegate<System.Action>(L, 2);
                obj.UseAnimAndEffect(arg0);
                return 0;
            }
            else
            {
                // Any other count, such as 0 or 3, matches neither overload and is reported with
                // this message. The return value of luaL_throw is passed on as the callback's
                // result.
                return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Skill.UseAnimAndEffect");
            }
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int UseAnimAndEffectStop(System.IntPtr L)
    {
        try
        {
            // Only the receiver is accepted. The stop variant does not mirror the two-argument
            // form of UseAnimAndEffect.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            Skill obj = (Skill)LuaInterface.ToLua.CheckObject<Skill>(L, 1);
            obj.UseAnimAndEffectStop();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int PlayEffect(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            Skill obj = (Skill)LuaInterface.ToLua.CheckObject<Skill>(L, 1);
            string arg0 = LuaInterface.ToLua.CheckString(L, 2);
            // PlayEffect has the same shape as UseEffect: a string in slot 2 and an Effect pushed
            // back as the single result.
            Effect o = obj.PlayEffect(arg0);
            LuaInterface.ToLua.Push(L, o);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int StopEffect(System.IntPtr L)
    {
        try
        {
            // StopEffect takes the same kind of string as PlayEffect. It returns nothing, so the
            // callback returns 0.
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            Skill obj = (Skill)LuaInterface.ToLua.CheckObject<Skill>(L, 1);
            string arg0 = LuaInterface.ToLua.CheckString(L, 2);
            obj.StopEffect(arg0);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// This is the shape shared by every field getter below. The variable o is declared outside the
    /// try block so the catch can see whether a receiver was found at all.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_mode(System.IntPtr L)
    {
        object o = null;

        try
        {
            // ToObject does not type-check the slot. A nil receiver gives null, and the cast on
            // the next line accepts null, so the failure only shows up as a NullReferenceException
            // when the field is read.
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            SkillMode ret = obj.mode;
            LuaInterface.ToLua.Push(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            // Passing o lets the library replace the exception with this message when the receiver
            // was nil. If slot 1 held some other object instead, the cast throws, o is not null,
            // and that cast exception is reported rather than this message.
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mode on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_name(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            string ret = obj.name;
            // The field string is pushed as a Lua string. Because ToObject was used above, this
            // getter does no type check of its own on the receiver.
            LuaInterface.LuaDLL.lua_pushstring(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index name on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_infoSkill(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            InfoSkill ret = obj.infoSkill;
            // InfoSkill values go through PushObject, while Unit, Part and SkillMode go through
            // the generic Push. Changing which overload a type uses changes how the library wraps
            // that value for Lua.
            LuaInterface.ToLua.PushObject(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index infoSkill on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_skillInfo(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            SkillInfo ret = obj.skillInfo;
            // The reference stored on the Skill is pushed, so the script gets a handle to that
            // SkillInfo object rather than a fresh one.
            LuaInterface.ToLua.PushObject(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index skillInfo on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_star(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            int ret = obj.star;
            // An int is pushed as a Lua integer. Reading it back through set_star returns the same
            // whole value.
            LuaInterface.LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index star on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_level(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            int ret = obj.level;
            LuaInterface.LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index level on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_genericLevel(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            // genericLevel is a float even though level is an int, so scripts may see fractional
            // values here, for example 1.5.
            float ret = obj.genericLevel;
            LuaInterface.LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index genericLevel on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_enable(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            bool ret = obj.enable;
            LuaInterface.LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index enable on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_cancelable(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            bool ret = obj.cancelable;
            LuaInterface.LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index cancelable on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_special(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            bool ret = obj.special;
            LuaInterface.LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index special on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_castDistance(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            // The float is widened to a Lua number on the way out, just as in GetLeftTime.
            float ret = obj.castDistance;
            LuaInterface.LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index castDistance on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_castRadius(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            float ret = obj.castRadius;
            LuaInterface.LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index castRadius on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_exclusive(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            // exclusive is a string field, not a boolean, even though its name reads like a flag.
            // Scripts receive whatever text is stored in it.
            string ret = obj.exclusive;
            LuaInterface.LuaDLL.lua_pushstring(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index exclusive on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_duration(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            float ret = obj.duration;
            LuaInterface.LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index duration on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_cooldown(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            // Exposes the cooldown field as it is stored. GetTotalTime and GetLeftTime are
            // separate calls and are not derived from this field in this callback.
            float ret = obj.cooldown;
            LuaInterface.LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index cooldown on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_targetFinder(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            // The field is typed as the ISkillTargetFinder interface, so PushObject wraps whatever
            // concrete object is stored there.
            ISkillTargetFinder ret = obj.targetFinder;
            LuaInterface.ToLua.PushObject(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index targetFinder on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_unit(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            Unit ret = obj.unit;
            // Pushes the owning Unit through the library's generic Push, the same overload
            // CheckUnit uses for its result.
            LuaInterface.ToLua.Push(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index unit on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_part(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            Part ret = obj.part;
            LuaInterface.ToLua.Push(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index part on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_allowCast(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            bool ret = obj.allowCast;
            LuaInterface.LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index allowCast on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_autoCast(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            bool ret = obj.autoCast;
            LuaInterface.LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index autoCast on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_autoFind(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            bool ret = obj.autoFind;
            LuaInterface.LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index autoFind on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_attr(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            // The SkillAttr reference is pushed with PushObject, so the script gets a handle to
            // the object stored on the Skill.
            SkillAttr ret = obj.attr;
            LuaInterface.ToLua.PushObject(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index attr on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_isFree(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            // isFree is read directly from the field. Nothing here changes it; see set_isFree and
            // the Free method.
            bool ret = obj.isFree;
            LuaInterface.LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index isFree on a nil value");
        }
    }

    /// <summary>
    /// This is the shape shared by every setter below. The receiver is at slot 1 and the new value
    /// at slot 2, which is how the library lays out the stack for a field assignment such as
    /// skill.mode = v.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_mode(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            // Uses the non-generic CheckObject with the runtime type SkillMode. A value of any
            // other type raises an error, and the field is left unchanged.
            SkillMode arg0 = (SkillMode)LuaInterface.ToLua.CheckObject(L, 2, typeof(SkillMode));
            obj.mode = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mode on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_name(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            // The new name must arrive as a string. The assignment below runs only after that
            // check passes.
            string arg0 = LuaInterface.ToLua.CheckString(L, 2);
            obj.name = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index name on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_infoSkill(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            // The InfoSkill value is type-checked before it is assigned, so a failed check leaves
            // the previous reference in place.
            InfoSkill arg0 = (InfoSkill)LuaInterface.ToLua.CheckObject<InfoSkill>(L, 2);
            obj.infoSkill = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index infoSkill on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_skillInfo(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            // Assigning this field does not call New or Init, so anything those methods derive
            // from a SkillInfo is not recomputed here.
            SkillInfo arg0 = (SkillInfo)LuaInterface.ToLua.CheckObject<SkillInfo>(L, 2);
            obj.skillInfo = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index skillInfo on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_star(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            // luaL_checknumber rejects non-numbers, and the cast to int drops the fraction toward
            // zero: 2.9 becomes 2 and -2.9 becomes -2.
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            obj.star = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index star on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_level(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            // Uses the same truncating conversion as star, so skill.level = 3.99 stores 3.
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            obj.level = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index level on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_genericLevel(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            // The double from Lua is narrowed to float, so precision beyond about seven
            // significant digits is lost: 0.123456789 is stored as roughly 0.12345679.
            float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            obj.genericLevel = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index genericLevel on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_enable(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            // luaL_checkboolean requires a real Lua boolean. Assigning a number or a string such
            // as "true" raises a type error instead of being treated as truthy.
            bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
            obj.enable = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index enable on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_cancelable(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
            obj.cancelable = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index cancelable on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_special(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
            obj.special = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index special on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_castDistance(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            // castDistance is narrowed from double to float in the same way as genericLevel.
            float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            obj.castDistance = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index castDistance on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_castRadius(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            // castRadius uses the same narrowing as castDistance. Neither setter limits the range,
            // so negative values are stored as given.
            float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            obj.castRadius = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index castRadius on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_exclusive(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            // exclusive takes a string, matching its getter, so assigning a boolean to it fails
            // the check.
            string arg0 = LuaInterface.ToLua.CheckString(L, 2);
            obj.exclusive = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index exclusive on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_duration(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            obj.duration = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index duration on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_cooldown(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            // Writing cooldown only replaces the stored float. No timing calculation is restarted
            // by this callback.
            float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            obj.cooldown = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index cooldown on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_targetFinder(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            // The value must already be a C# object that implements ISkillTargetFinder. A plain
            // Lua table fails this check.
            ISkillTargetFinder arg0 = (ISkillTargetFinder)LuaInterface.ToLua.CheckObject<ISkillTargetFinder>(L, 2);
            obj.targetFinder = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index targetFinder on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_unit(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            // Replacing unit here does not reassign part or any other field. A script that moves a
            // skill to another Unit must update the related fields itself.
            Unit arg0 = (Unit)LuaInterface.ToLua.CheckObject<Unit>(L, 2);
            obj.unit = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index unit on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_part(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            // Part is checked and assigned in the same way as unit.
            Part arg0 = (Part)LuaInterface.ToLua.CheckObject<Part>(L, 2);
            obj.part = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index part on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_allowCast(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
            obj.allowCast = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index allowCast on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_autoCast(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            // autoCast is stored as given. Whether it has any effect depends on how Skill reads it
            // during OnUpdate or Cast.
            bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
            obj.autoCast = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index autoCast on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_autoFind(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
            obj.autoFind = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index autoFind on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_attr(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            // The new SkillAttr must already be a C# object of that type; a Lua table fails the
            // check.
            SkillAttr arg0 = (SkillAttr)LuaInterface.ToLua.CheckObject<SkillAttr>(L, 2);
            obj.attr = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index attr on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_isFree(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Skill obj = (Skill)o;
            // Setting isFree directly from a script changes the flag without calling Free.
            bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
            obj.isFree = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index isFree on a nil value");
        }
    }
}
