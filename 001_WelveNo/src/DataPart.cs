/*
 * Holds one equipment part's stats and reads and writes them as a compact JSON object with
 * one-letter keys. Its affixes are packed into that object as a run of four-character ids. Most
 * stats sit in CibaTPInt/CibaTPString wrappers behind plain properties, and TP_Check checks each
 * wrapper before the base class. Once the stats are set, CalcMemoryData must run to fill type, sub
 * and baseValue from PartDefine and ConfigPartGrowth, because score, sorting and sub filters read
 * those. CheckData compares received JSON field by field with the local values, and Clone makes an
 * unlisted, uninstalled copy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DataPart : CibaTPCheckTarget
{
    public const string dirPartWarehouse = "PartWarehouse";

    public const string filePostFix = "p";

    /// <summary>
    /// Index in the owning list; 0 means not listed (see isInList). Clone and the list's removal
    /// methods set it back to 0.
    /// </summary>
    public int id;

    /// <summary>
    /// Id of the unit the part is mounted on, or 0 when it is in the warehouse; counts and filters
    /// treat 0 as stored.
    /// </summary>
    public int installOn;

    /// <summary>
    /// Each entry is a four-character affix id, in the same order as in the packed "a" field.
    /// </summary>
    public List<string> affixIds = new List<string>();

    /// <summary>
    /// _sub and _type are filled only by CalcMemoryData, so they keep their default values until it
    /// runs.
    /// </summary>
    private PartSub _sub;

    private PartType _type;

    private CibaTPString _name = new CibaTPString(string.Empty);

    private CibaTPInt _level = new CibaTPInt(0);

    private CibaTPInt _quality = new CibaTPInt(0);

    private CibaTPInt _star = new CibaTPInt(0);

    private CibaTPInt _ilvl = new CibaTPInt(0);

    private CibaTPInt _potential = new CibaTPInt(0);

    public string name
    {
        get { return _name.value; }
        set { _name.value = value; }
    }

    public int quality
    {
        get { return _quality.value; }
        set { _quality.value = value; }
    }

    public int ilvl
    {
        get { return _ilvl.value; }
        set { _ilvl.value = value; }
    }

    public int level
    {
        get { return _level.value; }
        set { _level.value = value; }
    }

    public int star
    {
        get { return _star.value; }
        set { _star.value = value; }
    }

    public int potential
    {
        get { return _potential.value; }
        set { _potential.value = value; }
    }

    public PartSub sub
    {
        get { return _sub; }
    }

    public PartType type
    {
        get { return _type; }
    }

    /// <summary>
    /// Set by CalcMemoryData to the computed base truncated to an int; score and the list's sort
    /// order both read it.
    /// </summary>
    public int baseValue { get; protected set; }

    public bool isInList
    {
        get { return id > 0; }
    }

    /// <summary>
    /// Builds a part from a record that carries its own "id". The "a" string is cut into
    /// four-character ids, so "abcdWXYZ" gives two affixes; characters beyond a multiple of four
    /// are dropped. TP_Set runs only after every wrapped field holds its final value.
    /// CalcMemoryData is not called here.
    /// </summary>
    public DataPart(JSONObject partData)
    {
        id = (int) partData["id"].n;
        name = partData["n"].str;
        quality = (int) partData["q"].n;
        ilvl = (int) partData["i"].n;
        level = (int) partData["l"].n;
        star = (int) partData["s"].n;
        potential = (int) partData["p"].n;
        string affix = partData["a"].str;
        int affixCount = affix.Length / 4;
        for (int i = 0; i < affixCount; i++)
        {
            string affixId = affix.Substring(i * 4, 4);
            affixIds.Add(affixId);
        }

        TP_Set();
    }

    /// <summary>
    /// Parses the same way as the constructor above, but the id comes from the caller and any "id"
    /// key is ignored.
    /// </summary>
    public DataPart(int id, JSONObject partData)
    {
        this.id = id;
        name = partData["n"].str;
        quality = (int) partData["q"].n;
        ilvl = (int) partData["i"].n;
        level = (int) partData["l"].n;
        star = (int) partData["s"].n;
        potential = (int) partData["p"].n;
        string affix = partData["a"].str;
        int affixCount = affix.Length / 4;
        for (int i = 0; i < affixCount; i++)
        {
            string affixId = affix.Substring(i * 4, 4);
            affixIds.Add(affixId);
        }

        TP_Set();
    }

    public DataPart()
    {
    }

    public override void OnPushCheckField()
    {
        // Pushes each affix id to tpck at even positions 0, 2, 4 and so on.
        for (int i = 0; i < affixIds.Count; i++)
        {
            tpck.Push(affixIds[i], i * 2);
        }
    }

    public override void TP_Check()
    {
        _name.TP_Check();
        _level.TP_Check();
        _quality.TP_Check();
        _star.TP_Check();
        _potential.TP_Check();
        _ilvl.TP_Check();
        base.TP_Check();
    }

    /// <summary>
    /// Scales baseValue by a level bonus and rounds up. levelAdd counts levels above 1 plus stars
    /// weighted by starUpAddFactor, then grows with potential. For example, level 5, star 2 and a
    /// star factor of 2 give levelAdd 8 before that scaling. It returns 0 while baseValue is still
    /// 0.
    /// </summary>
    public int score
    {
        get
        {
            float basePart = baseValue;
            float levelAdd = level - 1 + star * ConfigPartGrowth.starUpAddFactor;
            levelAdd *= 1f + potential * ConfigPartGrowth.potentialAttrLevelUpFactor;
            basePart *= 1f + levelAdd * ConfigPartGrowth._.ScoreLevelAddRate;
            return Mathf.CeilToInt(basePart * ConfigPartGrowth._.ScoreBaseValueFactor);
        }
    }

    public string affixStr
    {
        get
        {
            // Rebuilds the packed "a" form so it round-trips with the constructors; an empty list
            // gives an empty string.
            string affix = string.Empty;
            for (int i = 0; i < affixIds.Count; i++)
            {
                affix += affixIds[i];
            }

            return affix;
        }
    }

    public JSONObject ToJsonObject()
    {
        JSONObject jo = JSONObject.obj;
        jo.AddField("id", id);
        jo.AddField("n", name);
        jo.AddField("q", quality);
        jo.AddField("i", ilvl);
        jo.AddField("l", level);
        jo.AddField("s", star);
        jo.AddField("p", potential);
        jo.AddField("a", affixStr);
        return jo;
    }

    public void CalcMemoryData()
    {
        // Fills _type and _sub first, because sub is cast and used below to index
        // BaseValuePartSubFactor.
        PartDefine.GetPartTypeInfo(name, out _type, out _sub);
        float baseValue;
        // Qualities below 5 use the random-quality factor plus an affix bonus; quality 5 and above
        // use the special-quality factor and get no affix bonus.
        if (quality < 5)
        {
            baseValue = PartDefine.GetBaseValue(name) *
                        ConfigPartGrowth._.BaseValuePartSubFactor[(int) sub] *
                        ConfigPartGrowth._.BaseValueRandomQualityFactor;
            float affixFactor = 0;
            for (int i = 0; i < affixIds.Count; i++)
            {
                InfoAffix affix;
                affix = InfoAffix.Get(affixIds[i]);
                if (affix != null && affix.active)
                {
                    // Every active affix adds the same amount, taken from the base before any
                    // bonus. With a base of 200 and ilvl 50, each adds 200*50/100 = 100 times
                    // ScoreIlvlAddRate. Ids that are not found or not active add nothing.
                    affixFactor += baseValue * ilvl / 100 * ConfigPartGrowth._.ScoreIlvlAddRate;
                }
            }

            baseValue += affixFactor;
        }
        else
        {
            baseValue = PartDefine.GetBaseValue(name) *
                        ConfigPartGrowth._.BaseValuePartSubFactor[(int) sub] *
                        ConfigPartGrowth._.BaseValueSpecialQualityFactor;
        }

        this.baseValue = (int) baseValue;
    }

    /// <summary>
    /// Always returns false so callers can return its result directly; msg holds the received JSON
    /// and the local JSON side by side.
    /// </summary>
    private bool _CheckDataMsg(JSONObject partData, out string msg)
    {
        msg = "[check]: " + partData.ToString() + "\n";
        msg += "[local]: " + ToJsonObject().ToString();
        return false;
    }

    /// <summary>
    /// Compares name, quality, ilvl, level, star, potential and the packed affixes in that order
    /// and stops at the first mismatch; id is not compared.
    /// </summary>
    public bool CheckData(JSONObject partData, out string msg)
    {
        msg = string.Empty;
        if (name != partData["n"].str)
        {
            return _CheckDataMsg(partData, out msg);
        }

        if (quality != (int) partData["q"].n)
        {
            return _CheckDataMsg(partData, out msg);
        }

        if (ilvl != (int) partData["i"].n)
        {
            return _CheckDataMsg(partData, out msg);
        }

        if (level != (int) partData["l"].n)
        {
            return _CheckDataMsg(partData, out msg);
        }

        if (star != (int) partData["s"].n)
        {
            return _CheckDataMsg(partData, out msg);
        }

        if (potential != (int) partData["p"].n)
        {
            return _CheckDataMsg(partData, out msg);
        }

        if (affixStr != partData["a"].str)
        {
            return _CheckDataMsg(partData, out msg);
        }

        return true;
    }

    /// <summary>
    /// A string ending in "+" such as "3+" matches any quality of 3 or more; a plain "3" must equal
    /// quality exactly. q returns the parsed number. A string that fails to parse is logged with
    /// the given name and yields false with q set to 0.
    /// </summary>
    public bool QualityTest(string name, string qualityStr, out int q)
    {
        try
        {
            if (qualityStr.EndsWith("+"))
            {
                q = int.Parse(qualityStr.Substring(0, qualityStr.Length - 1));
                return quality >= q;
            }
            else
            {
                q = int.Parse(qualityStr);
                return q == quality;
            }
        }
        catch
        {
            Debug.LogError("装备[" + name + "]品质Char的quality配置有误:quality=[" + qualityStr + "]");
        }

        q = 0;
        return false;
    }

    public bool HasAffix(string affixId)
    {
        return affixIds.FindIndex(a => a == affixId) != -1;
    }

    /// <summary>
    /// Two affixes are in one group when their names match after dropping the last character. Any
    /// exception, such as a null lookup result or an empty name, is logged and treated as false.
    /// </summary>
    public bool HasAffixGroup(string affixId)
    {
        try
        {
            InfoAffix infoAffix = InfoAffix.Get(affixId);
            string affixName = infoAffix.name.Substring(0, infoAffix.name.Length - 1);
            for (int i = 0; i < affixIds.Count; i++)
            {
                InfoAffix infoAffixInPart = InfoAffix.Get(affixIds[i]);
                string nameInPart = infoAffixInPart.name.Substring(0, infoAffixInPart.name.Length - 1);
                if (affixName == nameInPart)
                {
                    return true;
                }
            }

            return false;
        }
        catch (Exception e)
        {
            CibaLog.Error("Part.HasAffixGroup: exception: targetAffixId=" + affixId + " :" + e.Message);
            return false;
        }
    }

    /// <summary>
    /// The copy gets id 0 and installOn 0, so it is neither listed nor mounted. It also gets its
    /// own affix list, so later edits do not reach the source, and its derived data is recomputed.
    /// </summary>
    public DataPart Clone()
    {
        DataPart cln = new DataPart();
        cln.id = 0;
        cln.name = name;
        cln.level = level;
        cln.star = star;
        cln.quality = quality;
        cln.ilvl = ilvl;
        cln.potential = potential;
        cln.installOn = 0;
        cln.affixIds = new List<string>(affixIds);
        cln.CalcMemoryData();
        cln.TP_Set();
        return cln;
    }

    public int GetLevelUpMoneyCost(int level = -1)
    {
        return ConfigPrice.GetPartLevelUpMoneyCost(this, level);
    }

    public int GetSellMoney()
    {
        return ConfigPrice.GetPartSellMoney(this);
    }
}
