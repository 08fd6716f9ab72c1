/*
 * Decides whether each characteristic type is shown and scaled as an integer or a float, and
 * formats values to match. The lookup table is built lazily on first use and lists only integer
 * types. Any type missing from it is handled as Float.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

internal class CharTypeValueHelper
{
    /// <summary>
    /// Holds only Int entries; a missing key means Float.
    /// </summary>
    private static Dictionary<CharType, CharValueType> dict;

    private static void _Init()
    {
        // Prevents a second fill, which would make Dictionary.Add throw on the duplicate keys.
        if (dict != null)
        {
            return;
        }

        dict = new Dictionary<CharType, CharValueType>();
        dict.Add(CharType.HpAdd, CharValueType.Int);
        dict.Add(CharType.DefenceAdd, CharValueType.Int);
        dict.Add(CharType.MoveSpeedAdd, CharValueType.Int);
        dict.Add(CharType.PowerSupplyAdd, CharValueType.Int);
        dict.Add(CharType.WeaponAttackAdd, CharValueType.Int);
        dict.Add(CharType.WeaponAttackCountAdd, CharValueType.Int);
        dict.Add(CharType.WeaponHeavyAttackAdd, CharValueType.Int);
        dict.Add(CharType.WeaponLightAttackAdd, CharValueType.Int);
        dict.Add(CharType.ArmorAdd, CharValueType.Int);
        dict.Add(CharType.ArmorHpAdd, CharValueType.Int);
        dict.Add(CharType.ShieldHpAdd, CharValueType.Int);
        dict.Add(CharType.ShieldDefenceAdd, CharValueType.Int);
        dict.Add(CharType.SkillLevelAdd, CharValueType.Int);
        dict.Add(CharType.SkillDamageLevelAdd, CharValueType.Int);
        dict.Add(CharType.SkillSupportLevelAdd, CharValueType.Int);
        dict.Add(CharType.SkillModifyLevelAdd, CharValueType.Int);
        dict.Add(CharType.SkillAttackEffectLevelAdd, CharValueType.Int);
        dict.Add(CharType.CommonLevelAdd, CharValueType.Int);
    }

    /// <summary>
    /// Multiplies the value by the factor and rounds by value type. Int types use Mathf.RoundToInt
    /// (10 × 1.26 = 12.6 → 13). Float types keep one decimal (2 × 1.23 = 2.46 → 2.5).
    /// </summary>
    public static float Factor(CharType type, float value, float factor)
    {
        if (dict == null)
        {
            _Init();
        }

        CharValueType valueType = CharValueType.Float;
        if (dict.ContainsKey(type))
        {
            valueType = dict[type];
        }

        switch (valueType)
        {
            case CharValueType.Float:
                return (float)Math.Round((double)(value * factor), 1);
            case CharValueType.Int:
                return Mathf.RoundToInt(value * factor);
            default:
                // Reached only for a CharValueType other than Int or Float, which gets the
                // unrounded product.
                return value * factor;
        }
    }

    /// <summary>
    /// Reads valueFloat or valueInt, so the characteristic's provider must be set; its level, star
    /// and potential affect the text.
    /// </summary>
    public static string Format(Characteristic c)
    {
        if (dict == null)
        {
            _Init();
        }

        CharValueType valueType = CharValueType.Float;
        if (dict.ContainsKey(c.type))
        {
            valueType = dict[c.type];
        }

        switch (valueType)
        {
            case CharValueType.Float:
                return AttributeValueFmt.Float(c.valueFloat);
            case CharValueType.Int:
                return AttributeValueFmt.Int(c.valueInt);
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Formats a raw value with the same Int or Float choice, without going through any provider.
    /// </summary>
    public static string Format(CharType type, float value)
    {
        if (dict == null)
        {
            _Init();
        }

        CharValueType valueType = CharValueType.Float;
        if (dict.ContainsKey(type))
        {
            valueType = dict[type];
        }

        switch (valueType)
        {
            case CharValueType.Float:
                return AttributeValueFmt.Float(value);
            case CharValueType.Int:
                return AttributeValueFmt.Int(value);
            default:
                return string.Empty;
        }
    }
}
