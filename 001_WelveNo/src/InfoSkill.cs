/*
 * Loads skill definitions from XML under Data/Info/Skill into a static table keyed by name, and
 * builds text showing how skills scale with unit summary attributes. Init must run before Get.
 * Each loaded entry gets its name set and its cooldowns normalized by Generic.Check, and a missing
 * AttrGain is filled from AttrLevelUp before the entry enters the table. GetSAGainText and
 * GetSAList read the gainUnitSummaryAttr entries together with attrGain and format each factor as
 * a percentage through Float.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("Skill")]
public class InfoSkill
{
    /// <summary>
    /// Targeting settings read from attributes of the Target element; any attribute left out keeps
    /// the default below.
    /// </summary>
    [XmlTypeAttribute("Target")]
    public class Target
    {
        [XmlAttribute] public SkillTargetType type = SkillTargetType.None;
        [XmlAttribute] public bool allowNoTargetCast = false;
        [XmlAttribute] public float castDistance = 0;
        [XmlAttribute] public float castRadius = 0;
        [XmlAttribute] public string finder = string.Empty;
    }
    
    [XmlTypeAttribute("Generic")]
    public class Generic
    {
        [XmlAttribute("class")] public string clazz = string.Empty;

        [XmlAttribute] public SkillCategory category;
        [XmlAttribute] public SkillMode mode = SkillMode.Passive;

        [XmlAttribute] public float cooldown = 0;
        [XmlAttribute] public float minCooldown = 0;
        [XmlAttribute] public float duration = 0;
        [XmlAttribute] public bool cancelable = false;
        [XmlAttribute] public bool breakable = true;
        [XmlAttribute] public bool checkTargetOnCasting = false;
        [XmlAttribute] public string exclusive = string.Empty;
        [XmlAttribute] public bool special = false;

        /// <summary>
        /// Normalizes cooldowns against the global limits in ConfigCommon. With cooldown 10,
        /// minCooldown unset and a max reduce limit of 0.4, minCooldown becomes 10 × 0.6 = 6; both
        /// values are then raised to SkillPublicCD if they are below it. A zero cooldown leaves
        /// both fields as they are, and a negative one sets both to zero.
        /// </summary>
        public void Check()
        {
            if (this.cooldown > 0)
            {
                if (this.minCooldown <= 0)
                {
                    this.minCooldown = this.cooldown *
                        (1.0f - ConfigCommon._.SkillCooldownPercentReduceMaxLimit);
                }

                // This also runs when minCooldown came from the XML, so no configured minimum
                // stays under the public cooldown.
                if (this.minCooldown < ConfigCommon._.SkillPublicCD)
                {
                    this.minCooldown = ConfigCommon._.SkillPublicCD;
                }

                if (this.cooldown < ConfigCommon._.SkillPublicCD)
                {
                    this.cooldown = ConfigCommon._.SkillPublicCD;
                }
            }
            else if (this.cooldown < 0)
            {
                this.cooldown = 0;
                this.minCooldown = 0;
            }
        }
    }
    
    /// <summary>
    /// One scaling rule: type names the unit summary attribute and factor is its multiplier. An
    /// empty name makes the rule apply to every key in attrGain.
    /// </summary>
    public class GainUnitSummaryAttr
    {
        [XmlAttribute] public UnitSummaryAttrType type;
        [XmlAttribute] public string name = string.Empty;
        [XmlAttribute] public float factor = 1.0f;
    }

    /// <summary>
    /// True when the AttrLevelUp element supplied at least one value.
    /// </summary>
    [XmlIgnore] public bool canLevelUp
    {
        get
        {
            return this.attrLevelUp.Count > 0;
        }
    }
    /// <summary>
    /// When AttrGain is absent, Init makes it the same object as attrLevelUp, so this then matches
    /// canLevelUp.
    /// </summary>
    [XmlIgnore] public bool canAttrGain { get { return this.attrGain.Count > 0; } }

    /// <summary>
    /// Set from the data file name by Init, not read from XML.
    /// </summary>
    [XmlIgnore] public string name;

    [XmlElement("Target")] public Target target = new Target();
    [XmlElement("Generic")] public Generic generic = new Generic();

    [XmlElement("Info")] public Param info = new Param();
    [XmlElement("AttrBase")] public Param attrBase = new Param();
    /// <summary>
    /// Has no default value; Init replaces a missing element with attrLevelUp.
    /// </summary>
    [XmlElement("AttrGain")] public Param attrGain;
    [XmlElement("AttrLevelUp")] public Param attrLevelUp = new Param();
    /// <summary>
    /// Null when there are no GainUnitSummaryAttr elements; both text builders then return an empty
    /// string.
    /// </summary>
    [XmlElement("GainUnitSummaryAttr")] public GainUnitSummaryAttr[] gainUnitSummaryAttr;
    [XmlElement("UseEffect")] public InfoUseEffect infoUseEffect = new InfoUseEffect();
    [XmlElement("UseAnim")] public InfoUseAnim infoUseAnim = new InfoUseAnim();
    [XmlElement("EffectList")] public InfoEffectList infoEffectList = new InfoEffectList();


    private static string[] partPaths = { "Boss", "Simple", "Part", "Base", "Common" };
    private static Dictionary<string, InfoSkill> _dict;
    /// <summary>
    /// Rebuilds the table from scratch on each call. A failure inside one entry, including a
    /// duplicate name rejected by Dictionary.Add, is logged and only that entry is skipped. A
    /// failure of the load itself, or a table that ends up empty, returns false.
    /// </summary>
    public static bool Init()
    {
        InfoSkill._dict = new Dictionary<string, InfoSkill>();

        try
        {
            string path = "Data/Info/Skill";

            CibaResourceManager.instance.LoadAllXmlData<InfoSkill>(path, (name, info) =>
            {
                try
                {
                    info.name = name;
                    info.generic.Check();
                    if (null == info.attrGain)
                    {
                        // Same object, so later reads of attrGain see the level-up values.
                        info.attrGain = info.attrLevelUp;
                    }
                    InfoSkill._dict.Add(name, info);
                }
                catch (Exception e)
                {
                    Debug.LogError("Info/Skill/" + name + " has some error: " + e.Message);
                }
            });

        }
        catch (Exception e)
        {
            CibaLog.Error("InfoSkill Init fail: " + e.Message, e.StackTrace);
            return false;
        }

        if (null == InfoSkill._dict || InfoSkill._dict.Count == 0)
        {
            CibaLog.Error("InfoSkill Init fail(null)");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Throws if called before Init has created the table; an unknown name logs an error and
    /// returns null.
    /// </summary>
    public static InfoSkill Get(string name)
    {
        InfoSkill info;
        if (!_dict.TryGetValue(name, out info))
        {
            Debug.LogError("Get skill info fail: " + name);
            return null;
        }

        return info;
    }


    /// <summary>
    /// Converts a fraction to a percent string rounded to four decimals: 0.25 gives "25%", and 1.5
    /// gives "150%".
    /// </summary>
    public static string Float(float v)
    {
        return string.Format("{0}%", Math.Round(v * 100, 4));
    }

    /// <summary>
    /// Builds a title line, then one formula line per gain. Each line fills the localized formula
    /// with the attribute text, the highlighted summary type text and the percent factor.
    /// isAssemblyUnit picks which localization table names the summary types.
    /// </summary>
    public string GetSAGainText(bool isAssemblyUnit)
    {
        string text = string.Empty;
        if (this.gainUnitSummaryAttr == null)
        {
            return text;
        }

        text = CibaLocalization.Get("SkillText", "SAGainTitle");

        string formula = CibaLocalization.Get("SkillText", "SAGainFormula");
        var typeTextPath = isAssemblyUnit ? "UnitSummaryAttr" : "UnitSummaryAttr_Simple";
        for (int i = 0; i < this.gainUnitSummaryAttr.Length; i++)
        {
            var gain = this.gainUnitSummaryAttr[i];
            // An unnamed gain expands into one line for every attrGain key, so two keys and one
            // unnamed gain add two lines.
            if (gain.name == string.Empty)
            {
                foreach (var key in this.attrGain.Keys)
                {
                    string attrText = CibaLocalization.GetCore("SkillAttr", key);
                    string typeText = AttributeValueFmt.Highlight2(CibaLocalization.GetCore(typeTextPath,
                                                                   gain.type.ToString()));
                    string factor = InfoSkill.Float(gain.factor);
                    text += "\n" + string.Format(formula, attrText, typeText, factor);
                }
            }
            else
            {
                string attrText = CibaLocalization.GetCore("SkillAttr", gain.name);
                string typeText = AttributeValueFmt.Highlight2(CibaLocalization.GetCore(typeTextPath, gain.type.ToString()));
                string factor = InfoSkill.Float(gain.factor);
                text += "\n" + string.Format(formula, attrText, typeText, factor);
            }
        }
        return text;
    }

    /// <summary>
    /// Lists the gains that affect attrName as "type x percent" terms joined by "+"; two matching
    /// gains of 0.5 and 0.25 give "TypeAx50%+TypeBx25%". Returns an empty string if nothing
    /// matches.
    /// </summary>
    public string GetSAList(Unit unit, string attrName)
    {
        string text = string.Empty;
        if (this.gainUnitSummaryAttr == null)
        {
            return text;
        }

        var typeTextPath = unit.isAssemblyUnit ? "UnitSummaryAttr" : "UnitSummaryAttr_Simple";
        for (int i = 0; i < this.gainUnitSummaryAttr.Length; i++)
        {
            var gain = this.gainUnitSummaryAttr[i];
            if (gain.name == string.Empty)
            {
                // An unnamed gain matches whenever attrName is one of the attrGain keys, and its
                // type text is not highlighted, unlike in the named case.
                if (this.attrGain.ContainsKey(attrName))
                {
                    string newText = CibaLocalization.GetCore(typeTextPath, gain.type.ToString()) + "x" + InfoSkill.Float(gain.factor);
                    if (text != string.Empty)
                    {
                        text += "+";
                    }
                    text += newText;
                }
            }
            else
            {
                if (attrName == gain.name)
                {
                    string newText = AttributeValueFmt.Highlight2(
                                      CibaLocalization.GetCore(typeTextPath,
                                      gain.type.ToString()));

                    newText += "x" + InfoSkill.Float(gain.factor);
                    if (text != string.Empty)
                    {
                        text += "+";
                    }
                    text += newText;
                }
            }
        }

        return text;
    }
}
