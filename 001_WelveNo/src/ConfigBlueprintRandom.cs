/*
 * Gives reward counts for each quality, scaled by character level. Each SRange holds base bounds
 * at level 0 and bounds at level 100, interpolates between them for the given level, picks a
 * random value and rounds it down to a multiple of align. The static RandomGet_RewardCount helpers
 * index the loaded table by quality.
 */
using System.Xml.Serialization;
using UnityEngine;
using System;

[XmlRoot("BlueprintRandom")]
public class ConfigBlueprintRandom
{
    [XmlArrayItem("Quality")]
    public SRange[] RewardCount;


    /// <summary>
    /// 最小最大，第一级经验最小最大，最大级经验最小最大
    /// </summary>
    public struct SRange
    {
        /// <summary>
        /// XML attributes; align of 0 or less means results are not rounded.
        /// </summary>
        [XmlAttribute]
        public int min, max, clevelMinExp, clevelMaxExp, align;
        private int _Align(int v)
        {
            // Integer division rounds toward zero: with align 5, 37 becomes 35.
            if (align > 0)
                return (v / align) * align;
            return v;
        }

        public int Get(int clevel)
        {
            // Level is limited to 0..200, so t runs from 0 to 2. LerpUnclamped goes past the
            // level-100 bounds: with min 10 and clevelMinExp 20, level 150 gives 25.
            clevel = Mathf.Clamp(clevel, 0, 200);
            float t = clevel / 100f;
            int newMin = (int)Mathf.LerpUnclamped(min, clevelMinExp, t);
            int newMax = (int)Mathf.LerpUnclamped(max, clevelMaxExp, t);

            int result = CibaRandom.Range(newMin, newMax + 1);
            return _Align(result);
        }
        /// <summary>
        /// The min and max parameters hide the fields, so the caller's bounds replace the
        /// configured base range while the level-100 bounds still come from config.
        /// </summary>
        public int Get(int clevel, int min, int max)
        {
            clevel = Mathf.Clamp(clevel, 0, 200);
            float t = clevel / 100f;
            int newMin = (int)Mathf.LerpUnclamped(min, clevelMinExp, t);
            int newMax = (int)Mathf.LerpUnclamped(max, clevelMaxExp, t);

            int result = CibaRandom.Range(newMin, newMax + 1);
            return _Align(result);
        }
    }

    public static ConfigBlueprintRandom _;
    public static bool Init()
    {
        try
        {
            _ = CibaResourceManager.instance.LoadXmlData<ConfigBlueprintRandom>("Data/Config", "BlueprintRandom", true);
        }
        catch (Exception e)
        {
            CibaLog.Error("ConfigBlueprintRandom Init fail: " + e.Message, e.StackTrace, null);
            return false;
        }
        if (_ == null)
        {
            CibaLog.Error("ConfigBlueprintRandom Init fail(null)", null);
            return false;
        }
        return true;
    }

    public static int RandomGet_RewardCount(int quality,int cLevel)
    {
        // Quality indexes RewardCount directly; a quality with no entry throws.
        return _.RewardCount[quality].Get(cLevel);
    }
    public static int RandomGet_RewardCount(int quality, int cLevel,int min,int max)
    {
        return _.RewardCount[quality].Get(cLevel, min, max);
    }
}
