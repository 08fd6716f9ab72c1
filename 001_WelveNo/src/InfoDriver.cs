/*
 * Loads driver definitions and picks one at random for a generic source. Each driver has a
 * selection weight and up to two stat types, each with a base value and a per-level value. Init
 * fills _drivers. GetAllowList works out which drivers a unit's definition permits and caches the
 * result. RandomDriver draws among those drivers by prob, or among the fixed skill list for
 * sources that are neither units nor turrets.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;



[XmlType("Item")]
public class InfoDriver
{
    [XmlAttribute]
    public string name;

    [XmlAttribute]
    public string icon;

    [XmlAttribute]
    public float prob;

    [XmlAttribute]
    public CharType charType;

    [XmlAttribute]
    public float valueBase;

    [XmlAttribute]
    public float valueLevelAdd;

    [XmlAttribute]
    public CharType charType2;

    [XmlAttribute]
    public float valueBase2;

    [XmlAttribute]
    public float valueLevelAdd2;

    static CibaXmlDictionary_Item<InfoDriver> _drivers = null;
    public static bool Init()
    {
        try
        {
            _drivers = CibaResourceManager.instance.LoadXmlData<CibaXmlDictionary_Item<InfoDriver>>("Data/Define", "Driver", true);
        }
        catch(System.Exception ex)
        {
            CibaLog.Error("InfoDriver Init fail: "+ ex.Message, ex.StackTrace);
            return false;
        }
        // An empty table counts as failure, because every later lookup depends on it.
        if (_drivers == null || _drivers.Count == 0)
        {
            CibaLog.Error("InfoDriver Init fail(null)");
            return false;
        }
        return true;
    }
    public static InfoDriver Get(string name)
    {
        return _drivers[name];
    }

    public static bool Has(string name)
    {
        return _drivers.ContainsKey(name);
    }

    static Dictionary<string, List<string>> _driverAllows = new Dictionary<string, List<string>>();
    /// <summary>
    /// Results are cached per name for the program's lifetime, and the cached list itself is
    /// returned. A caller that changes the returned list changes what later calls get.
    /// </summary>
    public static List<string> GetAllowList(string name)
    {
        List<string> l;
        if(_driverAllows.TryGetValue(name, out l))
        {
            return l;
        }
        l = new List<string> ();

        var doc = SimpleUnitDefine.GetUnitDoc(name);
        var t = SimpleUnitDefine.GetAllowDriverInfo(doc);
        if(t != null)
        {
            string[] sa;
            foreach(System.Xml.XmlElement it in t.ChildNodes)
            {
                // Only the part before the first underscore counts, so elements Fire_1 and Fire_2
                // both add Fire and the list can hold repeats. Names not in _drivers are dropped.
                sa = it.Name.Split('_');
                if (_drivers.ContainsKey(sa[0]))
                {
                    l.Add(sa[0]);
                }
            }
        }
        _driverAllows.Add(name, l);
        return l;
    }
    /// <summary>
    /// Shared by every skill source; GetSkillAllowList ignores its argument.
    /// </summary>
    static List<string> __skillDriverAllow = new List<string>(new String[] {"Skill" });
    public static List<string> GetSkillAllowList(string name)
    {
        return __skillDriverAllow;
    }

    public static InfoDriver RandomDriver(VS2GenericSource source)
    {
        string genericName = source.genericName;
        if (source.type == GenericType.Unit || source.type == GenericType.Turret)
        {
            var l = GetAllowList(genericName);
            // Returns null when the definition allows no known driver.
            if (l.Count == 0)
            {
                return null;
            }
            CibaWeightEvent<string> WE = new CibaWeightEvent<string>();
            foreach(string key in l)
            {
                WE.AddEvent(key, _drivers[key].prob);
            }
            return _drivers[WE.Get()];
        }
        else
        {   //skill
            var l = GetSkillAllowList(genericName);
            if (l.Count == 0)
            {
                return null;
            }
            CibaWeightEvent<string> WE = new CibaWeightEvent<string>();
            foreach (string key in l)
            {
                WE.AddEvent(key, _drivers[key].prob);
            }
            return _drivers[WE.Get()];
        }
    }
}
