/*
 * Holds a skill's numeric attributes. Load turns the config strings into floats and builds the
 * final attr table, while the other dictionaries record each source's share. Load works in a fixed
 * order: base values, then a duration override, then level growth, then per-key gains from
 * leftover power, stat points and the part percentage, and finally bonuses from the unit's summary
 * attributes. Get reads the final table with a caller-given default; the other getters read one
 * source and return 0 when the key is absent.
 */
using System;
using System.Collections.Generic;

public class SkillAttr
{
    /// <summary>
    /// 配置静态。
    /// </summary>
    public Param info;

    /// <summary>
    /// 最终结算。
    /// </summary>
    public Dictionary<String, Single> attr = new Dictionary<string, Single>();

    /// <summary>
    /// 来自于配置的技能基础数值
    /// </summary>
    public Dictionary<String, Single> attrBase = new Dictionary<string, Single>();

    /// <summary>
    /// 角色技能数值加成
    /// </summary>
    public Dictionary<String, Single> attrSP = new Dictionary<string, Single>();

    /// <summary>
    /// 模块增加技能数值
    /// </summary>
    public Dictionary<String, Single> attrChar = new Dictionary<string, Single>();

    /// <summary>
    /// 因额外能量加成技能的数值
    /// </summary>
    public Dictionary<String, Single> attrPowerLeft = new Dictionary<string, Single>();

    /// <summary>
    /// 角色总属性提供的技能数值
    /// </summary>
    public Dictionary<String, Single> attrSA = new Dictionary<string, Single>();

    public SkillAttr() { }

    /// <summary>
    /// 获取技能属性
    /// </summary>
    /// <param name="name"></param>
    /// <returns>如果属性不存在，返回默认值</returns>
    public Single Get(String name, float defaultValue = 0.0f)
    {
        // Missing keys return defaultValue, which lets callers such as _LoadAttr keep an earlier
        // value.
        float v = 0.0f;
        if (attr.TryGetValue(name, out v) == false) { return defaultValue; }

        return v;
    }

    /// <summary>
    /// 获取技能基础属性
    /// </summary>
    /// <param name="name"></param>
    /// <returns>如果属性不存在，返回0</returns>
    public Single GetBase(String name)
    {
        if(attrBase.ContainsKey(name)) { return attrBase[name]; }
        return 0.0f;
    }

    /// <summary>
    /// 获取模块附加技能属性
    /// </summary>
    /// <param name="name"></param>
    /// <returns>如果属性不存在，返回0</returns>
    public Single GetChar(String name)
    {
        if (attrChar.ContainsKey(name)) { return attrChar[name]; }
        return 0.0f;
    }

    /// <summary>
    /// 获取角色附加技能属性
    /// </summary>
    /// <param name="name"></param>
    /// <returns>如果属性不存在，返回0</returns>
    public Single GetSP(String name)
    {
        if (attrSP.ContainsKey(name)) { return attrSP[name]; }
        return 0.0f;
    }

    /// <summary>
    /// 获取角色属性提供的技能属性
    /// </summary>
    /// <param name="name"></param>
    /// <returns>如果属性不存在，返回0</returns>
    public Single GetSA(String name)
    {
        if (attrSA.ContainsKey(name)) { return attrSA[name]; }
        return 0.0f;
    }

    /// <summary>
    /// 获取额外能量的技能属性
    /// </summary>
    /// <param name="name"></param>
    /// <returns>如果属性不存在，返回0</returns>
    public Single GetPowerLeft(String name)
    {
        if (attrPowerLeft.ContainsKey(name)) { return attrPowerLeft[name]; }
        return 0.0f;
    }

    /// <summary>
    /// 载入技能配置到属性中
    /// </summary>
    /// <param name="infoSkill"></param>
    /// <param name="level"></param>
    /// <param name="attrAddPercentChar"></param>
    public void Load(InfoSkill infoSkill, Int32 level, Int32 star, float attrAddPercentChar, 
        float baseDuration, Unit unit)
    {
        // Clearing first makes a reload replace earlier values instead of adding to them. The Add
        // calls below would throw on a key still present.
        Clear();
        this.info = infoSkill.info;

        // 加载基础数值
        foreach (var pair in infoSkill.attrBase)
        {
            // Single.Parse throws on text that is not a number, which aborts the load.
            float value = Single.Parse(pair.Value);

            attrBase.Add(pair.Key, value);
            attr.Add(pair.Key, value);
        }

        // 设置时间.优先级最高
        if (baseDuration > 0)
        {
            // Overrides any configured duration. Because this runs before level growth, a duration
            // that is also a base key still gets its growth added on top.
            if (attr.ContainsKey("duration"))
            {
                attr["duration"] = baseDuration;
            }
            else
            {
                attr.Add("duration", baseDuration);
            }
        }

        // 载入等级提高的数值.
        foreach (var pair in infoSkill.attrLevelUp)
        {
            float rate = Single.Parse(pair.Value);

            // Growth applies only to keys that have a base value. The amount comes from
            // ConfigPartGrowth and is added to both the base and the final value, so the later
            // gains use the grown base.
            if (attrBase.ContainsKey(pair.Key))
            {
                float val = ConfigPartGrowth.GetSkillUp(level, star, rate);
                attrBase[pair.Key] += val;
                attr[pair.Key] += val;
            }
        }

        // 载入增益数值和百分比加成
        foreach (var pair in infoSkill.attrGain)
        {
            // 检查是否可以增益			
            if (attrBase.ContainsKey(pair.Key) == false) { continue; }

            String key = pair.Key;
            float baseValue = attrBase[key];

            // 根据剩余的能量增加加成(2017.08.10)
            float gain = 0;
            if (unit != null && unit.isAssemblyUnit)
            {
                float powerLeft = ((AssembleUnit)unit).leftPower;
                if (powerLeft > 0)
                {
                    // Example: 20 power left, a base of 50 and a config factor of 0.5 give 20 ×
                    // 0.01 × 50 × 0.5 = 5 added.
                    gain = powerLeft * 0.01f * baseValue * (float)ConfigPartGrowth.@_.SkillAttrAddPercentByPowerLeft;
                    attr[key] += gain;
                    attrPowerLeft.Add(key, gain);
                }
            }

            // 药剂值提供的加成
            if (unit != null && unit.statPoint != null)
            {
                // The stat points derive the gain from the base value. The gain is added to the
                // final value and recorded in attrSP.
                gain = unit.statPoint.GetGainFloat(baseValue, StatGainType.SkillAttr);
                attr[key] += gain;
                attrSP.Add(key, gain);
            }

            // 模块提供的加成
            if (attrAddPercentChar > 0.0f)
            {
                // A percentage of the base: 15 with a base of 200 adds 30.
                gain = attrAddPercentChar * 0.01f * baseValue;
                attr[key] += gain;
                attrChar.Add(key, gain);
            }
        }

        // 加载额外角色属性加成属性. 通过 summaryAttr来计算.RequestUpdate
        if (unit == null) { return; }

        // Reached only when there is a unit. Each entry scales one of the unit's summary
        // attributes by its factor, without using the base value. An entry with an empty name adds
        // the same gain to every gain key that has a base value, while a named entry touches only
        // that key. Gains from several entries add up in attrSA.
        if (infoSkill.gainUnitSummaryAttr != null)
        {
            for (int i = 0; i < infoSkill.gainUnitSummaryAttr.Length; i++)
            {
                InfoSkill.GainUnitSummaryAttr gainUnitSummaryAttr = infoSkill.gainUnitSummaryAttr[i];

                // 增加所有技能属性.
                if (gainUnitSummaryAttr.name == String.Empty)
                {
                    foreach (var pair in infoSkill.attrGain)
                    {
                        if (attrBase.ContainsKey(pair.Key) == false) { continue; }

                        float gain = unit.summaryAttr[(int)gainUnitSummaryAttr.type] * gainUnitSummaryAttr.factor;
                        attr[pair.Key] += gain;

                        if (attrSA.ContainsKey(pair.Key))
                        {
                            attrSA[pair.Key] += gain;
                        }
                        else
                        {
                            attrSA.Add(pair.Key, gain);
                        }
                    }
                    
                }
                else// 增加指定技能属性
                {
                    // 检查是否可以增益属性			
                    if (attrBase.ContainsKey(gainUnitSummaryAttr.name) == false) { continue; }

                    float gain = unit.summaryAttr[(int)gainUnitSummaryAttr.type] * gainUnitSummaryAttr.factor;
                    attr[gainUnitSummaryAttr.name] += gain;

                    if (attrSA.ContainsKey(gainUnitSummaryAttr.name))
                    {
                        attrSA[gainUnitSummaryAttr.name] += gain;
                    }
                    else
                    {
                        attrSA.Add(gainUnitSummaryAttr.name, gain);
                    }
                }
            }
        }

    }

    public void Clear()
    {
        attr.Clear();
        attrBase.Clear();
        attrSP.Clear();
        attrChar.Clear();
        attrPowerLeft.Clear();
        attrSA.Clear();
    }
}
