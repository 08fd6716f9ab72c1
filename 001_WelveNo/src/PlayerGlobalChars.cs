/*
 * Stores player-wide characteristics in four groups: ones that apply to every unit, ones per
 * defence type, ones keyed by exact unit name, and ones matched by a substring of the name. The
 * GetOrCreate methods add an empty entry on first request and return the live list for callers to
 * fill. The Find methods only read, and on a miss they return a shared empty list. Clear empties
 * every group, and Debug writes all of them to the Unity log.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerGlobalChars
{
    /// <summary>
    /// The constructor fills all eight slots with lists. GetDefenceTypeChars indexes this array by
    /// the DefenceType value directly, so those values must lie between 0 and 7.
    /// </summary>
    public List<Characteristic>[] defenceTypeChars = new List<Characteristic>[8];
    public List<Characteristic> commonChars = new List<Characteristic>();  //各类型均有的属性

    //以名称来匹配技能扬声器、模块、资源增产等的已有属性
    public List<UnitNameChar> nameMatchChars = new List<UnitNameChar>();

    public Dictionary<string, UnitNameChar> unitChars = new Dictionary<string, UnitNameChar>();

    public PlayerGlobalChars()
    {
        for (int i = 0; i < defenceTypeChars.Length; ++i)
        {
            defenceTypeChars[i] = new List<Characteristic>();
        }
    }

    public List<Characteristic> GetDefenceTypeChars(DefenceType type)
    {
        return defenceTypeChars[(int)type];
    }

    public List<Characteristic> GetOrCreateNameMatchChars(string name)
    {
        // Finds the entry by a linear search for an exact name match, so each name ends up with at
        // most one entry.
        UnitNameChar unc = nameMatchChars.Find(delegate (UnitNameChar u)
        {
            return u.name == name;
        });
        if (unc != null)
        {
            return unc.chars;
        }
        unc = new UnitNameChar { name = name, chars = new List<Characteristic>() };
        nameMatchChars.Add(unc);
        return unc.chars;
    }
    /// <summary>
    /// Same get-or-create pattern as above, but keyed through the dictionary rather than a list
    /// search.
    /// </summary>
    public List<Characteristic> GetOrCreateUnitNameChars(string name)
    {
        UnitNameChar unc = null;
        if (unitChars.TryGetValue(name, out unc))
        {
            return unc.chars;
        }
        unc = new UnitNameChar { name = name, chars = new List<Characteristic>() };
        unitChars.Add(name, unc);
        return unc.chars;
    }
    /// <summary>
    /// One shared instance is returned for every miss, so anything added to it would appear in
    /// every later miss.
    /// </summary>
    static List<Characteristic> __empty = new List<Characteristic>();
    public List<Characteristic> FindUnitNameChars(string name)
    {
        UnitNameChar unc = null;
        if (unitChars.TryGetValue(name, out unc))
        {
            return unc.chars;
        }
        return __empty;
    }
    /// <summary>
    /// The first entry whose name is contained in the given name wins, in insertion order. With
    /// entries "Laser" then "Heavy Laser", the name "Heavy Laser Turret" gets the "Laser" list.
    /// </summary>
    public List<Characteristic> FindNameMatchChars(string name)
    {
        for (int i = 0; i < nameMatchChars.Count; ++i)
        {
            UnitNameChar uc = nameMatchChars[i];
            if (name.Contains(uc.name))
            {
                return uc.chars;
            }
        }
        return __empty;
    }
    public void Clear()
    {
        commonChars.Clear();
        for (int i = 0; i < defenceTypeChars.Length; ++i)
        {
            defenceTypeChars[i].Clear();
        }
        unitChars.Clear();
        nameMatchChars.Clear();
    }
    /// <summary>
    /// Writes each characteristic as type(value), group by group, and emits the whole text as one
    /// log call.
    /// </summary>
    public void Debug()
    {
        string log = string.Empty;
        string t;
        log += "Common: \n";
        for (int i = 0; i < commonChars.Count; ++i)
        {
            t = log;
            log = t + commonChars[i].type + "(" + commonChars[i].valueFloat + ") ";
            log += "\n";
        }
        log += "\n\n";

        log += "DefenceType: \n";
        for (int i = 0; i < defenceTypeChars.Length; ++i)
        {
            log += (DefenceType)i + ": ";
            for (int index = 0; index < defenceTypeChars[i].Count; ++index)
            {
                t = log;
                log = t + defenceTypeChars[i][index].type + "(" + defenceTypeChars[i][index].valueFloat + ") ";
            }
            log += "\n";
        }
        log += "\n\n";

        log += "NameMatch: \n";
        for (int i = 0; i < nameMatchChars.Count; ++i)
        {
            log += nameMatchChars[i].name + ": ";
            for (int index = 0; index < nameMatchChars[i].chars.Count; ++index)
            {
                t = log;
                log = t + nameMatchChars[i].chars[index].type + "(" + nameMatchChars[i].chars[index].valueFloat + ") ";
            }
            log += "\n";
        }
        log += "\n\n";

        log += "unitChars: \n";
        foreach (UnitNameChar unc in unitChars.Values)
        {
            log += unc.name + ": ";
            for (int index = 0; index < unc.chars.Count; ++index)
            {
                t = log;
                log = t + unc.chars[index].type + "(" + unc.chars[index].valueFloat + ") ";
            }
            log += "\n";
        }
        log += "\n";
        UnityEngine.Debug.Log(log);

    }
    /// <summary>
    /// Pairs a name with the characteristics registered under it.
    /// </summary>
    public class UnitNameChar
    {
        public string name;
        public List<Characteristic> chars;
    }
}
