/*
 * Builds part stats for display. Each attribute takes a base value from part XML plus level and
 * star growth, adds bonuses from the part's char list and the unit's stat points, and renders
 * itself as a localized text line. A caller fills an attribute in order: LoadBase, then sub, then
 * LoadChar with SumChar or LoadSp, since the later steps read baseIncludeSub. It then hands the
 * attribute to PartInfoCollector, which keeps its lists ordered by sort and joins their text.
 * Array attributes hold one value per inline icon, and PartQuality holds quality ids and weight
 * tables.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Integer stat made of parts: base_ from config and growth, sub, sp from stat points and char_
/// from char gains. base1, levelUp1, levelUp and starUp record how base_ was built so CopyBaseFrom
/// can carry it over.
/// </summary>
public class PartAttributeInt : PartAttribute
{
    public int base_;
    public int char_;
    public int sp;
    public int sub;

    public int base1;
    public int levelUp1;
    public int levelUp;
    public int starUp;

    /// <summary>
    /// Raw char gains filled by LoadChar: a flat amount, a percent of baseIncludeSub and a percent
    /// of a caller-given maximum. char_ stays stale until SumChar folds these in.
    /// </summary>
    public int charAdd;
    public float charAddPercent;
    public float charAddMaxPercent;

    public string attrName;
    public string descKey;
    /// <summary>
    /// A cap on total; zero or less means no cap.
    /// </summary>
    public int limit;

    public PartAttributeInt(string name, string descKey, int limit = 0)
    {
        this.attrName = name;
        this.descKey = descKey;
        this.limit = limit;
        // The sort key comes from the config entry for descKey. PartInfoCollector orders
        // attributes by it.
        sort = PartAttributeConfig.GetSort(descKey);
    }
    public float sort
    {
        get;
        set;
    }
    /// <summary>
    /// The value that percent char gains and stat points scale from. Overridden by
    /// PartAttributeIntInfo to include info.
    /// </summary>
    public virtual int baseIncludeSub
    {
        get { return base_ + sub; }
    }
    public virtual int total
    {
        get
        {
            // With base_ 50, sub 10, sp 5 and char_ 20, t is 85; with limit 80 the result is 80,
            // and with limit 0 it is 85.
            int t = base_ + sub + sp + char_;
            return (t > limit && limit > 0) ? limit : t;
        }
    }
    public string ToTextString()
    {
        // Shows the capped total together with the summed bonus char_ + sp + sub, so base_ is the
        // only part not shown as an addition.
        string ret = GettNameText() + PartAttributeConfig.space + AttributeValueFmt.Int(total, char_ + sp + sub);
        return ret;
    }
    public string GettNameText()
    {
        return PartAttributeConfig.GetAttribueName(descKey);
    }
    public string GetValueText()
    {
        return AttributeValueFmt.Int(total);
    }
    public string GetAddText()
    {
        return AttributeValueFmt.IntAddOnly(char_ + sp + sub);
    }
    /// <summary>
    /// With an empty attrName nothing is read from XML and baseDefault becomes the whole base with
    /// no growth. Otherwise base1 and levelUp1 are read from e_base and e_levelup, and
    /// ConfigPartGrowth.GetUp turns them into this part's levelUp and starUp.
    /// </summary>
    public void LoadBase(Part part, XmlElement e_base, XmlElement e_levelup, int baseDefault = 0)
    {
        if (attrName != string.Empty)
        {
            this.base1 = VSUtils.ReadAttrInt(e_base, attrName, baseDefault);
            this.levelUp1 = VSUtils.ReadAttrInt(e_levelup, attrName, 0);
            ConfigPartGrowth.GetUp(out levelUp, out starUp, part, base1, levelUp1);
            // Run this before LoadSp and SumChar, because both read baseIncludeSub, which is built
            // from base_.
            this.base_ = this.base1 + this.levelUp + this.starUp;
        }
        else
        {
            this.base_ = this.base1 = baseDefault;
            this.levelUp1 = this.starUp = this.levelUp = 0;
        }
    }
    /// <summary>
    /// Overwrites all three raw gains, so gains from an earlier LoadChar are lost. Use AddChar to
    /// accumulate.
    /// </summary>
    public void LoadChar(Part part, CharType charTypeAdd, CharType charTypeAddPercent, CharType charTypeAddMaxPercent)
    {
        part.charList.GetCharGain(charTypeAdd, charTypeAddPercent, charTypeAddMaxPercent, out this.charAdd, out this.charAddPercent, out this.charAddMaxPercent);
    }
    public void LoadChar(Part part, CharType charTypeAdd, CharType charTypeAddPercent)
    {
        // This overload has no max-percent char type, so the max-percent gain is zeroed and
        // SumChar(maxValue) adds nothing for it.
        this.charAddMaxPercent = 0;
        part.charList.GetCharGain(charTypeAdd, charTypeAddPercent, out this.charAdd, out this.charAddPercent);
    }
    /// <summary>
    /// Adds this part's flat and percent gains on top of those already loaded, so one attribute can
    /// collect several char type pairs. charAddMaxPercent is left as it is.
    /// </summary>
    public void AddChar(Part part, CharType charTypeAdd, CharType charTypeAddPercent)
    {
        int charAdd0 = 0;
        float charAddPercent0 = 0;
        part.charList.GetCharGain(charTypeAdd, charTypeAddPercent, out charAdd0, out charAddPercent0);
        this.charAdd += charAdd0;
        this.charAddPercent += charAddPercent0;
    }
    public void LoadChar(Part part, CharType charTypeAdd)
    {
        this.charAddPercent = 0;
        this.charAddMaxPercent = 0;
        part.charList.GetCharGain(charTypeAdd, out this.charAdd);
    }
    /// <summary>
    /// The stat-point gain is computed from baseIncludeSub, so base_ and sub must be final first.
    /// sp is not included in baseIncludeSub, so it does not feed into percent char gains.
    /// </summary>
    public void LoadSp(Unit unit, StatGainType stType)
    {
        this.sp = unit.statPoint.GetGainInt(this.baseIncludeSub, stType);
    }
    public void LoadSpAttack(Unit unit, DamageType dt)
    {
        this.sp = unit.statPoint.GetAttackGain(this.baseIncludeSub, dt);
    }
    /// <summary>
    /// Each percent term is truncated to int separately. With charAdd 5, baseIncludeSub 125,
    /// charAddPercent 10 and charAddMaxPercent 0, the result is 5 + (int)12.5 + 0 = 17.
    /// </summary>
    public void SumChar(int maxValue)
    {
        this.char_ = this.charAdd + (int)(this.baseIncludeSub * charAddPercent * 0.01f) + (int)(maxValue * charAddMaxPercent * 0.01f);
    }
    public void SumChar()
    {
        this.char_ = this.charAdd + (int)(this.baseIncludeSub * charAddPercent * 0.01f);
    }
    /// <summary>
    /// Copies only the base-side fields; sub, sp, char_ and the raw char gains stay as they are.
    /// </summary>
    public void CopyBaseFrom(PartAttributeInt src)
    {
        this.base_ = src.base_;
        this.base1 = src.base1;
        this.levelUp1 = src.levelUp1;
        this.levelUp = src.levelUp;
        this.starUp = src.starUp;
    }
    public void Clear()
    {
        this.base_ = 0;
        this.char_ = 0;
        this.sp = 0;
        this.sub = 0;
        this.base1 = 0;
        this.levelUp1 = 0;
        this.levelUp = 0;
        this.starUp = 0;
        this.charAdd = 0;
        this.charAddPercent = 0;
        this.charAddMaxPercent = 0;
    }
}
/// <summary>
/// Integer stat with an extra info amount that counts in both baseIncludeSub and total, so percent
/// gains and stat points scale from it as well.
/// </summary>
public class PartAttributeIntInfo : PartAttributeInt
{
    public int info;

    public PartAttributeIntInfo(string name, string descKey, int limit = 0)
        : base(name, descKey, limit)
    {
    }

    public override int baseIncludeSub
    {
        get { return base_ + sub + info; }
    }
    public override int total
    {
        get
        {
            int t = base_ + sub + sp + char_ + info;
            return (t > limit && limit > 0) ? limit : t;
        }
    }
}
/// <summary>
/// A ready-made stat holding only a final total and a char bonus, used to show values computed
/// elsewhere with the same text layout as PartAttributeInt.
/// </summary>
public class PartAttributeIntShow : PartAttribute
{
    public int total;
    public int char_;
    public string descKey;

    public PartAttributeIntShow(string descKey, int total, int char_)
    {
        this.descKey = descKey;
        this.total = total;
        this.char_ = char_;
        sort = PartAttributeConfig.GetSort(descKey);
    }
    public float sort
    {
        get;
        set;
    }
    public string ToTextString()
    {
        string ret = PartAttributeConfig.GetAttribueName(descKey) + PartAttributeConfig.space + AttributeValueFmt.Int(total, char_);
        return ret;
    }
    public string GettNameText()
    {
        return PartAttributeConfig.GetAttribueName(descKey);
    }
    public string GetValueText()
    {
        return AttributeValueFmt.Int(total);
    }
    public string GetAddText()
    {
        return AttributeValueFmt.IntAddOnly(char_);
    }
}
/// <summary>
/// Float version of PartAttributeInt with the same parts, cap rule and text layout. SumChar keeps
/// the fractional bonus and passes it through AttributeValueFmt.F instead of truncating.
/// </summary>
public class PartAttributeFloat : PartAttribute
{
    public float base_;
    public float char_;
    public float sp;
    public float sub;

    public float base1;
    public float levelUp1;
    public float levelUp;
    public float starUp;

    public float charAdd;
    public float charAddPercent;
    public float charAddMaxPercent;

    public string attrName;
    public string descKey;
    public float limit;

    public PartAttributeFloat(string name, string descKey, float limit = 0)
    {
        this.attrName = name;
        this.descKey = descKey;
        this.limit = limit;
        sort = PartAttributeConfig.GetSort(descKey);
    }
    public float sort
    {
        get;
        set;
    }
    public float baseIncludeSub
    {
        get { return base_ + sub; }
    }
    public virtual float total
    {
        get
        {
            float t = base_ + sub + sp + char_;
            return (t > limit && limit > 0) ? limit : t;
        }
    }
    public virtual string ToTextString()
    {
        string ret = GettNameText() + PartAttributeConfig.space + AttributeValueFmt.Float(total, char_ + sp + sub);
        return ret;
    }
    public virtual string GettNameText()
    {
        return PartAttributeConfig.GetAttribueName(descKey);
    }
    public virtual string GetValueText()
    {
        return AttributeValueFmt.Float(total);
    }
    public virtual string GetAddText()
    {
        return AttributeValueFmt.FloatAddOnly(char_ + sp + sub);
    }
    public void LoadBase(Part part, XmlElement e_base, XmlElement e_levelup, float baseDefault = 0)
    {
        if (attrName != string.Empty)
        {
            this.base1 = VSUtils.ReadAttrFloat(e_base, attrName, baseDefault);
            // Unlike the int version, a null levelup element is allowed: base_ is then just base1
            // with levelUp and starUp zeroed, and GetUp is not called.
            if (e_levelup == null)
            {
                this.base_ = this.base1;
                this.levelUp = this.starUp = 0;
            }
            else
            {
                this.levelUp1 = VSUtils.ReadAttrFloat(e_levelup, attrName, 0);
                ConfigPartGrowth.GetUp(out levelUp, out starUp, part, base1, levelUp1);
                this.base_ = this.base1 + this.levelUp + this.starUp;
            }
        }
        else
        {
            this.base_ = this.base1 = baseDefault;
            this.levelUp1 = this.starUp = this.levelUp = 0;
        }
    }
    public virtual void LoadChar(Part part, CharType charTypeAdd, CharType charTypeAddPercent, CharType charTypeAddMaxPercent)
    {
        part.charList.GetCharGain(charTypeAdd, charTypeAddPercent, charTypeAddMaxPercent, out this.charAdd, out this.charAddPercent, out this.charAddMaxPercent);
    }
    public virtual void LoadChar(Part part, CharType charTypeAdd, CharType charTypeAddPercent)
    {
        this.charAddMaxPercent = 0;
        part.charList.GetCharGain(charTypeAdd, charTypeAddPercent, out this.charAdd, out this.charAddPercent);
    }
    public virtual void LoadChar(Part part, CharType charTypeAdd)
    {
        this.charAddPercent = 0;
        this.charAddMaxPercent = 0;
        part.charList.GetCharGain(charTypeAdd, out this.charAdd);
    }
    public virtual void SumChar(float maxValue)
    {
        // With charAdd 1.5, baseIncludeSub 20, charAddPercent 10 and no max term, char_ is 1.5 + 2
        // = 3.5 before AttributeValueFmt.F is applied.
        this.char_ = this.charAdd + baseIncludeSub * charAddPercent * 0.01f + maxValue * charAddMaxPercent * 0.01f;
        this.char_ = AttributeValueFmt.F(this.char_);
    }
    public virtual void SumChar()
    {
        this.char_ = this.charAdd + baseIncludeSub * charAddPercent * 0.01f;
        this.char_ = AttributeValueFmt.F(this.char_);
    }
    public virtual void LoadSp(Unit unit, StatGainType stType)
    {
        this.sp = unit.statPoint.GetGainFloat(baseIncludeSub, stType);
    }
    public void CopyBaseFrom(PartAttributeFloat src)
    {
        this.base_ = src.base_;
        this.base1 = src.base1;
        this.levelUp1 = src.levelUp1;
        this.levelUp = src.levelUp;
        this.starUp = src.starUp;
    }
    public void Clear()
    {
        this.base_ = 0;
        this.char_ = 0;
        this.sp = 0;
        this.sub = 0;
        this.base1 = 0;
        this.levelUp1 = 0;
        this.levelUp = 0;
        this.starUp = 0;
        this.charAdd = 0;
        this.charAddPercent = 0;
        this.charAddMaxPercent = 0;
    }
}
/// <summary>
/// Same as PartAttributeFloat, but the text and the stored char_ go through the three-digit
/// AttributeValueFmt variants (Float3, F3).
/// </summary>
public class PartAttributeFloat3	 : PartAttributeFloat
{
    public PartAttributeFloat3(string name, string descKey, float limit = 0)
		: base(name, descKey, limit)
    {
    }
    public override string  ToTextString()
    {
		string ret = GettNameText() + PartAttributeConfig.space + AttributeValueFmt.Float3(total, char_ + sp + sub);
        return ret;
    }
    public override string GetValueText()
    {
        return AttributeValueFmt.Float3(total);
    }
    public override string GetAddText()
    {
        return AttributeValueFmt.Float3AddOnly(char_ + sp + sub);
    }
    public override void SumChar(float maxValue)
    {
        this.char_ = this.charAdd + baseIncludeSub * charAddPercent * 0.01f + maxValue * charAddMaxPercent * 0.01f;
        this.char_ = AttributeValueFmt.F3(this.char_);
    }
    public override void SumChar()
    {
        this.char_ = this.charAdd + baseIncludeSub * charAddPercent * 0.01f;
        this.char_ = AttributeValueFmt.F3(this.char_);
    }
}
/// <summary>
/// Same as PartAttributeFloat, but the text and the stored char_ go through the two-digit
/// AttributeValueFmt variants (Float2, F2).
/// </summary>
public class PartAttributeFloat2 : PartAttributeFloat
{
    public PartAttributeFloat2(string name, string descKey, float limit = 0)
        : base(name, descKey, limit)
    {
    }
    public override string ToTextString()
    {
        string ret = GettNameText() + PartAttributeConfig.space + AttributeValueFmt.Float2(total, char_ + sp + sub);
        return ret;
    }
    public override string GetValueText()
    {
        return AttributeValueFmt.Float2(total);
    }
    public override string GetAddText()
    {
        return AttributeValueFmt.Float2AddOnly(char_ + sp + sub);
    }
    public override void SumChar(float maxValue)
    {
        this.char_ = this.charAdd + baseIncludeSub * charAddPercent * 0.01f + maxValue * charAddMaxPercent * 0.01f;
        this.char_ = AttributeValueFmt.F2(this.char_);
    }
    public override void SumChar()
    {
        this.char_ = this.charAdd + baseIncludeSub * charAddPercent * 0.01f;
        this.char_ = AttributeValueFmt.F2(this.char_);
    }
}
/// <summary>
/// A stat that bonuses lower instead of raise. total is base_ minus sp and char_, floored at 0, and
/// sub is not counted.
/// </summary>
public class PartAttributeFloatReduce : PartAttributeFloat
{
    public PartAttributeFloatReduce(string name, string descKey, float limit = 0)
        : base(name, descKey, limit)
    {
    }
    public override float total
    {
        get
        {
            float t = base_ - sp - char_;
            if (t < 0)
            {
                t = 0;
            }
            // Here limit is a minimum: with base_ 10, sp 2 and char_ 3, t is 5, and a limit of 6
            // makes the result 6.
            return (t < limit && limit > 0) ? limit : t;
        }
    }
    public override string ToTextString()
    {
        // FloatSub shows the reduction as char_ + sp. sub is left out to match total.
        string ret = PartAttributeConfig.GetAttribueName(descKey) + PartAttributeConfig.space + AttributeValueFmt.FloatSub(total, char_ + sp);
        return ret;
    }
}
/// <summary>
/// Float stat whose value and bonus are formatted as percentages. The arithmetic is inherited
/// unchanged.
/// </summary>
public class PartAttributePercent : PartAttributeFloat
{
    public PartAttributePercent(string name, string descKey, float limit = 0)
        : base(name, descKey, limit)
    {
    }
    public override string ToTextString()
    {
        string ret = GettNameText() + PartAttributeConfig.space + AttributeValueFmt.Percent(total, char_ + sp + sub);
        return ret;
    }
    public override string GettNameText()
    {
        return PartAttributeConfig.GetAttribueName(descKey);
    }
    public override string GetValueText()
    {
        return AttributeValueFmt.Percent(total);
    }
    public override string GetAddText()
    {
        return AttributeValueFmt.PercentAddOnly(char_ + sp + sub);
    }
}
/// <summary>
/// A stat that comes only from char gains, with no base or stat-point part. Its text shows the
/// highlighted value with no separate bonus.
/// </summary>
public class PartAttributeFloatChar : PartAttribute
{
    public float char_;
    public string descKey;
    public float limit;

    public PartAttributeFloatChar(string descKey, float limit = 0)
    {
        this.descKey = descKey;
        this.limit = limit;
        sort = PartAttributeConfig.GetSort(descKey);
    }

    public float sort
    {
        get;
        set;
    }
    public virtual float total
    {
        get { return (char_ > limit && limit > 0) ? limit : char_; }
    }

    public virtual string ToTextString()
    {
        string ret = GettNameText() + PartAttributeConfig.space + AttributeValueFmt.Highlight(GetValueText());
        return ret;
    }
    public virtual string GettNameText()
    {
        return PartAttributeConfig.GetAttribueName(descKey);
    }
    public virtual string GetValueText()
    {
        return AttributeValueFmt.Float(total);
    }
    public virtual string GetAddText()
    {
        return string.Empty;
    }
    public void LoadChar(Part part, CharType charTypeAdd)
    {
        // Overwrites char_ with this part's gain for the one char type; Clear resets it to 0.
        part.charList.GetCharGain(charTypeAdd, out this.char_);
    }
    public void Clear()
    {
        this.char_ = 0;
    }
}
/// <summary>
/// Same as PartAttributeFloatChar, but the value is formatted as a percent.
/// </summary>
public class PartAttributePercentChar : PartAttributeFloatChar
{
    public PartAttributePercentChar(string descKey, float limit = 0)
        : base(descKey, limit)
    {
    }
    public override string GetValueText()
    {
        return AttributeValueFmt.Percent(total);
    }
}
/// <summary>
/// A percent stat with one slot per icon. baseArray and charArray are parallel to icons, so their
/// lengths are fixed by the constructor and every index must be below icons.Length.
/// </summary>
public class PartAttributePercentArray : PartAttributeIcon, PartAttribute
{
    public string attrName;
    public string descKey;
    public float limit;
    public List<float> baseArray = new List<float>();
    public List<float> charArray = new List<float>();
    public List<string> icons = new List<string>();

    public PartAttributePercentArray(string name, string descKey, string type, string[] icons, float limit = 0)
    {
        attrName = name;
        this.descKey = descKey;
        this.limit = limit;
        sort = PartAttributeConfig.GetSort(descKey);

        for (int i = 0; i < icons.Length; i++)
        {
            baseArray.Add(0);
            charArray.Add(0);
            this.icons.Add(icons[i]);
        }
    }
    public float sort
    {
        get;
        set;
    }

    /// <summary>
    /// True when any slot has a nonzero base plus char sum. Callers can use it to skip an attribute
    /// with nothing to show.
    /// </summary>
    public bool valid
    {
        get
        {
            for (int i = 0; i < baseArray.Count; i++)
            {
                if (baseArray[i] + charArray[i] != 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
    /// <summary>
    /// The limit caps each slot separately, not the sum of the slots.
    /// </summary>
    public float GetTotal(int index)
    {
        float ret = baseArray[index] + charArray[index];
        return (ret > limit && limit > 0) ? limit : ret;
    }
    public void Clear()
    {
        for (int i = 0; i < baseArray.Count; i++)
        {
            baseArray[i] = 0;
            charArray[i] = 0;
        }
    }
	 /// <summary>
	 /// Stores the combined float that the char list computes for the two char types into one slot,
	 /// replacing its old value.
	 /// </summary>
	 public void LoadChar(Part part, int index, CharType charAdd, CharType charAdd2)
	 {
		 float charAdd3 = part.charList.GetCharGain2Float(charAdd, charAdd2);
		 charArray[index] = charAdd3;
	 }
    public void LoadChar(Part part, int index, CharType charAdd)
    {
        float charAdd0 = 0;
        part.charList.GetCharGain(charAdd, out charAdd0);
        charArray[index] = charAdd0;
    }

    /// <summary>
    /// Only slots with a nonzero base or char value are written, each as its icon followed by the
    /// percent and its char bonus. The text ends with a trailing space.
    /// </summary>
    public virtual string ToTextString()
    {
        string ret = PartAttributeConfig.GetAttribueName(descKey) + PartAttributeConfig.space;
        for (int i = 0; i < baseArray.Count; i++)
        {
            if (baseArray[i] == 0 && charArray[i] == 0)
            {
                continue;
            }
            ret += ConfigInlineIcon.Get(icons[i]);
            ret += AttributeValueFmt.Percent(GetTotal(i), charArray[i]);
            ret += PartAttributeConfig.space;
        }
        return ret;
    }
    public string GettNameText()
    {
        return PartAttributeConfig.GetAttribueName(descKey);
    }
    public string GetValueText()
    {
        return string.Empty;
    }
    public string GetAddText()
    {
        return string.Empty;
    }
}
/// <summary>
/// Flag stat with one boolean per key. Each key serves both as the inline icon name and as the
/// localization key, looked up in the table named by type.
/// </summary>
public class PartAttributeBoolArray : PartAttributeIcon, PartAttribute
{
    public string type;
    public string attrName;
    public string descKey;
    public List<bool> array = new List<bool>();
    public List<string> icons = new List<string>();
    public List<string> keyArray = new List<string>();

    public PartAttributeBoolArray(string name, string descKey, string type, string[] keys)
    {
        attrName = name;
        this.descKey = descKey;
        this.type = type;
        sort = PartAttributeConfig.GetSort(descKey);

        for (int i = 0; i < keys.Length; i++)
        {
            array.Add(false);
            icons.Add(keys[i]);
            keyArray.Add(keys[i]);
        }
    }
    public float sort
    {
        get;
        set;
    }
    public bool valid
    {
        get
        {
            for (int i = 0; i < array.Count; i++)
            {
                if (array[i])
                {
                    return true;
                }
            }
            return false;
        }
    }
    public void LoadChar(Part part, int index, CharType c)
    {
        // The slot's flag is replaced by whether the part's char list has the char type, so a
        // later call for the same index overrides an earlier one.
        array[index] = part.charList.GetCharBool(c);
    }
    public void Clear()
    {
        for (int i = 0; i < array.Count; i++)
        {
            array[i] = false;
        }
    }

    /// <summary>
    /// Writes only the set flags, each as its icon and the highlighted localized key text.
    /// </summary>
    public virtual string ToTextString()
    {
        string ret = PartAttributeConfig.GetAttribueName(descKey) + PartAttributeConfig.space;
        for (int i = 0; i < array.Count; i++)
        {
            if (array[i] == false)
            {
                continue;
            }
            ret += ConfigInlineIcon.Get(icons[i]);
            if (array[i])
            {
                ret += AttributeValueFmt.Highlight(CibaLocalization.Get(type, keyArray[i]));
            }
            ret += PartAttributeConfig.space;
        }
        return ret;
    }
    public string GettNameText()
    {
        return PartAttributeConfig.GetAttribueName(descKey);
    }
    public string GetValueText()
    {
        return string.Empty;
    }
    public string GetAddText()
    {
        return string.Empty;
    }
}
/// <summary>
/// Percent-per-target stat over the eight target kinds in types, in the order of their icons. The
/// text can merge the first five slots into a single entry.
/// </summary>
public class PartAttributePercentArrayAnti : PartAttributePercentArray
{
    private static string[] types = 
	{ 
        "AntiMini",
        "AntiLight",
        "AntiMiddle",
        "AntiHeavy",
        "AntiSuper",
        "AntiBuilding",
        "AntiShield",
        "AntiArmor" 
    };
    public PartAttributePercentArrayAnti(float limit)
        : base(string.Empty, "WeaponAnti", "WeaponAnti", types, limit)
    {
    }
    public override string  ToTextString()
    {
		//combine anti
		Dictionary<string, int> strCounts = new Dictionary<string, int>();
		// Only slots 0 to 4 are grouped. Each slot becomes a "total,char" text key, and equal keys
		// are counted.
		for (int i=0; i<=4; ++i)
		{
			string str = AttributeValueFmt.Float(GetTotal(i)) + "," + AttributeValueFmt.Float(charArray[i]);
            if (strCounts.ContainsKey(str))
            {
                strCounts[str] = strCounts[str] + 1;
            }
            else
            {
                strCounts[str] = 1;
            }
		}

        string s0 = string.Empty;
		int maxn = -1;
        // Takes the key with the highest count. When counts tie, the pair the enumeration reaches
        // first wins.
        foreach (var item in strCounts)
        {
            if (item.Value > maxn)
            {
                s0 = item.Key;
                maxn = item.Value;
            }
        }
		
        string ret = PartAttributeConfig.GetAttribueName(descKey) + PartAttributeConfig.space;
        // When no key repeats, the merge is skipped and the text matches the base class: each
        // nonzero slot with its own icon.
        if (maxn <= 1)
        {
            for (int i = 0; i < baseArray.Count; i++)
            {
                if (baseArray[i] == 0 && charArray[i] == 0)
                {
                    continue;
                }
                ret += ConfigInlineIcon.Get(icons[i]);
                ret += AttributeValueFmt.Percent(GetTotal(i), charArray[i]);
                ret += PartAttributeConfig.space;
            }

            return ret;
        }

        // The shared pair is shown once under the AntiHull icon by parsing its two numbers back
        // from the key. A shared "0,0" adds no entry.
        if (s0 != "0,0")
        {
            ret += ConfigInlineIcon.Get("AntiHull");
            var ss0 = s0.Split(',');

            ret += AttributeValueFmt.Percent(float.Parse(ss0[0]), float.Parse(ss0[1]));
            ret += PartAttributeConfig.space;
        }

        // Writes the slots not covered by the merged entry. Slots 0 to 4 equal to the shared pair
        // are skipped, and slots 5 to 7 are always listed when nonzero. For example, if four of
        // the first five slots format alike, they appear once and the fifth appears on its own.
        for (int i = 0; i < baseArray.Count; i++)
        {
            if (baseArray[i] == 0 && charArray[i] == 0)
            {
                continue;
            }

            var str = AttributeValueFmt.Float(GetTotal(i)) + "," + AttributeValueFmt.Float(charArray[i]);
            if (i <= 4 && str == s0)
            {
                continue;
            }

            ret += ConfigInlineIcon.Get(icons[i]);
            ret += AttributeValueFmt.Percent(GetTotal(i), charArray[i]);
            ret += PartAttributeConfig.space;
        }
    
        return ret;
    }
    
}
/// <summary>
/// Gathers a part's display data: main attributes, other attributes and char info blocks. It then
/// joins them into one multi-line rich text string.
/// </summary>
public class PartInfoCollector
{
    public List<PartAttribute> attrList = new List<PartAttribute>();
    public List<PartAttribute> mainAttrList = new List<PartAttribute>();
    public List<CharInfoBlock> charList = new List<CharInfoBlock>();

    public PartInfoCollector()
    {
    }

    public void Clear()
    {
        attrList.Clear();
        mainAttrList.Clear();
        charList.Clear();
    }
    /// <summary>
    /// Inserts before the first entry whose sort is not below attr.sort, which keeps the list
    /// ordered. With sorts [1,3,3,5], adding 3 goes to index 1, ahead of the existing 3s.
    /// </summary>
    public void Add(PartAttribute attr)
    {
		int l = 0;
		for (; l < attrList.Count && attrList[l].sort < attr.sort; l++) ;
        if (l >= attrList.Count)
        {
            attrList.Add(attr);
        }
        else
        {
            attrList.Insert(l, attr);
        }
    }
    /// <summary>
    /// Same ordered insert as Add, applied to mainAttrList.
    /// </summary>
    public void AddMainAttr(PartAttribute attr)
    {
		int i = 0;
		for (; i < mainAttrList.Count && mainAttrList[i].sort < attr.sort; i++) ;
		if (i >= mainAttrList.Count)
		{
			mainAttrList.Add(attr);
		}
		else
		{
			mainAttrList.Insert(i, attr);
		}
    }
    public void AddChar(CharInfoBlock block)
    {
        charList.Add(block);
    }

    /// <summary>
    /// Main attributes come first, then the other attributes, then each char block as a size-24
    /// title followed by its count lines. The last newline is trimmed, so the result has none at
    /// its end.
    /// </summary>
    public override string ToString()
    {
        string s = string.Empty;
        for (int i = 0; i < mainAttrList.Count; i++)
        {
            s += mainAttrList[i].ToTextString() + "\n";
        }
        for (int i = 0; i < attrList.Count; i++)
        {
            s += attrList[i].ToTextString() + "\n";
        }

        for (int i = 0; i < charList.Count; i++)
        {
            var block = charList[i];
            s = s + "<size=24>" + block.TitleTextString() + "</size>\n";

            for (int j = 0; j < block.count; j++)
            {
                s = s + block.ToTextString(j) + "\n";
            }
        }
        s = s.TrimEnd('\n');
        return s;
    }
}

public class PartRTypeHelper
{
    public PartRTypeHelper()
    {
    }
    /// <summary>
    /// Indexed by the integer value of PartSub, so it must list one entry for every PartSub value
    /// in declaration order. A value outside its ten entries throws IndexOutOfRangeException.
    /// </summary>
    private static PartRType[] subToFragmentType = new PartRType[] {
        PartRType._Error,
        PartRType._MainFrame,
        PartRType.WeaponHeavy,
        PartRType.WeaponLight,
        PartRType.ModuleSkill,
        PartRType.ShieldGen,
        PartRType.Armor,
        PartRType.Armor,
        PartRType.Armor,
        PartRType.ModuleNormal,
    };
    public static PartRType SubToFragmentType(PartSub sub)
    {
        return subToFragmentType[(int)sub];
    }
}
/// <summary>
/// Quality ids 0 to 9 as int constants. They index ConfigPartQuality colors and the weight tables
/// below.
/// </summary>
public class PartQuality
{
    public const int Common0 = 0;
    public const int Superior1 = 1;
    public const int Excellent2 = 2;
    public const int Epic3 = 3;
    public const int Peerless4 = 4;
    public const int Rare5 = 5;
    public const int Legendary6 = 6;
    public const int Artifact7 = 7;
    public const int Set8 = 8;
    public const int Unique9 = 9;
    /// <summary>
    /// Weight tables with one entry each for qualities 0 to 4, as their comments show.
    /// CibaRandom.Choose picks from them.
    /// </summary>
    private static float[] probLowMF = new float[]
	{
        64,//Common
        8,//Superior
        1,//Excellent
        0.1f,//Epic
        0,//Peerless
	};
    private static float[] prob = new float[]
	{
        64,//Common
        48,//Superior
        4,//Excellent
        0.5f,//Epic
        0,//Peerless
    };
    private static float[] prob_HighQuality = new float[]
	{
        0,//Common
        0,//Superior
        4,//Excellent
        0.5f,//Epic
        0,//Peerless
    };

    public static float specialRandomDesignProbPrecent = 2;
    public PartQuality()
    {
    }
    /// <summary>
    /// q indexes the configured color table directly, so it must be within that table's range.
    /// </summary>
    public static Color GetColor(int q)
    {
        return ConfigPartQuality.@_.color[q];
    }
    /// <summary>
    /// Uses the normal table. The low and high variants below differ only in the table passed to
    /// CibaRandom.Choose.
    /// </summary>
    public static int Random()
    {
        return CibaRandom.Choose(prob);
    }
    public static int RandomLowMF()
    {
        return CibaRandom.Choose(probLowMF);
    }
    /// <summary>
    /// This table has zero weight for Common and Superior.
    /// </summary>
    public static int RandomHighQuality()
    {
        return CibaRandom.Choose(prob_HighQuality);
    }
}
