/*
 * Keeps pools of reusable Buff objects in one static dictionary, one list per buff name. Get hands
 * out the first pooled instance for a name, or builds a new one when the list is empty or missing.
 * Free appends a buff to the list for its buffName, so a buff only comes back to the same Get call
 * if its buffName equals the key that Get used. Creation picks a Lua-backed BuffLua for names
 * starting with "Lua_" and otherwise creates the class named "Buff" plus the type name by
 * reflection. New runs only on fresh instances.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using LuaInterface;

public class BuffManager
{
    //--------------------------------------------------------------
    static Dictionary<string, LinkedList<Buff>> _recycle = new Dictionary<string, LinkedList<Buff>>();

    //--------------------------------------------------------------
    public static void Init()
    {
        // Empties the pool without calling Delete on pooled buffs, unlike Clear.
        _recycle.Clear();
    }

    //--------------------------------------------------------------
    public static void Clear()
    {
        // Only buffs that were freed back are in the pool, so only they get Delete; buffs still
        // handed out are not reached.
        foreach(LinkedList<Buff> l in _recycle.Values)
        {
            foreach(Buff b in l)
            {
                b.Delete();
            }
        }

        _recycle.Clear();
    }

    //--------------------------------------------------------------
    static Buff Create(string buffTypeName, string buffName)
    {
        Buff buff;
        if (buffTypeName.Substring(0, 4) == "Lua_")
        {
            try
            {
                string realName = buffTypeName.Substring(4);
                buff = new BuffLua("Buff" + realName);
                buff.buffName = buffName;
            }
            catch (System.Exception ex)
            {
                CibaLog.Error("Create Buff(lua) fail : " + buffTypeName + ":" + ex.Message, ex.StackTrace);
                return null;
            }
        }
        else
        {
            try
            {
                buff = (Buff)Activator.CreateInstance(Type.GetType("Buff" + buffTypeName));
                buff.buffName = buffName;
            }
            catch (Exception ex)
            {
                CibaLog.Error("Create Buff fail : " + buffTypeName + ":" + ex.Message, ex.StackTrace);
                return null;
            }
        }

        // Runs only for newly built buffs; a buff taken from the pool is returned as it was left,
        // without New.
        buff.New();
        return buff;
    }
    /// <summary>
    /// Sets buffName to the name without the prefix, matching the key Get(name) uses. Example:
    /// "Lua_Shield" builds BuffLua("BuffShield") named "Shield"; "Poison" creates class BuffPoison
    /// named "Poison".
    /// </summary>
    static Buff Create(string buffTypeName)
    {
        Buff buff;
        if (buffTypeName.Substring(0, 4) == "Lua_")
        {
            try
            {
                string realName = buffTypeName.Substring(4);
                buff = new BuffLua("Buff" + realName);
                buff.buffName = realName;
            }
            catch (System.Exception ex)
            {
                CibaLog.Error("Create Buff(lua) fail : " + buffTypeName + ":" + ex.Message, ex.StackTrace);
                return null;
            }
        }
        else
        {
            try
            {
                buff = (Buff)Activator.CreateInstance(Type.GetType("Buff" + buffTypeName));
                buff.buffName = buffTypeName;
            }
            catch (Exception ex)
            {
                CibaLog.Error("Create Buff fail : " + buffTypeName + ":" + ex.Message, ex.StackTrace);
                return null;
            }
        }

        buff.New();
        return buff;
    }
    /// <summary>
    /// Builds T through its parameterless constructor instead of looking a type up by name.
    /// </summary>
    static T Create<T>(string buffName) where T : Buff, new()
    {
        T buff = Activator.CreateInstance<T>();
        buff.buffName = buffName;
        buff.New();
        return buff;
    }

    //--------------------------------------------------------------
    public static Buff Get(string name)
    {
        // Example: "Lua_Shield" looks in the "Shield" list, while Create still receives the full
        // "Lua_Shield".
        string key = name.StartsWith("Lua_", StringComparison.Ordinal) ? name.Substring(4) : name;
        LinkedList<Buff> bs;
        if (_recycle.TryGetValue(key, out bs))
        {
            if (bs.Count > 0)
            {
                Buff buff = bs.First.Value;
                bs.RemoveFirst();
                return buff;
            }
            else
            {
                return Create(name);
            }
        }
        else
        {
            // The empty list is added before Create, so it remains even when Create fails and null
            // is returned.
            _recycle.Add(key, new LinkedList<Buff>());
            return Create(name);
        }
    }
    public static Buff Get(string typeName, string name)
    {
        LinkedList<Buff> bs;
        // The pool is keyed by name only, so calls with the same name but different type names
        // share one list.
        if (_recycle.TryGetValue(name, out bs))
        {
            if (bs.Count > 0)
            {
                Buff buff = bs.First.Value;
                bs.RemoveFirst();
                return buff;
            }
            else
            {
                return Create(typeName, name);
            }
        }
        else
        {
            _recycle.Add(name, new LinkedList<Buff>());
            return Create(typeName, name);
        }
    }
    public static T Get<T>(string name) where T : Buff, new()
    {
        LinkedList<Buff> bs;
        if (_recycle.TryGetValue(name, out bs))
        {
            if (bs.Count > 0)
            {
                Buff buff = bs.First.Value;
                bs.RemoveFirst();
                // The cast throws InvalidCastException if a buff of another class was freed under
                // this name.
                return (T)buff;
            }
            else
            {
                return Create<T>(name);
            }
        }
        else
        {
            _recycle.Add(name, new LinkedList<Buff>());
            return Create<T>(name);
        }
    }

    //--------------------------------------------------------------
    public void Free(Buff go)
    {
        LinkedList<Buff> bs;
        if (!_recycle.TryGetValue(go.buffName, out bs))
        {
            bs = new LinkedList<Buff>();
            _recycle.Add(go.buffName, bs);
        }

        bs.AddLast(go);
    }
}
