/*
 * Holds value types that XmlSerializer fills from configuration XML, plus helpers that turn them
 * into game values. The range structs draw a random value with CibaRandom and round it toward zero
 * to a multiple of align. The growth structs pass their fields, a level x and a factor y to
 * CibaGrowthFormulaCalc, and the growth-range structs draw between the Min and Max results.
 * CibaXmlProb builds weighted events in which one entry can take whatever is left of 100.
 * CibaXmlUtils reads typed attributes with defaults, and the dictionary classes implement
 * IXmlSerializable to read and write keyed child elements.
 */
using System;
using UnityEngine;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>
/// 队列值计算
/// </summary>
public struct CibaXmlRangeInt
{
    /// <summary>
    /// 最小值
    /// </summary>
    [XmlAttribute]
    public int min;

    /// <summary>
    /// 最大值
    /// </summary>
    [XmlAttribute]
    public int max;

    /// <summary>
    /// 档位差
    /// </summary>
    [XmlAttribute]
    public int align;

    /// <summary>
    /// Example: align 5 turns 17 into 15 and -17 into -15, because integer division truncates
    /// toward zero; an align of 0 or below returns v unchanged.
    /// </summary>
    int _Align(int v)
    {
        if (align > 0)
            return (v / align) * align;
        return v;
    }

    /// <summary>
    /// 获取随机值
    /// </summary>
    [XmlIgnore]
    public int randomValue
    {
        get
        {
            // Passes max + 1 as the upper argument of CibaRandom.Range, then aligns, so with a
            // positive align the result is a multiple of align.
            return _Align(CibaRandom.Range(min, max + 1));
        }
    }
}

/// <summary>
/// 队列值计算
/// </summary>
public struct CibaXmlRangeFloat
{
    /// <summary>
    /// 最小值
    /// </summary>
    [XmlAttribute]
    public float min;

    /// <summary>
    /// 最大值
    /// </summary>
    [XmlAttribute]
    public float max;

    /// <summary>
    /// 档位差
    /// </summary>
    [XmlAttribute]
    public int align;

    /// <summary>
    /// Example: align 5 turns 17.5 into 15 and 4.9 into 0, since the (int) cast truncates the
    /// quotient before it is multiplied back.
    /// </summary>
    float _Align(float v)
    {
        if (align > 0)
            return ((int)(v / align)) * align;
        return v;
    }

    /// <summary>
    /// 获取随机值
    /// </summary>
    [XmlIgnore]
    public float randomValue
    {
        get
        {
            // Uses max itself as the upper argument, unlike the int version, which passes max + 1.
            return _Align(CibaRandom.Range(min, max));
        }
    }
}

/// <summary>
/// 成长公式计算器
/// </summary>
public static class CibaGrowthFormulaCalc
{
    /// <summary>
    /// Chooses the formula from formula and computes in int arithmetic; an enum value that the
    /// switch does not handle returns 0.
    /// </summary>
    public static int Calc(GrowthFormula formula, int basic, int addition, int addition2, int x, int y, int align = 0)
    {
        switch (formula)
        {
            case GrowthFormula.Normal: //数值 = 基础值 + 等级*成长值 + 附加条件*附加值
                {
                    return basic + x * addition + y * addition2;
                }
            case GrowthFormula.LevelUp:   //数值 = 基础值 + (等级-1)*成长值 + 附加条件*附加值
                {
                    return basic + (x - 1) * addition + y * addition2;
                }
            case GrowthFormula.LevelUpQuality: // 数值 = 基础值 + (等级-1)*（成长值*（附加条件+1）*附加值）
                {
                    // Example: basic 10, addition 2, addition2 3, x 5, y 1 gives 10 + 4 * (2 * 2 *
                    // 3) = 58; at x 1 the result is basic, whatever the other values are.
                    return basic + (x - 1) * (addition * (y + 1) * addition2);
                }
            case GrowthFormula.ExpRequire:
                {
                    // Example: basic 100, addition 10, addition2 2, x 3 gives (100 + 20) * 2^2 =
                    // 480; Mathf.Pow works in float, and the cast truncates the product toward
                    // zero.
                    return (int)((basic + (x - 1) * addition) * Mathf.Pow(addition2, x - 1));
                }
        }
        return 0;
    }

    /// <summary>
    /// Float counterpart of the int Calc, with the same fallback of 0; fractional levels and
    /// factors pass through without truncation.
    /// </summary>
    public static float Calc(GrowthFormula formula, float basic, float addition, float addition2, float x, float y, float align = 0)
    {
        switch (formula)
        {
            case GrowthFormula.Normal: //数值 = 基础值 + 等级*成长值 + 附加条件*附加值
                {
                    return basic + x * addition + y * addition2;
                }
            case GrowthFormula.LevelUp:   //数值 = 基础值 + (等级-1)*成长值 + 附加条件*附加值
                {
                    return basic + (x - 1) * addition + y * addition2;
                }
            case GrowthFormula.LevelUpQuality: // 数值 = 基础值 + (等级-1)*（成长值+附加条件*附加值）
                {
                    // Example: basic 10, addition 2, addition2 3, x 5, y 1 gives 10 + 4 * (2 + 3)
                    // = 30.
                    return basic + (x - 1) * (addition + y * addition2);
                }
            case GrowthFormula.ExpRequire:
                {
                    // Example: at x 1 both (x - 1) terms vanish and Pow gives 1, so the result is
                    // basic.
                    return (basic + (x - 1) * addition) * Mathf.Pow(addition2, (x - 1));
                }
        }
        return 0;
    }

    /// <summary>
    /// Example: Align(23, 10) is 20 and Align(-23, 10) is -20; a step of zero or below returns v
    /// unchanged.
    /// </summary>
    public static int Align(int v, int a)
    {
        if (a > 0)
            return (v / a) * a;

        return v;
    }

    /// <summary>
    /// Example: Align(7.5f, 2f) is 6, while Align(7.5f, 0.5f) stays 7.5 because 7.5 / 0.5 is
    /// exactly 15.
    /// </summary>
    public static float Align(float v, float a)
    {
        if (a > 0)
            return ((int)(v / a)) * a;

        return v;
    }
}

/// <summary>
/// 队列值计算
/// </summary>
public struct CibaXmlValueGrowthInt
{
    /// <summary>
    /// 基础值
    /// </summary>
    [XmlAttribute]
    public int basic;

    /// <summary>
    /// 附加值
    /// </summary>
    [XmlAttribute]
    public int addition;

    /// <summary>
    /// 附加值2
    /// </summary>
    [XmlAttribute]
    public int addition2;

    /// <summary>
    /// 附加值
    /// </summary>
    [XmlAttribute]
    public int addition1
    {
        // addition1 reads and writes the same storage as addition, so an XML attribute under
        // either name fills addition, and on writing both attributes carry the same value.
        get { return addition; }
        set { addition = value; }
    }

    /// <summary>
    /// 公式
    /// </summary>
    [XmlAttribute]
    public GrowthFormula formula;

    /// <summary>
    /// 档位差
    /// </summary>
    [XmlAttribute]
    public int align;

    public int Get(int x, int y = 0)
    {
        return CibaGrowthFormulaCalc.Calc(formula, basic, addition, addition2, x, y, align);
    }

    /// <summary>
    /// The int fields are widened to float, so a fractional x or y gives a fractional result with
    /// no rounding.
    /// </summary>
    public float Get(float x, float y = 0)
    {
        return CibaGrowthFormulaCalc.Calc(formula, basic, addition, addition2, x, y, align);
    }

    /// <summary>
    /// The overloads that take a GrowthFormula ignore the formula field and use the argument
    /// instead.
    /// </summary>
    public int Get(GrowthFormula formula, int x, int y = 0)
    {
        return CibaGrowthFormulaCalc.Calc(formula, basic, addition, addition2, x, y, align);
    }

    public float Get(GrowthFormula formula, float x, float y = 0)
    {
        return CibaGrowthFormulaCalc.Calc(formula, basic, addition, addition2, x, y, align);
    }
}

/// <summary>
/// 队列值计算
/// </summary>
public struct CibaXmlValueGrowthRangeInt
{
    /// <summary>
    /// 档位差
    /// </summary>
    [XmlAttribute]
    public int align;

    /// <summary>
    /// 最大值
    /// </summary>
    [XmlElement("Max")]
    public CibaXmlValueGrowthInt max;

    /// <summary>
    /// 最小值
    /// </summary>
    [XmlElement("Min")]
    public CibaXmlValueGrowthInt min;

    /// <summary>
    /// Draws between the Min and Max growth values at the same x and y, then aligns with this
    /// struct's align, or with max.align when its own is zero or below. Example: min gives 40, max
    /// gives 60, align 5; a draw of 53 becomes 50.
    /// </summary>
    public int Get(int x, int y = 0)
    {
        int al = align <=0 ?max.align : align;

        return CibaGrowthFormulaCalc.Align(CibaRandom.Range(min.Get(x, y), max.Get(x, y)), al);
    }

    public float Get(float x, float y = 0)
    {
        int al = align <= 0 ? max.align : align;

        // The float draw is cast to int before Align(int, int), so the result is a whole number
        // even when no alignment applies.
        return CibaGrowthFormulaCalc.Align((int)CibaRandom.Range(min.Get(x, y), max.Get(x, y)), al);
    }

    public int Get(GrowthFormula formula, int x, int y = 0)
    {
        int al = align <= 0 ? max.align : align;

        return CibaGrowthFormulaCalc.Align(CibaRandom.Range(min.Get(formula, x, y), max.Get(formula, x, y)), al);
    }

    public float Get(GrowthFormula formula, float x, float y = 0)
    {
        int al = align <= 0 ? max.align : align;

        return CibaGrowthFormulaCalc.Align((int)CibaRandom.Range(min.Get(formula, x, y), max.Get(formula, x, y)), al);
    }
}

/// <summary>
/// 队列值计算
/// </summary>
public struct CibaXmlValueGrowthFloat
{
    /// <summary>
    /// 基础值
    /// </summary>
    [XmlAttribute]
    public float basic;

    /// <summary>
    /// 附加值
    /// </summary>
     [XmlAttribute]
    public float addition;

     /// <summary>
     /// 附加值2
     /// </summary>
     [XmlAttribute]
    public float addition2;

    /// <summary>
    /// 附加值
    /// </summary>
    [XmlAttribute]
    public float addition1
    {
        get { return addition; }
        set { addition = value; }
    }

    /// <summary>
    /// 公式
    /// </summary>
    [XmlAttribute]
    public GrowthFormula formula;

    /// <summary>
    /// 档位差
    /// </summary>
    [XmlAttribute]
    public int align;

    public float Get(float x, float y = 0)
    {
        return CibaGrowthFormulaCalc.Calc(formula, basic, addition, addition2, x, y, align);
    }

    public float Get(int x, int y = 0)
    {
        return CibaGrowthFormulaCalc.Calc(formula, basic, addition, addition2, x, y, align);
    }


    /// <summary>
    /// Casts the float result toward zero: 12.9 becomes 12 and -12.9 becomes -12.
    /// </summary>
    public int GetInt(int x, int y = 0)
    {
        return (int)CibaGrowthFormulaCalc.Calc(formula, basic, addition, addition2, x, y, align);
    }

    public float Get(GrowthFormula formula, float x, float y = 0)
    {
        return CibaGrowthFormulaCalc.Calc(formula, basic, addition, addition2, x, y, align);
    }

    public float Get(GrowthFormula formula, int x, int y = 0)
    {
        return CibaGrowthFormulaCalc.Calc(formula, basic, addition, addition2, x, y, align);
    }

    public int GetInt(GrowthFormula formula, int x, int y = 0)
    {
        return (int)CibaGrowthFormulaCalc.Calc(formula, basic, addition, addition2, x, y, align);
    }
}

/// <summary>
/// 队列值计算
/// </summary>
public struct CibaXmlValueGrowthRangeFloat
{
    /// <summary>
    /// 档位差
    /// </summary>
    [XmlAttribute]
    public int align;

    /// <summary>
    /// 最大值
    /// </summary>
    [XmlElement("Max")]
    public CibaXmlValueGrowthFloat max;

    /// <summary>
    /// 最小值
    /// </summary>
    [XmlElement("Min")]
    public CibaXmlValueGrowthFloat min;

    /// <summary>
    /// These first overloads align with this struct's own align only; the overloads that take a
    /// formula fall back to max.align when align is zero or below.
    /// </summary>
    public float Get(float x, float y = 0)
    {
        // Example: min gives 1.0, max gives 3.0, align 1: a draw of 2.7 becomes 2, while with
        // align 0 the draw is returned as it is.
        return CibaGrowthFormulaCalc.Align(CibaRandom.Range(min.Get(x, y), max.Get(x, y)), align);
    }

    public float Get(int x, int y = 0)
    {
        return CibaGrowthFormulaCalc.Align(CibaRandom.Range(min.Get(x, y), max.Get(x, y)), align);
    }

    public int GetInt(int x, int y = 0)
    {
        // Truncates to int after aligning, so with align 0 a draw of 2.7 gives 2.
        return (int)CibaGrowthFormulaCalc.Align(CibaRandom.Range(min.Get(x, y), max.Get(x, y)), align);
    }

    public float Get(GrowthFormula formula, float x, float y = 0)
    {
        int al = align <= 0 ? max.align : align;
        return CibaGrowthFormulaCalc.Align(CibaRandom.Range(min.Get(formula, x, y), max.Get(formula, x, y)), al);
    }

    public float Get(GrowthFormula formula, int x, int y = 0)
    {
        int al = align <= 0 ? max.align : align;
        return CibaGrowthFormulaCalc.Align(CibaRandom.Range(min.Get(formula, x, y), max.Get(formula, x, y)), al);
    }

    /// <summary>
    /// Same result as the formula Get overloads above, truncated to int after aligning.
    /// </summary>
    public int GetInit(GrowthFormula formula, int x, int y = 0)
    {
        int al = align <= 0 ? max.align : align;
        return (int)CibaGrowthFormulaCalc.Align(CibaRandom.Range(min.Get(formula, x, y), max.Get(formula, x, y)), al);
    }
}

/// <summary>
/// 一次方程计算
/// </summary>
public struct CibaXmlLinearCompute
{
    [XmlAttribute]
    public float a;
    [XmlAttribute]
    public float b;
    [XmlAttribute]
    public float c;

    /// <summary>
    /// Two-variable form: a 2, b 3, c 1 with x 4 and y 5 gives 8 + 15 + 1 = 24.
    /// </summary>
    public float Get(float x, float y)
    {
        return a * x + b * y + c;
    }

    /// <summary>
    /// One-variable form uses b as the constant and leaves out c: a 2, b 3, x 4 gives 11.
    /// </summary>
    public float Get(float x)
    {
        return a * x + b;
    }
}

/// <summary>
/// 概率的配置
/// </summary>
/// <typeparam name="T"></typeparam>
public class CibaXmlProb<T> : ICibaXmlProb<T>, ICibaXmlProb
{
    /// <summary>
    /// 类型
    /// </summary>
    [XmlAttribute]
    public T type;

    /// <summary>
    /// 配置
    /// </summary>
    [XmlAttribute]
    public virtual float prob { 
        get
        {
            return _prob;
        } 
        set
        {
            _prob = value;
        }
    }

    /// <summary>
    /// Backing field of the virtual prob property; subclasses that override prob need not use it.
    /// </summary>
    float _prob;

    /// <summary>
    /// 配置
    /// </summary>
    [XmlIgnore]
    public T probType
    {
        // Exposes type under the ICibaXmlProb<T> member that the interface overload of
        // CreateWeightEvent reads.
        get
        {
            return type;
        }
    }
    
    /// <summary>
    /// 配置概率
    /// </summary>

    static public CibaWeightEvent<T> CreateWeightEvent(CibaXmlProb<T>[] probs)
    {
        // Builds weights on a scale of 100. An entry whose prob is below 0 or above 99.99999 is
        // the remainder entry, added last with 100 minus the sum of the other kept entries.
        // Entries at or below 0.00001 are dropped, and when several entries qualify as remainder
        // only the last counts. Example: A 30, B 20, C -1 gives A 30, B 20, C 50; without a
        // remainder entry, the weights stay as given whatever their sum.
        CibaWeightEvent<T> r = new CibaWeightEvent<T>();
        float pV = 100;

        bool hasR = false;
        T rt = default(T);
        for (int i = 0; i < probs.Length; ++i)
        {
            // A prob of exactly 100 also marks the remainder; alone in the array it gets 100 - 0 =
            // 100.
            if (probs[i].prob < 0 || probs[i].prob > 99.99999f)
            {
                hasR = true;
                rt = probs[i].type;
                //插入补差
            }
            else
            {
                if (probs[i].prob > 0.00001f)
                {
                    pV -= probs[i].prob;
                    r.AddEvent(probs[i].type, probs[i].prob);
                }
            }
        }
        if (hasR)
        {
            r.AddEvent(rt, pV);
        }
        return r;
    }

    /// <summary>
    /// Same rules as above, but the events are the config objects themselves rather than their type
    /// values, so the caller gets the whole chosen entry.
    /// </summary>
    static public CibaWeightEvent<ICibaXmlProb> CreateWeightEvent(ICibaXmlProb[] probs)
    {
        CibaWeightEvent<ICibaXmlProb> r = new CibaWeightEvent<ICibaXmlProb>();

        float pV = 100;
        bool hasR = false;
        ICibaXmlProb remainProb = null;
        for (int i = 0; i < probs.Length; ++i)
        {
            if (probs[i].prob < 0 || probs[i].prob > 99.99999f)
            {
                hasR = true;
                remainProb = probs[i];
                //插入补差
            }
            else
            {
                if (probs[i].prob > 0.00001f)
                {
                    pV -= probs[i].prob;
                    r.AddEvent(probs[i], probs[i].prob);
                }
            }
        }
        if (hasR)
        {
            r.AddEvent(remainProb, pV);
        }

        return r;
    }

    /// <summary>
    /// 配置概率
    /// </summary>
    static public CibaWeightEvent<T> CreateWeightEvent(ICibaXmlProb<T>[] probs)
    {
        // Same rules, reading prob and probType through the interface, so arrays can mix different
        // ICibaXmlProb<T> implementations.
        CibaWeightEvent<T> r = new CibaWeightEvent<T>();
        float pV = 100;

        bool hasR = false;
        T rt = default(T);
        for (int i = 0; i < probs.Length;++i )
        {
            if (probs[i].prob < 0 || probs[i].prob > 99.99999f)
            {
                hasR = true;
                rt = probs[i].probType;
                //插入补差
            }
            else
            {
                if (probs[i].prob > 0.00001f)
                {
                    pV -= probs[i].prob;
                    r.AddEvent(probs[i].probType, probs[i].prob);
                }
            }
        }
        if(hasR)
        {
            r.AddEvent(rt,pV);
        }
        return r;
    }
}

/// <summary>
/// 概率的配置
/// </summary>
/// <typeparam name="T"></typeparam>
public class CibaXmlProb2L<T,C> where T : ICibaXmlProb<T>
{
    /// <summary>
    /// 类型
    /// </summary>
    [XmlAttribute]
    public C catagory;

    /// <summary>
    /// 配置
    /// </summary>
    [XmlAttribute]
    public float prob;

    /// <summary>
    /// 配置
    /// </summary>
    [XmlElement("Item")]
    public T[] items;

    /// <summary>
    /// 配置概率
    /// </summary>
    static public CibaWeightEvent2L<T, C> CreateWeightEvent2L(CibaXmlProb2L<T, C>[] probs)
    {
        // Two-level weights: each category is added with its prob, and its items are added beneath
        // it with their prob values as given, without the remainder and near-zero rules of
        // CreateWeightEvent.
        CibaWeightEvent2L<T, C> r = new CibaWeightEvent2L<T, C>();

        for(int i= 0;i < probs.Length;++i)
        {
            CibaWeightEvent2L<T, C>.CibaWeightEventCataInfo info = r.AddCatagory(probs[i].catagory, probs[i].prob);

            for(int j = 0;j < probs[i].items.Length;++j)
            {
                info.AddEvent(probs[i].items[j].probType, probs[i].items[j].prob);
            }
       }

       return r;
    }
}

/// <summary>
/// 配置表用的解析工具
/// </summary>
public static class CibaXmlUtils
{
    /// <summary>
    /// 读属性是枚举类型
    /// </summary>
    public static T ReadAttrEnum<T>(this XmlElement e, string name, T defaultValue = default(T))
    {
        // A missing attribute or a null element returns defaultValue; Enum.Parse is
        // case-sensitive, accepts a numeric string such as '3', and throws ArgumentException for a
        // name that is not in T.
        if (e != null && e.HasAttribute(name) == true)
            return (T)Enum.Parse(typeof(T), e.GetAttribute(name));

        return defaultValue;
    }

    /// <summary>
    /// 读属性是枚举类型,解析可组合枚举
    /// </summary>
    public static T ReadAttrEnumCombin<T>(this XmlElement e, string name, T defaultValue = default(T))
    {
        // Parses names separated by '|' and combines their values with OR: with A = 1 and B = 4,
        // 'A|B' gives 5. An attribute that is empty after Trim returns defaultValue, and
        // Convert.ToInt32 requires every value of T to fit in an int.
        if (e != null && e.HasAttribute(name) == true)
        {
            string typestr = e.GetAttribute(name).Trim();
            if (typestr == string.Empty)
                return defaultValue;

            var vs = typestr.Split('|');

            int temp = 0;

            for (int i = 0; i < vs.Length; ++i)
            {
                T disp = (T)Enum.Parse(typeof(T), vs[i]);
                int iv = Convert.ToInt32(disp);
                temp |= iv;
            }
            T r = (T)Enum.ToObject(typeof(T), temp);
            return r;
        }
            
        return defaultValue;
    }


    /// <summary>
    /// 读属性是整型
    /// </summary>
    public static int ReadAttrInt(this XmlElement e, string name, int defaultValue = 0)
    {
        // int.Parse uses the current culture and throws FormatException on text such as '1.5' or
        // an empty attribute; only a missing attribute falls back to defaultValue.
        if (e != null && e.HasAttribute(name) == true)
            return int.Parse(e.GetAttribute(name));

        return defaultValue;
    }

    /// <summary>
    /// 读属性是bool型
    /// </summary>
    public static bool ReadAttrBool(this XmlElement e, string name, bool defaultValue = false)
    {
        if (e != null && e.HasAttribute(name) == true)
        {
            string str = e.GetAttribute(name);

            if (str == "true" || str == "True" || str == "yes" || str == "on" || str == "1")
                return true;

            if (str == "false" || str == "False" || str == "no" || str == "off" || str == "0")
                return false;

            // Any other text must be an integer, and values above 0 mean true: '2' is true and
            // '-1' false, while 'TRUE' or 'Yes' throws because it is neither in the lists nor an
            // integer.
            return int.Parse(e.GetAttribute(name)) > 0;
        }

        return defaultValue;
    }

    /// <summary>
    /// 读属性是实数型
    /// </summary>
    public static float ReadAttrFloat(this XmlElement e, string name, float defaultValue = 0)
    {
        // The invariant culture makes '1.5' parse the same way on devices whose locale uses a
        // comma as decimal separator.
        if (e != null && e.HasAttribute(name) == true)
            return float.Parse(e.GetAttribute(name), System.Globalization.CultureInfo.InvariantCulture);

        return defaultValue;
    }

    /// <summary>
    /// 读属性是字符串型
    /// </summary>
    public static string ReadAttrStr(this XmlElement e, string name, string defaultValue = "")
    {
        // An attribute that is present but empty returns an empty string, not defaultValue.
        if (e != null && e.HasAttribute(name) == true)
            return e.GetAttribute(name);

        return defaultValue;
    }

    /// <summary>
    /// 读属性是字符串型
    /// </summary>
     public static string[] ReadAttrStrList(this XmlElement e, string name, char split = ',', string[] defaultValue = null)
    {
        // An empty attribute returns defaultValue, which is null unless given; empty pieces are
        // kept, so 'a,,b' gives three entries with an empty middle one.
        if (e != null && e.HasAttribute(name) == true)
        {
            string v = e.GetAttribute(name);
            if (v != string.Empty)
            {
                return v.Split(split);
            }
            return defaultValue;
        }

        return defaultValue;
    }
}

/// <summary>
/// 配置的字典
/// </summary>
[Serializable]
[XmlRootAttribute("CibaXmlDictionary_Content")]
public class CibaXmlDictionary_Content : Dictionary<string, string>, IXmlSerializable
{
    /// <summary>
    /// IXmlSerializable requires GetSchema; returning null is the usual choice when no schema is
    /// supplied.
    /// </summary>
    public XmlSchema GetSchema()
    {
        return null;
    }

    /// <summary>
    /// Reads each child element as name to text: &lt;Root&gt;&lt;hp&gt;10&lt;/hp&gt;&lt;/Root&gt;
    /// adds 'hp' -&gt; '10'. IsEmptyElement is read before the first Read, so a self-closing
    /// &lt;Root/&gt; is consumed and adds nothing. ReadElementContentAsString moves past each
    /// child, and the wrapper's end tag is consumed before returning so the outer reader resumes at
    /// the next sibling. A repeated element name makes Dictionary.Add throw ArgumentException.
    /// </summary>
    public void ReadXml(XmlReader reader)
    {
        bool isEmpty = reader.IsEmptyElement;
        reader.Read();

        while (!isEmpty)
        {
            if (reader.NodeType == XmlNodeType.Element)
            {
                string name = reader.LocalName;
                string content = reader.ReadElementContentAsString();

                this.Add(name, content);
            }
            else if (reader.NodeType == XmlNodeType.EndElement)
            {
                reader.ReadEndElement();
                break;
            }
            else if (reader.Read() == false)
                break;
        }
    }

    /// <summary>
    /// Writes each pair as &lt;key&gt;value&lt;/key&gt; inside the wrapper that XmlSerializer
    /// writes itself, so every key has to be a valid XML element name.
    /// </summary>
    public void WriteXml(XmlWriter writer)
    {
        foreach(var k in this)
        {
            writer.WriteElementString(k.Key, k.Value);
        }
    }
}
/// <summary>
/// 配置的字典
/// </summary>
[Serializable]
[XmlRootAttribute("CibaXmlDictionary_Content")]
public class CibaXmlDictionary_ContentInt : Dictionary<string, int>, IXmlSerializable
{
    public XmlSchema GetSchema()
    {
        return null;
    }

    public void ReadXml(XmlReader reader)
    {
        bool isEmpty = reader.IsEmptyElement;
        reader.Read();

        while (!isEmpty)
        {
            if (reader.NodeType == XmlNodeType.Element)
            {
                string name = reader.LocalName;
                string content = reader.ReadElementContentAsString();

                // An empty element such as <hp></hp> gives 0; any other text goes through
                // int.Parse and throws if it is not an integer.
                this.Add(name, content == string.Empty ? 0 : int.Parse(content));
            }
            else if (reader.NodeType == XmlNodeType.EndElement)
            {
                reader.ReadEndElement();
                break;
            }
            else if (reader.Read() == false)
                break;
        }
    }

    public void WriteXml(XmlWriter writer)
    {
        foreach (var k in this)
        {
            writer.WriteElementString(k.Key, k.Value.ToString());
        }
    }
}
/// <summary>
/// 配置的字典
/// </summary>
[Serializable]
[XmlRootAttribute("CibaXmlDictionary_Item")]
public class CibaXmlDictionary_Item<TValue> :Dictionary<string, TValue>,IXmlSerializable
{
    /// <summary>
    /// When a subclass sets checkItemName, only children named itemName are read as entries; any
    /// other node is stepped over with Read.
    /// </summary>
    protected bool checkItemName = false;
    protected string itemName = "Item";

    public XmlSchema GetSchema()
    {
        return null;
    }

    /// <summary>
    /// Each accepted child needs a non-empty name attribute, which becomes the key. The whole child
    /// is then deserialized as TValue, and that call moves the reader past it. Children without a
    /// name are stepped over with a single Read.
    /// </summary>
    public void ReadXml(XmlReader reader)
    {
        bool isEmpty = reader.IsEmptyElement;
        reader.Read();

        while (!isEmpty)
        {
            if (reader.NodeType == XmlNodeType.Element)
            {
                if (!checkItemName || (checkItemName && reader.LocalName == itemName))
                {
                    string name = reader["name"];
                    if (name != null && name != string.Empty)
                    {
                        // Deserialize requires the child's element name to match the root name
                        // XmlSerializer expects for TValue, and throws InvalidOperationException
                        // otherwise.
                        XmlSerializer serializer2 = new XmlSerializer(typeof(TValue));

                        TValue value = (TValue)serializer2.Deserialize(reader);
                        this.Add(name, value);
                    }
                    else if (reader.Read() == false)
                        break;
                }
                else if (reader.Read() == false)
                    break;
            }
            else if (reader.NodeType == XmlNodeType.EndElement)
            {
                reader.ReadEndElement();
                break;
            }
            else if (reader.Read() == false)
                break;
        }
    }

    /// <summary>
    /// Serializes each value with an empty namespace map so that no xmlns attributes are written.
    /// The key itself is not written, so an entry reads back under its key only if the serialized
    /// value carries a matching name attribute.
    /// </summary>
    public void WriteXml(XmlWriter writer)
    {
        XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
        ns.Add("", "");
        foreach (var kv in this)
        {
            XmlSerializer serializer2 = new XmlSerializer(typeof(TValue));
            serializer2.Serialize(writer, kv.Value, ns);
        }
    }
}

/// <summary>
/// 配置的字典
/// </summary>
[Serializable]
public class CibaXmlDictionary_Id_Item<TValue> : Dictionary<int, TValue>, IXmlSerializable
{
    protected bool checkItemName = false;
    protected string itemName = "Item";

    public XmlSchema GetSchema()
    {
        return null;
    }

    public void ReadXml(XmlReader reader)
    {
        bool isEmpty = reader.IsEmptyElement;
        reader.Read();

        while (!isEmpty)
        {
            if (reader.NodeType == XmlNodeType.Element)
            {
                if (!checkItemName || (checkItemName && reader.LocalName == itemName))
                {
                    // int.Parse throws when the id attribute is missing or not an integer. For ids
                    // of 0 or below no value is read, and the reader steps on with Read.
                    int id = int.Parse(reader["id"]);
                    if (id > 0)
                    {
                        XmlSerializer serializer2 = new XmlSerializer(typeof(TValue));

                        TValue value = (TValue)serializer2.Deserialize(reader);

                        // On a repeated id the first value stays and the later one is only logged;
                        // Deserialize has already consumed its element, so reading continues with
                        // the next child.
                        if (this.ContainsKey(id))
                        {
                            Debug.LogError("duplicated key :" + id);
                        }
                        else
                        {
                            this.Add(id, value);
                        }
                    }
                    else if (reader.Read() == false)
                        break;
                }
                else if (reader.Read() == false)
                    break;
            }
            else if (reader.NodeType == XmlNodeType.EndElement)
            {
                reader.ReadEndElement();
                break;
            }
            else if (reader.Read() == false)
                break;
        }
    }

    public void WriteXml(XmlWriter writer)
    {
        XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
        ns.Add("", "");
        foreach (var kv in this)
        {
            XmlSerializer serializer2 = new XmlSerializer(typeof(TValue));
            serializer2.Serialize(writer, kv.Value, ns);
        }
    }
}

/// <summary>
/// 配置的字典
/// </summary>
[Serializable]
[XmlRootAttribute("CibaXmlDictionary_ItemValue")]
public class CibaXmlDictionary_ItemValue :Dictionary<string,string>,IXmlSerializable
{
    [XmlTypeAttribute("Item")]
    class Item
    {
        [XmlAttribute]
        public string name = string.Empty;

        [XmlAttribute]
        public string value = string.Empty;
    }

    protected string itemName = "Item";

    public XmlSchema GetSchema()
    {
        return null;
    }
    /// <summary>
    /// Reads &lt;Item name="..." value="..."/&gt; children into name -&gt; value using their
    /// attributes only; a missing value attribute stores null. Elements not named itemName, and
    /// Items with no name, are stepped over with Read.
    /// </summary>
    public void ReadXml(XmlReader reader)
    {
        bool isEmpty = reader.IsEmptyElement;
        reader.Read();

        while (!isEmpty)
        {
            if (reader.NodeType == XmlNodeType.Element)
            {
                if (reader.LocalName == itemName)
                {
                    string name = reader["name"];
                    if (name != null && name != string.Empty)
                    {
                        string value = reader["value"];

                        this.Add(name, value);

                        if (reader.Read() == false)
                            break;
                    }
                    else if (reader.Read() == false)
                        break;
                }
                else if (reader.Read() == false)
                    break;
            }
            else if (reader.NodeType == XmlNodeType.EndElement)
            {
                reader.ReadEndElement();
                break;
            }
            else if (reader.Read() == false)
                break;
        }
    }

    /// <summary>
    /// Writes each pair as an &lt;Item&gt; element with name and value attributes, the shape
    /// ReadXml reads.
    /// </summary>
    public void WriteXml(XmlWriter writer)
    {
        foreach (var kv in this)
        {
            writer.WriteStartElement(itemName);
            writer.WriteAttributeString("name", kv.Key.ToString());
            writer.WriteAttributeString("value", kv.Value.ToString());
            writer.WriteEndElement();
        }
    }
}

/// <summary>
/// 配置的字典
/// </summary>
[Serializable]
[XmlRootAttribute("CibaXmlDictionary_ItemValueInt")]
public class CibaXmlDictionary_ItemValueInt : Dictionary<string, int>, IXmlSerializable
{
    [XmlTypeAttribute("Item")]
    class Item
    {
        [XmlAttribute]
        public string name = string.Empty;

        [XmlAttribute]
        public string value = string.Empty;
    }

    protected string itemName = "Item";

    public XmlSchema GetSchema()
    {
        return null;
    }
    public void ReadXml(XmlReader reader)
    {
        bool isEmpty = reader.IsEmptyElement;
        reader.Read();

        while (!isEmpty)
        {
            if (reader.NodeType == XmlNodeType.Element)
            {
                if (reader.LocalName == itemName)
                {
                    string name = reader["name"];
                    if (name != null && name != string.Empty)
                    {
                        // int.Parse throws when the value attribute is missing or not an integer,
                        // whereas the string variant stores null for a missing value.
                        int value = int.Parse(reader["value"]);

                        this.Add(name, value);

                        if (reader.Read() == false)
                            break;
                    }
                    else if (reader.Read() == false)
                        break;
                }
                else if (reader.Read() == false)
                    break;
            }
            else if (reader.NodeType == XmlNodeType.EndElement)
            {
                reader.ReadEndElement();
                break;
            }
            else if (reader.Read() == false)
                break;
        }
    }

    public void WriteXml(XmlWriter writer)
    {
        foreach (var kv in this)
        {
            writer.WriteStartElement(itemName);
            writer.WriteAttributeString("name", kv.Key.ToString());
            writer.WriteAttributeString("value", kv.Value.ToString());
            writer.WriteEndElement();
        }
    }
}

/// <summary>
/// 配置的字典
/// </summary>
[Serializable]
[XmlRootAttribute("CibaXmlDictionary_Value")]
public class CibaXmlDictionary_Value : Dictionary<string, string>, IXmlSerializable
{
   public XmlSchema GetSchema()
    {
        return null;
    }

    /// <summary>
    /// Takes each child's element name as the key and its value attribute as the value, so
    /// &lt;speed value="3"/&gt; adds 'speed' -&gt; '3'; a missing value attribute stores null.
    /// </summary>
    public void ReadXml(XmlReader reader)
    {
        bool isEmpty = reader.IsEmptyElement;
        reader.Read();

        while (!isEmpty)
        {
            if (reader.NodeType == XmlNodeType.Element)
            {
                string name = reader.LocalName;
                string value = reader.GetAttribute("value");
                this.Add(name, value);
                if (reader.Read() == false)
                    break;
            }
            else if (reader.NodeType == XmlNodeType.EndElement)
            {
                reader.ReadEndElement();
                break;
            }
            else if (reader.Read() == false)
                break;
        }
    }

    /// <summary>
    /// Writes each pair as &lt;key value="..."/&gt;, the shape ReadXml reads; every key has to be a
    /// valid XML element name.
    /// </summary>
    public void WriteXml(XmlWriter writer)
    {
        foreach (var k in this)
        {
            writer.WriteStartElement(k.Key);
            writer.WriteAttributeString("value", k.Value.ToString());
            writer.WriteEndElement();
        }
    }
}
