/*
 * Groups characteristic entries that share one remark key and renders them as Unity rich-text
 * lines wrapped in color tags. TitleTextString builds the block header and ToTextString builds one
 * line per entry. Keys starting with "Affix" take their color from the block or provider quality
 * and their text from the affix's localized prefix or suffix name. Other keys use the block
 * quality and a localized remark. CharacteristicsList.ToInfoText creates these blocks and sets
 * key, quality and providerQuality before adding entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CharInfoBlock
{
    /// <summary>
    /// Remark shared by every entry in the block. The loaders produce "Fix", "Quality" and "Affix."
    /// plus an affix id, and ToInfoText adds "Other" for entries from other providers.
    /// </summary>
    public string key;
    /// <summary>
    /// Quality of the entry that opened the block, or 0 for "Other" blocks. Values of 2 or more
    /// index Common.qualityColors, so they must be valid indexes there.
    /// </summary>
    public Int32 quality;
    /// <summary>
    /// Quality reported by the list's own provider, used as the color index for affix and "Fix"
    /// text.
    /// </summary>
    public int providerQuality;
    public List<Characteristic> chars = new List<Characteristic>();
    public CharInfoBlock()
    {
    }
    public Int32 count { get { return chars.Count; } }
    public void Sort()
    {
        // The comparison is negated, so the sort runs from highest quality to lowest: qualities 1,
        // 3, 2 become 3, 2, 1.
        chars.Sort((a, b) => { return -a.quality.CompareTo(b.quality); });
    }
    public string TitleTextString()
    {
        Color color;
        var text = string.Empty;

        if (key.StartsWith("Affix"))
        {
            // Block qualities of 4 and above use color entry 6 whatever the provider quality is.
            if (quality >= 4)
            {
                color = Common.qualityColors[6];
            }
            else
            {
                color = Common.qualityColors[providerQuality];
            }
            // Relies on the "Affix.<id>" form. A key that is exactly "Affix", with no dot, would
            // throw here.
            String affixName = key.Split('.')[1];
            InfoAffix ia = InfoAffix.Get(affixName);
            // When the affix is missing or inactive, text stays empty and the result is an empty
            // color tag.
            if (ia != null && ia.active)
            {
                if (ia.cate == InfoAffix.Category.Pre)
                    text = CibaLocalization.Format("CharRemark", "AffixPre", CibaLocalization.GetCore("Affix", ia.name));
                else if (ia.cate == InfoAffix.Category.Post)
                    text = CibaLocalization.Format("CharRemark", "AffixPost", CibaLocalization.GetCore("Affix", ia.name));

                // An affix quality of 4 or 5 overrides the color chosen above with entry 6.
                if(ia.quality == 4) {
                    color = Common.qualityColors[6];
                }

                if(ia.quality == 5) {
                    color = Common.qualityColors[6];
                }
            }
        }
        else
        {
            // Qualities 0 and 1, and negative values, use the normal color instead of a quality
            // color.
            if (quality <= 1)
            {
                color = Common.normalCharColor;
            }
            else
            {
                color = Common.qualityColors[quality];
            }
            text = CibaLocalization.Get("CharRemark", key);
        }
        return "<color=#" + color.ColorToHexStr() + ">" + text + "</color>";
    }
    public string ToTextString(int index)
    {
        Color color;
        
        // Throws when index is outside chars.
        var ch = chars[index];
        // Uses the same color choice as the title, except that "Fix" blocks use the provider's
        // quality.
        if (key.StartsWith("Affix")) {
            if(quality >= 4) {
                color = Common.qualityColors[6];
            }
            else {
                color = Common.qualityColors[providerQuality];
            }
        }
        else if (key.StartsWith("Fix")) color = Common.qualityColors[providerQuality];
        else if (quality <= 1) color = Common.normalCharColor;
        else color = Common.qualityColors[quality];
        string churlRemark = string.Empty;
        // Entries applied from another provider also name their source provider.
        if (key == "Other")
        {
            churlRemark = CibaLocalization.FormatCore("Char", ch.type.ToString(), CharTypeValueHelper.Format(ch));
            churlRemark += " [" + CibaLocalization.Get("CharScope", "From") + ch.provider.GetCharProviderName() + "]";
        }
        else
        {
            churlRemark = CibaLocalization.FormatCore("Char", ch.type.ToString(), CharTypeValueHelper.Format(ch));
            // Non-Self scopes get a scope label picked by the CharType range the type falls in.
            // Every bound is exclusive, so a type equal to a Min or Max marker gets no label.
            if(ch.scope != CharScope.Self) {
                if(ch.type > CharType.WeaponMin && ch.type < CharType.WeaponMax) {
                    // Weapon types below GlobalWeaponMax are labelled global, and the rest of the
                    // weapon range is labelled specified.
                    if(ch.type < CharType.GlobalWeaponMax)
                        churlRemark += " [" + CibaLocalization.Get("CharScope", "GlobalWeapon") + "]";
                    else
                        churlRemark += " [" + CibaLocalization.Get("CharScope", "SpecifiedWeapon") + "]";
                } else if(ch.type > CharType.MainFrameMin && ch.type < CharType.MainFrameMax)
                    churlRemark += " [" + CibaLocalization.Get("CharScope", "GlobalMainFrame") + "]";
                else if(ch.type > CharType.ShieldGenMin && ch.type < CharType.ShieldGenMax)
                    churlRemark += " [" + CibaLocalization.Get("CharScope", "GlobalShieldGen") + "]";
                else if(ch.type > CharType.ArmorMin && ch.type < CharType.ArmorMax)
                    churlRemark += " [" + CibaLocalization.Get("CharScope", "GlobalArmor") + "]";
                else if(ch.type > CharType.SkillMin && ch.type < CharType.SkillMax)
                {
                    // Only these three skill types count as global. Every other type in the skill
                    // range is labelled specified.
                    if ( ch.type == CharType.SkillLevelAdd || ch.type == CharType.SkillCooldownReducePercent || ch.type == CharType.SkillAttrAddPercent)
                        churlRemark += " [" + CibaLocalization.Get("CharScope", "GlobalSkill") + "]";
                    else
                        churlRemark += " [" + CibaLocalization.Get("CharScope", "SpecifiedSkill") + "]";
                }
                
            }
        }
        return "<color=#" + color.ColorToHexStr() + ">" + churlRemark + "</color>";
    }
}
