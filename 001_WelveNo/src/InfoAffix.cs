/*
 * Holds equipment affix definitions loaded from a CSV text resource and picks random affixes for
 * parts. Init parses each row with _LoadLine into a static id dictionary and a list sorted by
 * ilvl. Get, Random and Check read those statics, so Init must run first. Each affix carries bit
 * masks of part kinds it may attach to fully (enableFlag) or with reduced weight (enableHalfFlag).
 * _GetEnableFlag builds the matching mask from a live Part or a DataPart, and a bitwise AND
 * decides compatibility. Random filters the list into a shared weighted pool and draws one affix;
 * Check validates a given id against a DataPart.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 词缀
/// </summary>
class InfoAffix
{
    /// <summary>
    /// 类别
    /// </summary>
    public enum Category
    {
        /// <summary>
        /// A CSV category column of "Q" gives Pre; any other text gives Post.
        /// </summary>
        Pre, //词头
        Post,//词尾
    }

    /// <summary>
    /// 类型
    /// </summary>
    public enum Type
    {
        Characteristics,//特性加成
        Skill,//技能加成
        /// <summary>
        /// Value shares the underlying value of Characteristics, so the two compare equal and parse
        /// to the same member.
        /// </summary>
        Value = Characteristics,//数值加成
    }

    /// <summary>
    /// 追加于主体上的词缀
    /// </summary>
    public const int enableMainFrame = 0x01;

    /// <summary>
    /// 追加于护盾上的词缀
    /// </summary>
    public const int enableShieldGen = 0x04;

    /// <summary>
    /// 追加于装甲上的词缀
    /// </summary>
    public const int enableArmor = 0x08;

    /// <summary>
    /// 追加于武器之攻击模式[极速]上的词缀
    /// </summary>
    public const int enableWeaponAttackModeFast = 0x10;

    /// <summary>
    /// 追加于武器之攻击模式[标准]上的词缀
    /// </summary>
    public const int enableWeaponAttackModeNormal = 0x20;

    /// <summary>
    /// 追加于武器之攻击模式[慢速]上的词缀
    /// </summary>
    public const int enableWeaponAttackModeSlow = 0x40;

    /// <summary>
    /// 追加于武器之攻击模式[持续输出]上的词缀
    /// </summary>
    public const int enableWeaponAttackModeDPC = 0x80;

    /// <summary>
    /// 追加于武器之攻击模式[蓄力]上的词缀
    /// </summary>
    public const int enableWeaponAttackModeCooldown = 0x100;

    /// <summary>
    /// 追加于武器之伤害类型[动能]上的词缀
    /// </summary>
    public const int enableWeaponKinetic = 0x200;

    /// <summary>
    /// 追加于武器之伤害类型[能量]上的词缀
    /// </summary>
    public const int enableWeaponEnergy = 0x400;

    /// <summary>
    /// 追加于武器之伤害类型[爆炸]上的词缀
    /// </summary>
    public const int enableWeaponExplosive = 0x800;

    /// <summary>
    /// 追加于武器之伤害类型[粒子]上的词缀
    /// </summary>
    public const int enableWeaponParticle = 0x1000;

    /// <summary>
    /// 追加于武器之伤害类型[量子]上的词缀
    /// </summary>
    public const int enableWeaponQuantum = 0x2000;

    /// <summary>
    /// 追加于武器之子类型[重型武器]上的词缀
    /// </summary>
    public const int enableWeaponHeavy = 0x4000;

    /// <summary>
    /// 追加于武器之子类型[轻型武器]上的词缀
    /// </summary>
    public const int enableWeaponLight = 0x8000;

    /// <summary>
    /// 追加于模块之子类型[通用模块]上的词缀
    /// </summary>
    public const int enableModuleNormal = 0x10000;

    /// <summary>
    /// 追加于模块之装备[技能模块]上的词缀
    /// </summary>
    public const int enableModuleSkill = 0x20000;

    /// <summary>
    /// 唯一ID
    /// </summary>
    public string id = string.Empty;

    /// <summary>
    /// 显示名称
    /// </summary>
    public string name = string.Empty;
    
    /// <summary>
    /// 所属类别
    /// </summary>
    public Category cate = Category.Post;

    /// <summary>
    /// 是否启用
    /// </summary>
    public bool active = true;

    /// <summary>
    /// 版本
    /// </summary>
    public string version = string.Empty;

    /// <summary>
    /// 允许追加于何种品阶的装备
    /// </summary>
    public int quality;

    /// <summary>
    /// 最低装备等级要求
    /// </summary>
    public int ilvl;

    /// <summary>
    /// 属性追加值被随机选取的概率权重值
    /// </summary>
    public float weight;

    /// <summary>
    /// 词缀类型
    /// </summary>
    public Type type;

    //一、特性类词缀
    //特性类词缀 会增加一个影响设备特性的
    /// <summary>
    /// 对装备内特性1的影响
    /// </summary>
    public CharType charType1;

    /// <summary>
    /// 特性影响值1
    /// </summary>
    public float baseValue1;

    /// <summary>
    /// 应用范围1
    /// </summary>
    public CharScope scope1;

    /// <summary>
    /// 对装备内特性2的影响
    /// </summary>
    public CharType charType2;
        
    /// <summary>
    /// 特性影响值2
    /// </summary>
    public float baseValue2;

    /// <summary>
    /// 应用范围2
    /// </summary>
    public CharScope scope2;

    //二、技能类词缀
    //技能类词缀 会增加一个影响设备所上的技能的
    /// <summary>
    /// 附加技能的名称
    /// </summary>
    public string skillName;

    /// <summary>
    /// 技能等级
    /// </summary>
    public int skillLevelAdd;

    /// <summary>
    /// 仅可被添加至指定装备类型上
    /// </summary>
    public int enableFlag;

    /// <summary>
    /// 概率减半可被添加至指定装备类型上
    /// </summary>
    public int enableHalfFlag;

    /// <summary>
    /// id ==> affix
    /// </summary>
    private static Dictionary<string, InfoAffix> _dict = null;

    /// <summary>
    /// 有效的词缀(指定了所有必须参数)
    /// 按照ilvl排序
    /// </summary>
    private static List<InfoAffix> _list = null;

    /// <summary>
    /// 装备随机时使用
    /// </summary>
    private static CibaWeightEvent<InfoAffix> __we = new CibaWeightEvent<InfoAffix>();

    /// <summary>
    /// Reads one CSV row in fixed column order: active, id, version, name, category, quality, ilvl
    /// and weight. Then comes a type marker with its values, and after it 17 flag columns in the
    /// order of the mask constants. Returns false for an unknown type marker or an unreadable first
    /// characteristic. A row with too few columns throws when indexed, and Init catches that.
    /// </summary>
    private bool _LoadLine(string line)
    {
        var splits = line.Split(',');
        int index = 0;

        var active = splits[index++];
        // An empty active column counts as enabled; any value other than "1" or empty disables the
        // affix.
        if (active == "1" || active == string.Empty)
        {
            this.active = true;
        }
        else
        {
            this.active = false;
        }

        id = splits[index++];
        version = splits[index++];
        name = splits[index++];
        {
            // Only an exact "Q" makes a prefix, so surrounding spaces or an empty column give a
            // suffix.
            if (splits[index++] == "Q")
            {
                cate = Category.Pre;
            }
            else
            {
                cate = Category.Post;
            }
        }
        // Quality, ilvl and weight columns are trimmed before parsing. The characteristic and
        // skill columns below are passed untrimmed.
        quality = CibaStrReader.ReadInt(splits[index++].Trim());
        ilvl = CibaStrReader.ReadInt(splits[index++].Trim());
        weight = CibaStrReader.ReadFloat(splits[index++].Trim());

        //加值类型处理
        if (splits[index] == "C")
        {
            // The type marker column is consumed only after it matches "C" or "S"; any other
            // marker rejects the row.
            index++;
            type = Type.Characteristics;
            charType1 = CibaStrReader.ReadEnum(splits[index++], CharType.Error);

            // The first characteristic is required. The second is optional: an unreadable second
            // one becomes CharType.None, and an unreadable scope falls back to Self.
            if (charType1.Equals(CharType.Error))
            {
                return false;
            }

            baseValue1 = CibaStrReader.ReadFloat(splits[index++]);
            scope1 = CibaStrReader.ReadEnum(splits[index++], CharScope.Self);
            charType2 = CibaStrReader.ReadEnum(splits[index++], CharType.None);
            baseValue2 = CibaStrReader.ReadFloat(splits[index++]);
            scope2 = CibaStrReader.ReadEnum(splits[index++], CharScope.Self);
        }
        else if (splits[index] == "S")
        {
            index++;
            type = Type.Skill;
            skillName = splits[index++];
            // Skill rows read a name and a level bonus, then skip five more columns before the
            // flag columns.
            skillLevelAdd = CibaStrReader.ReadInt(splits[index++]);
            //特殊值不支持
            index += 5;
        }
        else
        {
            return false;
        }

        //可被装配的物品类型
        enableFlag = 0x0;
        // Both masks are reset before the flag columns are read, so the flags of a reused instance
        // never carry over.
        enableHalfFlag = 0x0;
        _GetFlag(splits[index++], enableMainFrame);
        _GetFlag(splits[index++], enableShieldGen);
        _GetFlag(splits[index++], enableArmor);
        _GetFlag(splits[index++], enableWeaponAttackModeFast);
        _GetFlag(splits[index++], enableWeaponAttackModeNormal);
        _GetFlag(splits[index++], enableWeaponAttackModeSlow);
        _GetFlag(splits[index++], enableWeaponAttackModeDPC);
        _GetFlag(splits[index++], enableWeaponAttackModeCooldown);
        _GetFlag(splits[index++], enableWeaponKinetic);
        _GetFlag(splits[index++], enableWeaponEnergy);
        _GetFlag(splits[index++], enableWeaponExplosive);
        _GetFlag(splits[index++], enableWeaponParticle);
        _GetFlag(splits[index++], enableWeaponQuantum);
        _GetFlag(splits[index++], enableWeaponHeavy);
        _GetFlag(splits[index++], enableWeaponLight);
        _GetFlag(splits[index++], enableModuleNormal);
        _GetFlag(splits[index++], enableModuleSkill);
        
        return true;
    }

    /// <summary>
    /// "Y" sets the mask bit in enableFlag and "H" sets it in enableHalfFlag. Any other text leaves
    /// both clear. For example, "H" in the armor column sets 0x08 in enableHalfFlag.
    /// </summary>
    private void _GetFlag(string flag, int mask)
    {
        if (flag == "Y")
        {
            enableFlag |= mask;
        }
        else if (flag == "H")
        {
            enableHalfFlag |= mask;
        }
    }

    public static bool Init()
    {
        // Both collections are replaced first, so they are empty rather than null when loading
        // fails below.
        _list = new List<InfoAffix>();
        _dict = new Dictionary<string, InfoAffix>();

        string loadText = null;
        try
        {
            // A load exception is logged and Init returns false with empty collections.
            loadText = CibaResourceManager.instance.LoadText("Data/Info", "affix", "csv");
        }
        catch (Exception ex)
        {
            CibaLog.Error("InfoAffix Init fail: " + ex.Message, ex.StackTrace);
            return false;
        }

        if (loadText == null || loadText == string.Empty)
        {
            CibaLog.Error("InfoAffix Init fail(null)");
            return false;
        }

        StringReader reader = new StringReader(loadText);
        string line = null;
        while ((line = reader.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with '#' are skipped; lines are trimmed before the
            // check.
            if (line == string.Empty || line[0] == '#')
            {
                continue;
            }

            InfoAffix affix = new InfoAffix();
            try
            {
                if (affix._LoadLine(line))
                {
                    // Dictionary.Add throws on a duplicate id before the list is touched, so a
                    // duplicate row ends up in neither collection.
                    _dict.Add(affix.id, affix);
                    _list.Add(affix);
                }
            }
            catch
            {
                // A row that throws is only logged and loading continues. Rows where _LoadLine
                // returns false are dropped without a log.
                CibaLog.Error("Affix._LoadLine fail: " + line);
            }
        }

        // The ascending ilvl order lets Random stop at the first affix above the part's level.
        // List.Sort is unstable, so rows with equal ilvl may not keep their file order.
        _list.Sort((a, b) => a.ilvl.CompareTo(b.ilvl));

        return true;
    }

    /// <summary>
    /// 通过装备获取装备参数flag
    /// </summary>
    private static int _GetEnableFlag(Part part)
    {
        // Main frame, shield and armor map by part type to one bit. Module sub types are tested
        // before the weapon branch and also map to one bit. A weapon combines its sub type bit,
        // its attack mode bit and one bit per damage type of its bullet. Example: a heavy weapon
        // in Normal mode whose bullet deals Kinetic|Energy gives 0x4000|0x20|0x200|0x400 = 0x4620.
        // Any other part gives 0 and matches no affix.
        int enableFlag = 0x0;

        if (part.partType == PartType.MainFrame)
        {
            enableFlag = enableMainFrame;
        }
        else if (part.partType == PartType.ShieldGen)
        {
            enableFlag = enableShieldGen;
        }
        else if (part.partType == PartType.Armor)
        {
            enableFlag = enableArmor;
        }
        else if (part.partSub == PartSub.ModuleNormal)
        {
            enableFlag = enableModuleNormal;
        }
        else if (part.partSub == PartSub.ModuleSkill)
        {
            enableFlag = enableModuleSkill;
        }
        else if (part.partType == PartType.Weapon)
        {
            if (part.partSub == PartSub.WeaponHeavy)
            {
                enableFlag |= enableWeaponHeavy;
            }
            else if (part.partSub == PartSub.WeaponLight)
            {
                enableFlag |= enableWeaponLight;
            }

            // Weapon parts are expected to carry a Weapon component whose info supplies the attack
            // mode.
            Weapon weapon = part.GetComponent<Weapon>();
            AttackModeDesc attackModeDesc = weapon.weaponInfo.attackModeDesc;

            if (attackModeDesc == AttackModeDesc.Fast)
            {
                enableFlag |= enableWeaponAttackModeFast;
            }
            else if (attackModeDesc == AttackModeDesc.Normal)
            {
                enableFlag |= enableWeaponAttackModeNormal;
            }
            else if (attackModeDesc == AttackModeDesc.Slow)
            {
                enableFlag |= enableWeaponAttackModeSlow;
            }
            else if (attackModeDesc == AttackModeDesc.DPC)
            {
                enableFlag |= enableWeaponAttackModeDPC;
            }
            else if (attackModeDesc == AttackModeDesc.Cooldown)
            {
                enableFlag |= enableWeaponAttackModeCooldown;
            }

            // An empty bulletType adds no damage bits. Otherwise the bullet's "damageType"
            // parameter is read as combinable flags, default Normal, and each set flag adds its
            // bit.
            if (weapon.bulletType != string.Empty)
            {
                InfoBullet bullet = InfoBullet.Get(weapon.bulletType);
                DamageType damageType = bullet.param.GetEnumCombin<DamageType>("damageType", DamageType.Normal);

                if ((damageType & DamageType.Kinetic) != 0)
                {
                    enableFlag |= enableWeaponKinetic;
                }
                if ((damageType & DamageType.Energy) != 0)
                {
                    enableFlag |= enableWeaponEnergy;
                }
                if ((damageType & DamageType.Explosive) != 0)
                {
                    enableFlag |= enableWeaponExplosive;
                }
                if ((damageType & DamageType.Particle) != 0)
                {
                    enableFlag |= enableWeaponParticle;
                }
                if ((damageType & DamageType.Quantum) != 0)
                {
                    enableFlag |= enableWeaponQuantum;
                }
            }
        }

        return enableFlag;
    }

    private static int _GetEnableFlag(DataPart part)
    {
        int enableFlag = 0x0;

        if (part.type == PartType.MainFrame)
        {
            enableFlag = enableMainFrame;
        }
        else if (part.type == PartType.ShieldGen)
        {
            enableFlag = enableShieldGen;
        }
        else if (part.type == PartType.Armor)
        {
            enableFlag = enableArmor;
        }
        else if (part.sub == PartSub.ModuleNormal)
        {
            enableFlag = enableModuleNormal;
        }
        else if (part.sub == PartSub.ModuleSkill)
        {
            enableFlag = enableModuleSkill;
        }
        else if (part.type == PartType.Weapon)
        {
            if (part.sub == PartSub.WeaponHeavy)
            {
                enableFlag |= enableWeaponHeavy;
            }
            else if (part.sub == PartSub.WeaponLight)
            {
                enableFlag |= enableWeaponLight;
            }

            // A DataPart has no live weapon to inspect, so every attack mode and damage type bit
            // is set. Only the sub type narrows the mask. Example: a light weapon gives
            // 0x8000|0x1F0|0x3E00 = 0xBFF0.
            enableFlag |= enableWeaponAttackModeFast;
            enableFlag |= enableWeaponAttackModeNormal;
            enableFlag |= enableWeaponAttackModeSlow;
            enableFlag |= enableWeaponAttackModeDPC;
            enableFlag |= enableWeaponAttackModeCooldown;
            enableFlag |= enableWeaponKinetic;
            enableFlag |= enableWeaponEnergy;
            enableFlag |= enableWeaponExplosive;
            enableFlag |= enableWeaponParticle;
            enableFlag |= enableWeaponQuantum;
        }

        return enableFlag;
    }

    /// <summary>
    /// 无法获取时返回null
    /// </summary>
    public static InfoAffix Get(string affixId)
    {
        // Returns null for an unknown id. A null id makes TryGetValue throw ArgumentNullException.
        InfoAffix affix;
        if (_dict.TryGetValue(affixId, out affix))
        {
            return affix;
        }

        return null;
    }
    
    /// <summary>
    /// 已知装备等级、装备类别下配置词缀池随机一个词缀，
    /// </summary>
    public static InfoAffix Random(Part part, Category cate)
    {
        // The weighted pool is a single static shared by all calls, so it holds only the
        // candidates of the latest call.
        __we.Clear();

        //遍历已配置的词缀
        int enableFlag = _GetEnableFlag(part);

        for (int i = 0; i < _list.Count; i++)
        {
            bool forHalf = false;
            InfoAffix affix = _list[i];

            //排除装备等级更高的词缀
            if (part.ilvl < affix.ilvl)
            {
                // Because _list is sorted by ilvl, every later entry is at least as high, so the
                // loop can end here.
                break;
            }

            //排除无效的
            if (!affix.active)
            {
                continue;
            }

            // Affixes the part already has, or that share a group with one it has, are skipped.
            if (part.dataPart.HasAffix(affix.id))
            {
                continue;
            }
            else if(part.dataPart.HasAffixGroup(affix.id))
            {
                continue;
            }

            //排除类别不同的
            if (affix.cate != cate)
            {
                continue;
            }

            //排除非兼容的
            if ((_list[i].enableFlag & enableFlag) == 0)
            {
                // With no full-mask overlap, a half-mask overlap keeps the affix at reduced
                // weight; no overlap at all skips it. Example: an armor part (0x08) with
                // enableFlag 0x01 and enableHalfFlag 0x08 goes on with forHalf set.
                if ((_list[i].enableHalfFlag & enableFlag) == 0)
                {
                    continue;
                }

                forHalf = true;
            }
            
            //排除互斥的
            if (affix.type == Type.Characteristics)
            {
                // Only self-scoped characteristics are checked against the part. The second one is
                // checked only when it is set.
                if (affix.scope1 == CharScope.Self && !CharAppliable.ApplyCheck(part, affix.charType1))
                {
                    continue;
                }
                if (affix.charType2 != CharType.None && affix.scope2 == CharScope.Self && !CharAppliable.ApplyCheck(part, affix.charType2))
                {
                    continue;
                }
            }
            else
            {
                // Skill affixes are kept only if the part's skill list accepts the skill at the
                // affix's quality.
                if (!part.skillInfoList.CanAdd(affix.skillName, affix.quality))
                {
                    continue;
                }
            }

            //计算随机时用的权重需求进行调整
            float weight = _list[i].weight;
            // Example: weight 10, a half match and part quality 3 against affix quality 2 give 10
            // × weightReduceH × weightReduceD1.
            if (forHalf)
            {
                weight *= ConfigPartRandom._.AffixRandom.weightReduceH;
            }
            
            //品质差异的影响
            if(part.quality - _list[i].quality == 2)
            {
                weight *= ConfigPartRandom._.AffixRandom.weightReduceD2;
            }

            if (part.quality - _list[i].quality == 1)
            {
                weight *= ConfigPartRandom._.AffixRandom.weightReduceD1;
            }

            __we.AddEvent(_list[i], weight);
        }

        // The draw uses only the candidates added in this call.
        return __we.Get();
    }

    /// <summary>
    /// 检查词缀的适用性
    /// </summary>
    public static bool Check(string affixId, DataPart dataPart)
    {
        // Check tests existence, active state, duplicates, groups and masks. It does not test
        // ilvl, category, quality or characteristic applicability the way Random does.
        InfoAffix affix = Get(affixId);
        if(affix == null || !affix.active)
        {
            CibaLog.Debug("affixId is not found or unactive:" + affixId);
            return false;
        }

        if (dataPart.HasAffix(affix.id))
        {
            return false;
        }

        if (dataPart.HasAffixGroup(affix.id))
        {
            return false;
        }

        int targetFlags = _GetEnableFlag(dataPart);
        // The affix passes when either its full or its half mask overlaps the part's mask.
        if ((affix.enableFlag & targetFlags) == 0 && (affix.enableHalfFlag & targetFlags) == 0)
        {
            return false;
        }

        return true;
    }
}
