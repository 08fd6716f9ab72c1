/*
 * Holds five stat point values for a unit and turns them into bonuses using the per-stat gain
 * tables from InfoStatGain. Each gain lookup walks every stat and every gain item in it. Where an
 * item matches, its percent (and fix) is multiplied by that stat's points and added up, then
 * applied to a base value. StatPointGrowth works out the points from XML base and per-level
 * values, character part values and free points, and Apply writes a new StatPoint onto the unit.
 * Both classes also build localized display text.
 */
using UnityEngine;
using System.Xml;

public class StatPoint
{
    /// <summary>
    /// Size of every stat array; stat indices 0 to 4 are also the ids passed to InfoStatGain.Get.
    /// </summary>
    public const int statCount = 5;
    public const int Stat1 = 0;
    public const int Stat2 = 1;
    public const int Stat3 = 2;
    public const int Stat4 = 3;
    public const int Stat5 = 4;

    public int[] statPoints = new int[statCount];

    public StatPoint()
    {
    }

    /// <summary>
    /// Returns only the bonus, truncated toward zero, and 0 when the summed percent is not
    /// positive; fix values are ignored here. DamageType is tested as flags, but the else-if chain
    /// counts each item at most once. Example: AllAttack 2% with 3 points plus AttackKinetic 1%
    /// with 4 points, for kinetic damage, gives 10%; a base of 150 then returns 15.
    /// </summary>
    public int GetAttackGain(int baseValue, DamageType type)
    {
        float percent = 0f;

        for (int i = 0; i < statCount; i++)
        {
            var stat = InfoStatGain.Get(i);
            for (int j = 0; j < stat.items.Length; j++)
            {
                if (stat.items[j].type == StatGainType.AllAttack)
                {
                    percent += stat.items[j].percent * statPoints[i];
                }
                else if (stat.items[j].type == StatGainType.AttackKinetic && (type & DamageType.Kinetic) != 0)
                {
                    percent += stat.items[j].percent * statPoints[i];
                }
                else if (stat.items[j].type == StatGainType.AttackEnergy && (type & DamageType.Energy) != 0)
                {
                    percent += stat.items[j].percent * statPoints[i];
                }
                else if (stat.items[j].type == StatGainType.AttackExplosive && (type & DamageType.Explosive) != 0)
                {
                    percent += stat.items[j].percent * statPoints[i];
                }
                else if (stat.items[j].type == StatGainType.AttackParticle && (type & DamageType.Particle) != 0)
                {
                    percent += stat.items[j].percent * statPoints[i];
                }
                else if (stat.items[j].type == StatGainType.AttackQuantum && (type & DamageType.Quantum) != 0)
                {
                    percent += stat.items[j].percent * statPoints[i];
                }
            }
        }

        if (percent > 0f)
        {
            return (int)(baseValue * percent * 0.01f);
        }
        return 0;
    }

    /// <summary>
    /// Lists each gain of one stat for a single point, one line per item, showing only positive
    /// percent and fix parts.
    /// </summary>
    public string GetGainTextPerPoint(int id)
    {
        string str = string.Empty;
        var stat = InfoStatGain.Get(id);
        for (int i = 0; i < stat.items.Length; i++)
        {
            string type = CibaLocalization.GetCore("StatGain", stat.items[i].type.ToString());
            float percent = stat.items[i].percent;
            float fix = stat.items[i].fix;
            if (str != string.Empty)
                str += "\n";
            str += type;
            if (percent > 0f)
                str += $" +{AttributeValueFmt.F(percent)}%";
            if (fix > 0f)
                str += $" +{AttributeValueFmt.F(fix)}";
        }
        return str;
    }

    /// <summary>
    /// Same as the per-point text, but each value is multiplied by the points in that stat; the
    /// per-point signs decide which parts are shown.
    /// </summary>
    public string GetGainTextTotal(int id)
    {
        string str = string.Empty;
        var stat = InfoStatGain.Get(id);
        for (int i = 0; i < stat.items.Length; i++)
        {
            string type = CibaLocalization.GetCore("StatGain", stat.items[i].type.ToString());
            float percent = stat.items[i].percent * statPoints[id];
            float fix = stat.items[i].fix * statPoints[id];
            if (str != string.Empty)
                str += "\n";
            str += type;
            if (stat.items[i].percent > 0f)
                str += $" +{AttributeValueFmt.F(percent)}%";
            if (stat.items[i].fix > 0f)
                str += $" +{AttributeValueFmt.F(fix)}";
        }
        return str;
    }
    // 参数: 基础值; 
    public float GetGainFloat(float baseValue, StatGainType type)
    {
        float percent = 0f;
        float fix = 0;

        for (int i = 0; i < statCount; i++)
        {
            var stat = InfoStatGain.Get(i);
            for (int j = 0; j < stat.items.Length; j++)
            {
                if (stat.items[j].type == type)
                {
                    percent += stat.items[j].percent * statPoints[i];
                    fix += stat.items[j].fix * statPoints[i];
                }
            }
        }

        if (percent > 0f || fix > 0f)
        {
            return baseValue * percent * 0.01f + fix;
        }
        return 0f;
    }
    /// <summary>
    /// Raw summed percent for one gain type, with no base applied; 2% with 3 points gives 6.
    /// </summary>
    public float GetGainPercent(StatGainType type)
    {
        float percent = 0f;

        for (int i = 0; i < statCount; i++)
        {
            var stat = InfoStatGain.Get(i);
            for (int j = 0; j < stat.items.Length; j++)
            {
                if (stat.items[j].type == type)
                {
                    percent += stat.items[j].percent * statPoints[i];
                }
            }
        }
        return percent;
    }

    /// <summary>
    /// Same sum as GetGainFloat, with the result passed through AttributeValueFmt.I.
    /// </summary>
    public int GetGainInt(float baseValue, StatGainType type)
    {
        float percent = 0f;
        float fix = 0;

        for (int i = 0; i < statCount; i++)
        {
            var stat = InfoStatGain.Get(i);
            for (int j = 0; j < stat.items.Length; j++)
            {
                if (stat.items[j].type == type)
                {
                    percent += stat.items[j].percent * statPoints[i];
                    fix += stat.items[j].fix * statPoints[i];
                }
            }
        }

        if (percent > 0f || fix > 0f)
        {
            return AttributeValueFmt.I(baseValue * percent * 0.01f + fix);
        }
        return 0;
    }
}

/// <summary>
/// Total points per stat are baseStatPoints + charStatPoints + freeAddStatPoints. base0StatPoints
/// and levelUpStatPoints are kept from the XML only to derive baseStatPoints.
/// </summary>
public class StatPointGrowth
{
    public int totalFreePoint;
    public int[] base0StatPoints = new int[StatPoint.statCount];
    public int[] levelUpStatPoints = new int[StatPoint.statCount];
    public int[] baseStatPoints = new int[StatPoint.statCount];
    public int[] charStatPoints = new int[StatPoint.statCount];
    public int[] freeAddStatPoints = new int[StatPoint.statCount];
    /// <summary>
    /// totalFreePoint minus the points already assigned; it goes negative if more than the total
    /// has been assigned.
    /// </summary>
    public int freeLeft
    {
        get
        {
            int sum = 0;
            for (int i = 0; i < freeAddStatPoints.Length; i++)
            {
                sum += freeAddStatPoints[i];
            }
            return totalFreePoint - sum;
        }
    }
    public int freeUsed
    {
        get
        {
            int sum = 0;
            for (int i = 0; i < freeAddStatPoints.Length; i++)
            {
                sum += freeAddStatPoints[i];
            }
            return sum;
        }
    }

    /// <summary>
    /// Resets only the character points; base and free points stay.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < StatPoint.statCount; i++)
        {
            charStatPoints[i] = 0;
        }
    }

    /// <summary>
    /// Stat elements fill indices in document order, extra ones past five are skipped, missing
    /// attributes read as 0, and the last Free element wins. Example: base 10 and levelUp 2 at
    /// level 5 give 10 + 4×2 = 18; a Free levelUp of 3 at level 5 gives 12 free points, and level 1
    /// gives none.
    /// </summary>
    public void Load(XmlElement statPointNode, int level)
    {
        int sid = 0;
        int freeLvUp = 0;
        foreach (XmlElement node in statPointNode)
        {
            if (node.Name == "Stat")
            {
                if (sid >= StatPoint.statCount)
                    continue;
                base0StatPoints[sid] = CibaXmlUtils.ReadAttrInt(node, "base", 0);
                levelUpStatPoints[sid] = CibaXmlUtils.ReadAttrInt(node, "levelUp", 0);
                ++sid;
            }
            else if (node.Name == "Free")
            {
                freeLvUp = CibaXmlUtils.ReadAttrInt(node, "levelUp", 0);
            }
        }

        sid = 0;
        for (; sid < StatPoint.statCount; ++sid)
        {
            baseStatPoints[sid] = base0StatPoints[sid] + (level - 1) * levelUpStatPoints[sid];
        }
        totalFreePoint = freeLvUp * (level - 1);
    }

    /// <summary>
    /// Sets every character point to zero.
    /// </summary>
    public void LoadChar(Part part)
    {
        for (int i = 0; i < StatPoint.statCount; i++)
        {
            charStatPoints[i] = 0;
        }
    }

    public void LoadData(DataAssembleUnit dataAssembleUnit)
    {
        for (int i = 0; i < StatPoint.statCount; i++)
        {
            // Reads the first five spAdds entries, so the list needs at least that many.
            freeAddStatPoints[i] = dataAssembleUnit.spAdds[i].value;
        }
    }

    public void Apply(Unit unit)
    {
        // A new StatPoint replaces whatever the unit held before.
        unit.statPoint = new StatPoint();
        for (int i = 0; i < StatPoint.statCount; i++)
        {
            unit.statPoint.statPoints[i] = baseStatPoints[i] + charStatPoints[i] + freeAddStatPoints[i];
        }
    }

    public string ToValueText(int i)
    {
        // The total and the character part are passed separately so the formatter can mark the
        // added amount.
        return AttributeValueFmt.Int(baseStatPoints[i] + charStatPoints[i] + freeAddStatPoints[i], charStatPoints[i]);
    }
    public string ToValueAddText(int i)
    {
        return AttributeValueFmt.IntAddOnly(charStatPoints[i]);
    }
    public string ToInfoText(int i)
    {
        string text = string.Empty;
        text += $"{CibaLocalization.Get("StatPointMisc", "BaseValue")} {baseStatPoints[i]}\n";
        text += $"{CibaLocalization.Get("StatPointMisc", "FreeAddValue")} {freeAddStatPoints[i]}\n";
        if (charStatPoints[i] > 0)
            text += CibaLocalization.Get("StatPointMisc", "CharValue") + " " + AttributeValueFmt.Highlight(charStatPoints[i].ToString());
        // Trimming removes the trailing newline left when the character line is absent.
        return text.Trim('\n');
    }
}
