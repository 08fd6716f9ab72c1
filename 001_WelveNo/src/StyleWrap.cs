/*
 * Register opens an enum table for Style on the Lua state, adds a getter for each value and the
 * IntToEnum function, closes the table, and then installs the Check and Push hooks used for Style
 * elsewhere. Every getter and IntToEnum pushes a Style boxed as Enum and returns 1, the count of
 * Lua results.
 */
using LuaInterface;
using System;

    public class StyleWrap
    {
        public static void Register(LuaState L)
        {
    	    L.BeginEnum(typeof(Style));
            L.RegVar("Human", get_Human, null);
            L.RegVar("Alien", get_Alien, null);
            L.RegFunction("IntToEnum", IntToEnum);
            L.EndEnum();
            TypeTraits<Style>.Check = CheckType;
            StackTraits<Style>.Push = Push;
    	}
	
        static void Push(IntPtr L, Style arg)
        {
            ToLua.Push(L, (Enum)arg);
        }
        
        static bool CheckType(IntPtr L, int pos)
        {
            return TypeChecker.CheckEnumType(typeof(Style), L, pos);
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_Human(IntPtr L)
        {
            ToLua.Push(L, (Enum)Style.Human);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_Alien(IntPtr L)
        {
            ToLua.Push(L, (Enum)Style.Alien);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int IntToEnum(IntPtr L)
        {
            // The double from lua_tonumber is cast to int, truncating toward zero (2.7 becomes 2),
            // and any integer becomes a Style whether or not it names a value.
            int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
            Style o = (Style)arg0;
            ToLua.Push(L, (Enum)o);
            return 1;
        }
    }
