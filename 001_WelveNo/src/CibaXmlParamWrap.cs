/*
 * Exposes CibaXmlParam to Lua scripts through ToLua. Register builds a Lua class table for it,
 * with Dictionary<string,string> as the base type, and binds each static callback below under a
 * Lua name, plus a readable and writable "name" property. Every callback follows the same path:
 * take the instance from stack slot 1, convert the remaining Lua arguments, call the C# member,
 * push any result, and return how many values were pushed. Overloads are chosen by the argument
 * count that lua_gettop reports. Any exception is caught and handed to toluaL_exception, so a C#
 * failure becomes a Lua error.
 */
#pragma warning disable   1591


public class CibaXmlParamWrap
{
    /// <summary>
    /// Every RegFunction and RegVar call must sit between BeginClass and EndClass so that it
    /// attaches to this class table. Moving any of them outside that pair would bind the name to a
    /// different table.
    /// </summary>
    public static void Register(LuaInterface.LuaState L)
    {
        L.BeginClass(typeof(CibaXmlParam), typeof(System.Collections.Generic.Dictionary<string, string>));
        L.RegFunction("GetSchema", GetSchema);
        L.RegFunction("ReadXml", ReadXml);
        L.RegFunction("WriteXml", WriteXml);
        L.RegFunction("GetInt", GetInt);
        L.RegFunction("GetBool", GetBool);
        L.RegFunction("GetFloat", GetFloat);
        L.RegFunction("GetStr", GetStr);
        L.RegFunction("GetStrList", GetStrList);
        L.RegFunction("GetDateTime", GetDateTime);
        // Lua creates instances with CibaXmlParam.New(), which is routed to _CreateCibaXmlParam.
        L.RegFunction("New", _CreateCibaXmlParam);
        // Binding the __tostring metamethod makes tostring(obj) in Lua go through ToLua's
        // op_ToString.
        L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
        // The name field is reached as a property: reading calls get_name and assigning calls
        // set_name.
        L.RegVar("name", get_name, set_name);
        L.EndClass();
    }

    /// <summary>
    /// The attribute marks the method as a native callback, so it can be handed to Lua as a C
    /// function on ahead-of-time compiled platforms.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int _CreateCibaXmlParam(System.IntPtr L)
    {
        try
        {
            // The constructor accepts no arguments. For example, New() gives a count of 0, while
            // New(5) gives 1 and raises the "invalid arguments" error.
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            if (count == 0)
            {
                CibaXmlParam obj = new CibaXmlParam();
                LuaInterface.ToLua.PushObject(L, obj);
                return 1;
            }
            else
            {
                return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: CibaXmlParam.New");
            }
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int GetSchema(System.IntPtr L)
    {
        try
        {
            // The only argument is the instance, which Lua supplies when the method is called as
            // obj:GetSchema().
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            CibaXmlParam obj = (CibaXmlParam)LuaInterface.ToLua.CheckObject<CibaXmlParam>(L, 1);
            System.Xml.Schema.XmlSchema o = obj.GetSchema();
            LuaInterface.ToLua.PushObject(L, o);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int ReadXml(System.IntPtr L)
    {
        try
        {
            // Slot 2 must hold an XmlReader object. The method returns 0 because nothing is pushed
            // back to Lua.
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            CibaXmlParam obj = (CibaXmlParam)LuaInterface.ToLua.CheckObject<CibaXmlParam>(L, 1);
            System.Xml.XmlReader arg0 = (System.Xml.XmlReader)LuaInterface.ToLua.CheckObject<System.Xml.XmlReader>(L, 2);
            obj.ReadXml(arg0);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int WriteXml(System.IntPtr L)
    {
        try
        {
            // Mirrors ReadXml, but slot 2 must be an XmlWriter.
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            CibaXmlParam obj = (CibaXmlParam)LuaInterface.ToLua.CheckObject<CibaXmlParam>(L, 1);
            System.Xml.XmlWriter arg0 = (System.Xml.XmlWriter)LuaInterface.ToLua.CheckObject<System.Xml.XmlWriter>(L, 2);
            obj.WriteXml(arg0);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int GetInt(System.IntPtr L)
    {
        try
        {
            // Dispatch works by argument count. obj:GetInt("k") leaves [obj, "k"] on the stack, a
            // count of 2, and takes the one-key overload. obj:GetInt("k", 7) gives a count of 3
            // and passes 7 as the second argument.
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            if (count == 2)
            {
                CibaXmlParam obj = (CibaXmlParam)LuaInterface.ToLua.CheckObject<CibaXmlParam>(L, 1);
                string arg0 = LuaInterface.ToLua.CheckString(L, 2);
                int o = obj.GetInt(arg0);
                LuaInterface.LuaDLL.lua_pushinteger(L, o);
                return 1;
            }
            else if (count == 3)
            {
                CibaXmlParam obj = (CibaXmlParam)LuaInterface.ToLua.CheckObject<CibaXmlParam>(L, 1);
                string arg0 = LuaInterface.ToLua.CheckString(L, 2);
                // luaL_checknumber returns a double, and the cast truncates toward zero. So 2.9
                // becomes 2 and -2.9 becomes -2.
                int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
                int o = obj.GetInt(arg0, arg1);
                LuaInterface.LuaDLL.lua_pushinteger(L, o);
                return 1;
            }
            else
            {
                return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: CibaXmlParam.GetInt");
            }
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int GetBool(System.IntPtr L)
    {
        try
        {
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            if (count == 2)
            {
                CibaXmlParam obj = (CibaXmlParam)LuaInterface.ToLua.CheckObject<CibaXmlParam>(L, 1);
                string arg0 = LuaInterface.ToLua.CheckString(L, 2);
                bool o = obj.GetBool(arg0);
                LuaInterface.LuaDLL.lua_pushboolean(L, o);
                return 1;
            }
            else if (count == 3)
            {
                CibaXmlParam obj = (CibaXmlParam)LuaInterface.ToLua.CheckObject<CibaXmlParam>(L, 1);
                string arg0 = LuaInterface.ToLua.CheckString(L, 2);
                // Slot 3 must be a real Lua boolean; luaL_checkboolean rejects other values.
                bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
                bool o = obj.GetBool(arg0, arg1);
                LuaInterface.LuaDLL.lua_pushboolean(L, o);
                return 1;
            }
            else
            {
                return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: CibaXmlParam.GetBool");
            }
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int GetFloat(System.IntPtr L)
    {
        try
        {
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            if (count == 2)
            {
                CibaXmlParam obj = (CibaXmlParam)LuaInterface.ToLua.CheckObject<CibaXmlParam>(L, 1);
                string arg0 = LuaInterface.ToLua.CheckString(L, 2);
                float o = obj.GetFloat(arg0);
                // The float is widened when it is pushed as a Lua number.
                LuaInterface.LuaDLL.lua_pushnumber(L, o);
                return 1;
            }
            else if (count == 3)
            {
                CibaXmlParam obj = (CibaXmlParam)LuaInterface.ToLua.CheckObject<CibaXmlParam>(L, 1);
                string arg0 = LuaInterface.ToLua.CheckString(L, 2);
                // The Lua double is narrowed to float here, so values beyond float precision are
                // rounded.
                float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
                float o = obj.GetFloat(arg0, arg1);
                LuaInterface.LuaDLL.lua_pushnumber(L, o);
                return 1;
            }
            else
            {
                return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: CibaXmlParam.GetFloat");
            }
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int GetStr(System.IntPtr L)
    {
        try
        {
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            if (count == 2)
            {
                CibaXmlParam obj = (CibaXmlParam)LuaInterface.ToLua.CheckObject<CibaXmlParam>(L, 1);
                string arg0 = LuaInterface.ToLua.CheckString(L, 2);
                string o = obj.GetStr(arg0);
                LuaInterface.LuaDLL.lua_pushstring(L, o);
                return 1;
            }
            else if (count == 3)
            {
                CibaXmlParam obj = (CibaXmlParam)LuaInterface.ToLua.CheckObject<CibaXmlParam>(L, 1);
                string arg0 = LuaInterface.ToLua.CheckString(L, 2);
                // The second string is taken from slot 3 with CheckString, just like the key.
                string arg1 = LuaInterface.ToLua.CheckString(L, 3);
                string o = obj.GetStr(arg0, arg1);
                LuaInterface.LuaDLL.lua_pushstring(L, o);
                return 1;
            }
            else
            {
                return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: CibaXmlParam.GetStr");
            }
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int GetStrList(System.IntPtr L)
    {
        try
        {
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            if (count == 2)
            {
                CibaXmlParam obj = (CibaXmlParam)LuaInterface.ToLua.CheckObject<CibaXmlParam>(L, 1);
                string arg0 = LuaInterface.ToLua.CheckString(L, 2);
                string[] o = obj.GetStrList(arg0);
                // The string array is pushed as a single value through ToLua.Push.
                LuaInterface.ToLua.Push(L, o);
                return 1;
            }
            else if (count == 3)
            {
                CibaXmlParam obj = (CibaXmlParam)LuaInterface.ToLua.CheckObject<CibaXmlParam>(L, 1);
                string arg0 = LuaInterface.ToLua.CheckString(L, 2);
                // The char is read as a number, so Lua must pass a character code and not the
                // character itself. For example, string.byte(",") gives 44, which casts to ','.
                char arg1 = (char)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
                string[] o = obj.GetStrList(arg0, arg1);
                LuaInterface.ToLua.Push(L, o);
                return 1;
            }
            else if (count == 4)
            {
                CibaXmlParam obj = (CibaXmlParam)LuaInterface.ToLua.CheckObject<CibaXmlParam>(L, 1);
                string arg0 = LuaInterface.ToLua.CheckString(L, 2);
                char arg1 = (char)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
                // Slot 4 must be convertible by CheckStringArray. It is passed unchanged as the
                // third argument of GetStrList.
                string[] arg2 = LuaInterface.ToLua.CheckStringArray(L, 4);
                string[] o = obj.GetStrList(arg0, arg1, arg2);
                LuaInterface.ToLua.Push(L, o);
                return 1;
            }
            else
            {
                return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: CibaXmlParam.GetStrList");
            }
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int GetDateTime(System.IntPtr L)
    {
        try
        {
            // GetDateTime has only the three-argument form, so Lua must always supply a DateTime
            // for slot 3. StackTraits<DateTime>.Check converts that value from the stack.
            LuaInterface.ToLua.CheckArgsCount(L, 3);
            CibaXmlParam obj = (CibaXmlParam)LuaInterface.ToLua.CheckObject<CibaXmlParam>(L, 1);
            string arg0 = LuaInterface.ToLua.CheckString(L, 2);
            System.DateTime arg1 = LuaInterface.StackTraits<System.DateTime>.Check(L, 3);
            System.DateTime o = obj.GetDateTime(arg0, arg1);
            // PushValue is used because DateTime is a value type, unlike the objects pushed with
            // PushObject.
            LuaInterface.ToLua.PushValue(L, o);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_name(System.IntPtr L)
    {
        // o is declared outside the try so the catch can hand it, together with the nil-index
        // message, to toluaL_exception. ToObject performs no type check. A nil receiver makes obj
        // null, and reading obj.name then throws. A value of the wrong type fails at the cast
        // instead, and both failures reach the same catch.
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            CibaXmlParam obj = (CibaXmlParam)o;
            string ret = obj.name;
            LuaInterface.LuaDLL.lua_pushstring(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index name on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_name(System.IntPtr L)
    {
        // Uses the same pattern as get_name: o stays visible to the catch for the nil-index
        // message.
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            CibaXmlParam obj = (CibaXmlParam)o;
            // The new value must be a Lua string according to CheckString. The method returns 0
            // because an assignment yields no result to Lua.
            string arg0 = LuaInterface.ToLua.CheckString(L, 2);
            obj.name = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index name on a nil value");
        }
    }
}
