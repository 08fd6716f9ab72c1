/*
 * Gathers a part's shield stats and writes them onto a live Shield component. ShieldSubInfo reads
 * base hp, defence and regeneration from a part's base and level-up XML. ShieldMainInfo takes
 * those in through Add, folds in the part's characteristics through LoadChar, and then Apply sums
 * everything and writes it to the Shield. Radii and offsets are read from XML separately and are
 * copied to the Shield even while the shield is disabled. ShieldEnable must run before Apply for
 * the stats to reach the Shield, and Clear resets the flag and the three attributes before a
 * rebuild.
 */
using System.Xml;
using UnityEngine;

public class ShieldMainInfo
{
    public float shieldRadiusX;
    public float shieldRadiusY;
    public float shieldOffsetX;
    public float shieldOffsetY;

    public PartAttributeInt shieldHp = new PartAttributeInt("shieldHp", "ShieldHp");
    public PartAttributeInt shieldDefence = new PartAttributeInt("shieldDefence", "ShieldDefence");
    public PartAttributeInt shieldRps = new PartAttributeInt("shieldRps", "ShieldRps");
    /// <summary>
    /// Per-damage-type defences, filled by LoadChar through LoadShield; they reach the Shield's
    /// resistanceList only when the shield is enabled.
    /// </summary>
    public ResistanceListInfo resistanceListInfo = new ResistanceListInfo();
    /// <summary>
    /// Stays false until ShieldEnable is called, and Clear sets it back to false; while false,
    /// Apply writes zero stats to the Shield.
    /// </summary>
    public bool shieldEnable = false;
    float sizeScale = 1.0f;



    /// <summary>
    /// A radius left at zero here is filled in later by Shield.Init, either from the other radius
    /// or from the unit's bound radius.
    /// </summary>
    public void LoadInfo(XmlElement e)
    {
        shieldRadiusX = VSUtils.ReadAttrFloat(e, "shieldRadiusX");
        shieldRadiusY = VSUtils.ReadAttrFloat(e, "shieldRadiusY");
        shieldOffsetX = VSUtils.ReadAttrFloat(e, "shieldOffsetX");
        shieldOffsetY = VSUtils.ReadAttrFloat(e, "shieldOffsetY");
    }

    public void LoadInfoForSimpleUnit(XmlElement mf)
    {
        shieldRadiusX = VSUtils.ReadAttrFloat(mf, "shieldRadiusX");
        shieldRadiusY = VSUtils.ReadAttrFloat(mf, "shieldRadiusY");
        shieldOffsetX = VSUtils.ReadAttrFloat(mf, "shieldOffsetX");
        shieldOffsetY = VSUtils.ReadAttrFloat(mf, "shieldOffsetY");
    }


    public void Apply(Shield shield, Unit unit, float genericLevel)
    {
        // Stat points are added only when the unit has a statPoint object; otherwise the totals
        // come from base, sub and characteristics alone.
        if (unit != null && unit.statPoint != null)
        {
            shieldHp.LoadSp(unit,StatGainType.ShieldHp);
            shieldDefence.LoadSp(unit, StatGainType.ShieldDefence);
        }
        shieldHp.SumChar();
        shieldDefence.SumChar();
        // The rps sum takes the finished hp total as an argument, so hp has to be summed before
        // rps.
        shieldRps.SumChar(shieldHp.total);
        if (shield != null)
        {
            // A disabled shield gets hp 0, which makes Shield.Init and Recalc hide its GameObject.
            if (!shieldEnable)
            {
                shield.hp = 0;
                shield.defence = 0;
                shield.rps = 0;
                shield.genericLevel = 0;
            }
            else
            {
                shield.hp = shieldHp.total;
                shield.defence = shieldDefence.total;
                shield.rps = shieldRps.total;
                shield.genericLevel = genericLevel;
                resistanceListInfo.Apply(shield.resistanceList);
            }
            // Geometry is copied whether or not the shield is enabled.
            shield.shieldRadiusX = shieldRadiusX;
            shield.shieldRadiusY = shieldRadiusY;
            shield.shieldOffsetX = shieldOffsetX;
            shield.shieldOffsetY = shieldOffsetY;
        }
    }

    public void ShieldEnable()
    {
        shieldEnable = true;
    }

    /// <summary>
    /// The main part's values replace the base, and every other part adds its base to sub. For
    /// example, a main hp of 100 plus extra parts of 20 and 30 gives base 100 and sub 50.
    /// </summary>
    public void Add(ShieldSubInfo other, bool isMain = false)
    {
        if (isMain)
        {
            shieldHp.CopyBaseFrom(other.shieldHp);
            shieldDefence.CopyBaseFrom(other.shieldDefence);
            shieldRps.CopyBaseFrom(other.shieldRps);
        }
        else
        {
            shieldHp.sub += other.shieldHp.base_;
            shieldDefence.sub += other.shieldDefence.base_;
            shieldRps.sub += other.shieldRps.base_;
        }
    }
    public void LoadChar(Part part)
    {
        if (part != null)
        {
            shieldHp.LoadChar(part, CharType.ShieldHpAdd, CharType.ShieldHpAddPercent);
            shieldDefence.LoadChar(part, CharType.ShieldDefenceAdd, CharType.ShieldDefenceAddPercent);
            // For rps, CharType.None fills the percent slot, and a max-percent characteristic is
            // passed as the third type.
            shieldRps.LoadChar(part, CharType.ShieldRpsAdd, CharType.None, CharType.ShieldRpsAddMaxPercent);
            resistanceListInfo.LoadShield(part);
        }
    }
    public void Clear()
    {
        shieldEnable = false;
        shieldHp.Clear();
        shieldDefence.Clear();
        shieldRps.Clear();
    }
    /// <summary>
    /// The shield defence-type entry and the resistances are always listed. Hp and defence appear
    /// as main attributes, and rps as an ordinary one, only when their totals are positive.
    /// </summary>
    public void ToInfoText(PartInfoCollector pi)
    {
        PartAttributeTextIcon dt = new PartAttributeTextIcon("DefenceType");
        dt.type = "DefenceType";
        dt.key = DefenceType.Shield.ToString();
        pi.Add(dt);

        resistanceListInfo.ToInfoText(pi);

        if (shieldHp.total > 0)
        {
            pi.AddMainAttr(shieldHp);
        }
        if (shieldDefence.total > 0)
        {
            pi.AddMainAttr(shieldDefence);
        }
        if (shieldRps.total > 0)
        {
            pi.Add(shieldRps);
        }
    }

    public string ToHpText()
    {
        return shieldHp.ToTextString();
    }

    public string ToDefenceText()
    {
        return shieldDefence.ToTextString();
    }

    public string ToRpsText()
    {
        return shieldRps.ToTextString();
    }
}

public class ShieldSubInfo
{
    public PartAttributeInt shieldHp = new PartAttributeInt("shieldHp", "ShieldHp");
    public PartAttributeInt shieldDefence = new PartAttributeInt("shieldDefence", "ShieldDefence");
    public PartAttributeInt shieldRps = new PartAttributeInt("shieldRps", "ShieldRps");

    public void Load(XmlElement e_base, XmlElement e_levelup, Part part)
    {
        shieldHp.LoadBase(part, e_base, e_levelup);
        shieldDefence.LoadBase(part, e_base, e_levelup);
        shieldRps.LoadBase(part, e_base, e_levelup);
    }

    /// <summary>
    /// Lists only the attributes whose base value from this part is positive.
    /// </summary>
    public void ToInfoText(PartInfoCollector pi)
    {
        if (shieldHp.base_ > 0)
        {
            pi.Add(shieldHp);
        }
        if (shieldDefence.base_ > 0)
        {
            pi.Add(shieldDefence);
        }
        if (shieldRps.base_ > 0)
        {
            pi.Add(shieldRps);
        }
    }
}
