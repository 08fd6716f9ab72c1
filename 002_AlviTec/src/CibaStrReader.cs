/*
 * Converts configuration text into enums, flag combinations, ints, bools, floats, string arrays
 * and dates. Each reader returns the caller's default when the text is null or empty. Apart from
 * ReadDateTime, any other text that fails to parse throws the exception of the underlying Parse
 * call.
 */
using UnityEngine;
using System;

/// <summary>
/// 全字符串策略
/// 让字符串类型可以自由转化成全局类型
/// 可以：foreach ge id list的循环方式，节省掉一次数据结构转化
/// 读取excl和static data中的数据类型
/// </summary>
public class CibaStrReader
{
    public static T ReadEnum<T>(string f, T defaultValue = default(T))
    {
        if (f != null && f != string.Empty)
        {
            return (T)System.Enum.Parse(typeof(T), f);
        }
        return defaultValue;
    }

    /// <summary>
    /// ORs together the values named in a "|"-separated list; with A=1 and B=4, "A|B" gives 5. Text
    /// that is only whitespace returns the default.
    /// </summary>
    public static T ReadEnumCombin<T>(string f, T defaultValue = default(T))
    {
        if (f != null && f != string.Empty)
        {
            string f1 = f.Trim();
            if (f1 == string.Empty)
            {
                return defaultValue;
            }
            string[] ss = f1.Split('|');
            int i = 0;
            for (int j = 0; j < ss.Length; j++)
            {
                T oneEnum = (T)System.Enum.Parse(typeof(T), ss[j]);
                int ssHaveTween = System.Convert.ToInt32(oneEnum);
                i = i | ssHaveTween;
            }
            T ci = (T)System.Enum.ToObject(typeof(T), i);
            return ci;
        }
        return defaultValue;
    }
    public static int ReadInt(string f, int defaultValue = 0)
    {
        if (f != null && f != string.Empty)
        {
            return int.Parse(f);
        }
        return defaultValue;
    }
    public static bool ReadBool(string f, bool defaultValue = false)
    {
        if (f != null && f != string.Empty)
        {
            // Only these exact spellings are recognised. Anything else is parsed as an int, and a
            // value above zero means true: "2" gives true, "-1" gives false, and "TRUE" throws.
            if (f == "true" || f == "True" || f == "yes" || f == "on" || f == "1")
            {
                return true;
            }
            else if (f == "false" || f == "False" || f == "no" || f == "off" || f == "0")
            {
                return false;
            }
            else
            {
                return int.Parse(f) > 0;
            }
        }
        return defaultValue;
    }
    public static float ReadFloat(string f, float defaultValue = 0)
    {
        if (f != null && f != string.Empty)
        {
            // float.Parse uses the invariant culture's number format.
            return float.Parse(f, System.Globalization.CultureInfo.InvariantCulture);
        }
        return defaultValue;
    }
    public static string[] ReadStrList(string f, char split = ',', string[] defaultValue = null)
    {
        if (f != null && f != string.Empty)
        {
            // Empty entries are kept, so "a,,b" gives three items, the middle one empty.
            return f.Split(split);
        }
        return defaultValue;
    }
    public static DateTime ReadDateTime(string str, DateTime defaultValue)
    {
        DateTime dateTime;
        // Uses TryParse, so null or bad text falls back to the default instead of throwing.
        if (!DateTime.TryParse(str, out dateTime))
        {
            return defaultValue;
        }
        return dateTime;
    }
}
