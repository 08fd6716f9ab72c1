/*
 * Turns a weapon part's XML definition and its owner's bonuses into the combat numbers used by a
 * Weapon and its AttackInfo, and into the lines shown in the part's info panel. LoadInfo or
 * LoadInfoSimpleUnit runs first. It reads the descriptive fields, seeded from a bullet definition
 * when one is named, and sorts the weapon's attack style into attackModeDesc. Load or
 * LoadSimpleUnit then reads base values and layers stat-point and character bonuses on top. It
 * copies the summed totals into AttackInfo and Weapon, then computes DPH and DPS. Those later
 * steps read damageType and attackModeDesc, so the info pass must already have run on the same
 * instance.
 */
using System.Xml;
using UnityEngine;

public class WeaponInfo {
    public DamageType damageType;
    public DamageMode damageMode;
    public float fireDistance;
    public float aoeRadius;
    public string hitEffect;
    public string aoeEffect;
    public float fireRotateStopCD;
    public UnitType ignoreUnitType;
    public string[] critUnitKeys;
    public string bulletType;
    public int dps;
    public int dpsSingle;
    public int dph;
    public AttackMode attackMode;
    public AttackModeDesc attackModeDesc;
    public int totalAttackCount;

    /// <summary>
    /// Seeded from damageType and the part's bonuses during Load, then copied into the AttackInfo
    /// anti list by _Apply; ToInfoText shows it only when it reports itself valid.
    /// </summary>
    public AntiListInfo antiListInfo = new AntiListInfo();
    /// <summary>
    /// Divisor applied to per-hit attack in DPC damage mode: with the default 0.5, a 100-attack
    /// weapon gives 100 / 0.5 = 200 in CalDPS; the weapon XML attribute "dsc" overrides it.
    /// </summary>
    public float dsc = 0.5f;
    /// <summary>
    /// These three stay at -1 unless the bullet definition or the weapon XML supplies a value;
    /// because fireDistance falls back to bulletDistance when it is not positive, fireDistance can
    /// also end at -1.
    /// </summary>
    public float bulletSpeed = -1;
    public float bulletRotateSpeed = -1;
    public float bulletDistance = -1;
    public MissileType missileType = MissileType.Normal;
    public float attackArc = 60;
    public string fireEffect = string.Empty;
    public string fireGuildingEffect = string.Empty;
    public float rotateSpeed = 45;
    public string debuffName = string.Empty;

    /// <summary>
    /// Each attribute object gathers base, level-up, stat-point and character values; their totals
    /// are read only after _Apply has called SumChar on them.
    /// </summary>
    PartAttributeInt attackAttr = new PartAttributeInt("attack", "Attack");
    PartAttributeInt attackCountAttr = new PartAttributeInt("attackCount", "AttackCount");

    PartAttributeFloat fireRateAttr = new PartAttributeFloat2("fireRate", "FireRate");
    PartAttributeFloatReduce cooldownAttr = new PartAttributeFloatReduce("cooldown", "Cooldown");
    PartAttributeFloat durationAttr = new PartAttributeFloat("duration", "Duration");

    /// <summary>
    /// The third argument caps crit probability at AttackCalc.critProbMaxLimit.
    /// </summary>
    PartAttributePercent critProbAttr = new PartAttributePercent("critProb", "CritProb", AttackCalc.critProbMaxLimit);
    PartAttributePercent critAttackAddPercentAttr = new PartAttributePercent("critAttackAddPercent", "CritAttackAddPercent");

    PartAttributePercentChar defencePenetration = new PartAttributePercentChar("DefencePenetration", AttackCalc.defencePenetrationMaxLimit);
    PartAttributePercentChar resistancePenetration = new PartAttributePercentChar("ResistancePenetration", AttackCalc.resistancePenetrationMaxLimit);
    PartAttributePercentChar armorPenetration = new PartAttributePercentChar("ArmorPenetration", AttackCalc.armorPenetrationMaxLimit);
    PartAttributePercentChar backHitCrit = new PartAttributePercentChar("BackHitCrit", 0);
    PartAttributePercentChar backHitCritAttackAddPercent = new PartAttributePercentChar("BackHitCritAttackAddPercent", 0);
    PartAttributePercentChar hitStrengthAddPercent = new PartAttributePercentChar("HitStrengthAddPercent", 0);
    PartAttributePercentChar armorDestroyAddPercent = new PartAttributePercentChar("ArmorDestroyAddPercent", 0);

    PartAttributeBool armorIgnore = new PartAttributeBool(string.Empty, "ArmorDestroyAddPercent");

    /// <summary>
    /// Exposes only the character-bonus part of the attack count, not the summed total.
    /// </summary>
    public int attackCountChar
    {
        get
        {
            return attackCountAttr.char_;
        }

    }

    /// <summary>
    /// Reads the info element for the part named name and picks attackModeDesc. It must run before
    /// Load, because _LoadChar chooses its attack bonus by attackModeDesc, and the anti list and
    /// stat-point attack read damageType set here.
    /// </summary>
    public void LoadInfo(string name, Weapon weapon)
    {
        attackMode = weapon.attackMode;
        damageMode = weapon.defaulDamageMode;

        XmlElement e_info = PartDefine.GetInfo(name);
        _LoadInfo(e_info);

        XmlElement e_info_base_attr = PartDefine.GetInfoBaseAttr(name);
        // A missing fireRate reads as 0, which falls into Slow.
        float fireRate = CibaXmlUtils.ReadAttrFloat(e_info_base_attr, "fireRate", 0);
        if (attackMode == AttackMode.Cooldown)
        {
            attackModeDesc = AttackModeDesc.Cooldown;
        }
        else if (attackMode == AttackMode.DPC)
        {
            attackModeDesc = AttackModeDesc.DPC;
        }
        else if (fireRate < 1f + 0.001f)
        {
            // The 0.001 margin makes a rate of exactly 1 count as Slow; e.g. 0.8 gives Slow, 2
            // gives Normal, 5 gives Fast.
            attackModeDesc = AttackModeDesc.Slow;
        }
        else if (fireRate < 3f + 0.001f)
        {
            attackModeDesc = AttackModeDesc.Normal;
        }
        else
        {
            attackModeDesc = AttackModeDesc.Fast;
        }


    }

    /// <summary>
    /// Same flow as LoadInfo, but reads from a simple-unit XML document. The upper boundary is
    /// tested the other way round: a rate of exactly 3.001 is Normal here, whereas LoadInfo makes
    /// it Fast.
    /// </summary>
    public void LoadInfoSimpleUnit(XmlDocument doc, Weapon weapon)
    {
        attackMode = weapon.attackMode;
        damageMode = weapon.defaulDamageMode;

        XmlElement e_info = SimpleUnitDefine.GetWeaponInfo(doc);
        _LoadInfo(e_info);

        XmlElement e_info_base_attr = SimpleUnitDefine.GetBaseAttrInfo(doc, PartType.Weapon);
        float fireRate = CibaXmlUtils.ReadAttrFloat(e_info_base_attr, "fireRate", 0);
        if (attackMode == AttackMode.Cooldown)
        {
            attackModeDesc = AttackModeDesc.Cooldown;
        }
        else if (attackMode == AttackMode.DPC)
        {
            attackModeDesc = AttackModeDesc.DPC;
        }
        else if (fireRate < 1f + 0.001f)
        {
            attackModeDesc = AttackModeDesc.Slow;
        }
        else if (fireRate > 3f + 0.001f)
        {
            attackModeDesc = AttackModeDesc.Fast;
        }
        else
        {
            attackModeDesc = AttackModeDesc.Normal;
        }
    }

    /// <summary>
    /// The order matters. The anti list needs damageType. _LoadBase fills base values before
    /// _LoadSP and _LoadChar add to them. _Apply sums and publishes the values, and _CalDPS reads
    /// the summed totals. The part's transform name is the key for every XML lookup.
    /// </summary>
    public void Load(Part part, Weapon weapon, Unit unit, AttackInfo attackInfo)
    {
        XmlElement e_info_base_attr = PartDefine.GetInfoBaseAttr(part.transform.name);
        XmlElement e_info_base_attr_levelup = PartDefine.GetInfoLevelUpAdd(part.transform.name);
        XmlElement e_info = PartDefine.GetInfo(part.transform.name);
        antiListInfo.LoadBase(damageType);
        antiListInfo.LoadChar(part);
        _LoadBase(part, e_info_base_attr, e_info_base_attr_levelup);
        _LoadSP(part.unit);
        _LoadChar(part);
        _Apply(attackInfo, part, weapon);
        _CalDPS(weapon);
    }

    /// <summary>
    /// Unlike Load, this re-reads the weapon info itself, takes the Part from the unit's
    /// GameObject, and adds no stat-point attack.
    /// </summary>
    public void LoadSimpleUnit(XmlDocument doc, Weapon weapon, Unit unit, AttackInfo attackInfo)
    {
        XmlElement e_info_base_attr = SimpleUnitDefine.GetBaseAttrInfo(doc, PartType.Weapon);
        XmlElement e_info_base_attr_levelup = SimpleUnitDefine.GetLevelUpAdd(doc, PartType.Weapon);
        XmlElement e_info = SimpleUnitDefine.GetWeaponInfo(doc);
        _LoadInfo(e_info);
        Part part = unit.GetComponent<Part>();
        antiListInfo.LoadBase(damageType);
        antiListInfo.LoadCharSimpleUnit(part, damageType);
        _LoadBase(part, e_info_base_attr, e_info_base_attr_levelup);
        _LoadChar(part);
        _Apply(attackInfo, part, weapon);
        _CalDPS(weapon);
    }


    /// <summary>
    /// Fills fields in two layers: first from the named bullet definition, then from attributes on
    /// the weapon element. Each element read uses the current value as its default, so the element
    /// only overrides what it names.
    /// </summary>
    void _LoadInfo(XmlElement e)
    {
        bulletType = VSUtils.ReadAttrStr(e, "bullet", string.Empty);
        if (bulletType != string.Empty)
        {

            // In this branch damageType defaults to Normal and fireDistance to 0, replacing
            // earlier values; the other fields keep their current values when the bullet omits
            // them.
            InfoBullet ib = InfoBullet.Get(bulletType);
            aoeEffect = ib.param.GetStr("aoeEffect", string.Empty);
            hitEffect = ib.param.GetStr("hitEffect", string.Empty);
            damageType = ib.param.GetEnumCombin<DamageType>("damageType", DamageType.Normal);
            missileType = ib.param.GetEnum<MissileType>("missileType", missileType);
            damageMode = ib.param.GetEnum<DamageMode>("damageMode", damageMode);
            bulletSpeed = ib.param.GetFloat("speed", bulletSpeed);
            bulletRotateSpeed = ib.param.GetFloat("rotateSpeed", bulletRotateSpeed);
            bulletDistance = ib.param.GetFloat("distance", bulletDistance);
            attackArc = ib.param.GetFloat("attackArc", attackArc);
            fireEffect = ib.param.GetStr("weaponFireEffect", string.Empty);
            fireGuildingEffect = ib.param.GetStr("weaponFireGuildingEffect", string.Empty);
            fireRotateStopCD = ib.param.GetFloat("fireRotateStopCD", fireRotateStopCD);
            rotateSpeed = ib.param.GetFloat("weaponRotateSpeed", rotateSpeed);
            fireDistance = ib.param.GetFloat("weaponFireDistance", 0);
        }
        missileType = CibaXmlUtils.ReadAttrEnum<MissileType>(e, "missileType", missileType);

        ignoreUnitType = CibaXmlUtils.ReadAttrEnumCombin<UnitType>(e, "ignoreUnitType", ignoreUnitType);
        // Comma-separated list; null when the attribute is absent.
        critUnitKeys = CibaXmlUtils.ReadAttrStrList(e, "critUnitKeys", ',', null);

        debuffName = CibaXmlUtils.ReadAttrStr(e, "debuffName", string.Empty);

        damageType = CibaXmlUtils.ReadAttrEnumCombin<DamageType>(e, "damageType", damageType);
        bulletSpeed = CibaXmlUtils.ReadAttrFloat(e, "bulletSpeed", bulletSpeed);
        bulletRotateSpeed = CibaXmlUtils.ReadAttrFloat(e, "bulletRotateSpeed", bulletRotateSpeed);
        bulletDistance = CibaXmlUtils.ReadAttrFloat(e, "bulletDistance", bulletDistance);
        attackArc = CibaXmlUtils.ReadAttrFloat(e, "attackArc", attackArc);
        fireDistance = CibaXmlUtils.ReadAttrFloat(e, "fireDistance", fireDistance);

        fireEffect = CibaXmlUtils.ReadAttrStr(e, "fireEffect", fireEffect);
        fireGuildingEffect = CibaXmlUtils.ReadAttrStr(e, "fireGuildingEffect",  fireGuildingEffect);

        rotateSpeed = CibaXmlUtils.ReadAttrFloat(e, "rotateSpeed", rotateSpeed);
        fireRotateStopCD = CibaXmlUtils.ReadAttrFloat(e, "fireRotateStopCD", fireRotateStopCD);

        dsc = VSUtils.ReadAttrFloat(e, "dsc", dsc);

        // Fallback example: with no fireDistance anywhere and a bulletDistance of 12, fireDistance
        // becomes 12.
        if (fireDistance <= 0)
        {
            fireDistance = bulletDistance;
        }
    }

    /// <summary>
    /// Returns early on a null base element, leaving every attribute at its constructed value. Only
    /// attack receives level-up additions; the other attributes get null for that element.
    /// </summary>
    void _LoadBase(Part part, XmlElement e, XmlElement e_levelup)
    {
        if (e == null)
        {
            return;
        }

        attackAttr.LoadBase(part, e, e_levelup);
        fireRateAttr.LoadBase(part, e, null);
        durationAttr.LoadBase(part, e, null);
        cooldownAttr.LoadBase(part, e, null);
        // Attack count alone is loaded with an extra argument of 1.
        attackCountAttr.LoadBase(part, e, null, 1);
        critProbAttr.LoadBase(part, e, null);
        critAttackAddPercentAttr.LoadBase(part, e, null);
        // The default crit bonus is added to both base fields, so a part declaring
        // critAttackAddPercent 20 ends with 20 plus AttackCalc.defaultCritAttackAddPercent.
        critAttackAddPercentAttr.base1 += AttackCalc.defaultCritAttackAddPercent;
        critAttackAddPercentAttr.base_ += AttackCalc.defaultCritAttackAddPercent;

        // aoeRadius comes only from the base element and is 0 when absent.
        aoeRadius = CibaXmlUtils.ReadAttrFloat(e, "aoeRadius", 0);

        // The base element can override fireDistance again, with the same fallback to
        // bulletDistance.
        fireDistance = CibaXmlUtils.ReadAttrFloat(e, "fireDistance", fireDistance);
        if (fireDistance <= 0)
        {
            fireDistance = bulletDistance;
        }
    }

    /// <summary>
    /// Adds stat-point attack only when both the unit and its statPoint exist; damageType is passed
    /// in, so it must already be loaded.
    /// </summary>
    void _LoadSP(Unit unit)
    {
        if(unit != null && unit.statPoint != null)
        {
            attackAttr.LoadSpAttack(unit, damageType);
        }
    }

    /// <summary>
    /// Layers character bonuses onto the attributes, each as a pair of additive and percent
    /// CharTypes or a single CharType. A null part leaves only the base and stat-point values.
    /// </summary>
    void _LoadChar(Part part)
    {
        if(part == null)
        {
            return;
        }

        // LoadChar sets the general weapon bonus first; each matching AddChar below stacks a
        // further bonus for weapon class, attack style and damage type.
        attackAttr.LoadChar(part, CharType.WeaponAttackAdd, CharType.WeaponAttackAddPercent);

        if(part.partSub == PartSub.WeaponLight)
        {
            attackAttr.AddChar(part, CharType.WeaponLightAttackAdd, CharType.WeaponLightAttackAddPercent);
        }
        else if(part.partSub == PartSub.WeaponHeavy)
        {
            attackAttr.AddChar(part, CharType.WeaponHeavyAttackAdd, CharType.WeaponHeavyAttackAddPercent);
        }

        // Relies on attackModeDesc from LoadInfo or LoadInfoSimpleUnit; if neither ran, it holds
        // the enum's default value.
        if(attackModeDesc == AttackModeDesc.Cooldown)
        {
            attackAttr.AddChar(part, CharType.None, CharType.WeaponCooldownAttackAddPercent);
        }
        else if(attackModeDesc == AttackModeDesc.DPC)
        {
            attackAttr.AddChar(part, CharType.None, CharType.WeaponDPCAttackAddPercent);
        }
        else if(attackModeDesc == AttackModeDesc.Fast)
        {
            attackAttr.AddChar(part, CharType.None, CharType.WeaponFastAttackAddPercent);
        }
        else if (attackModeDesc == AttackModeDesc.Normal)
        {
            attackAttr.AddChar(part, CharType.None, CharType.WeaponNormalAttackAddPercent);
        }
        else if(attackModeDesc == AttackModeDesc.Slow)
        {
            attackAttr.AddChar(part, CharType.None, CharType.WeaponSlowAttackAddPercent);
        }

        // damageType is a flag combination, so a weapon flagged Kinetic and Explosive receives
        // both percent bonuses.
        if((damageType & DamageType.Kinetic) > 0)
        {
            attackAttr.AddChar(part, CharType.None, CharType.WeaponKineticAttackAddPercent);
        }

        if ((damageType & DamageType.Energy) > 0)
        {
            attackAttr.AddChar(part, CharType.None, CharType.WeaponEnergyAttackAddPercent);
        }

        if ((damageType & DamageType.Explosive) > 0)
        {
            attackAttr.AddChar(part, CharType.None, CharType.WeaponExplosiveAttackAddPercent);
        }

        if ((damageType & DamageType.Particle) > 0)
        {
            attackAttr.AddChar(part, CharType.None, CharType.WeaponParticleAttackAddPercent);
        }

        if ((damageType & DamageType.Quantum) > 0)
        {
            attackAttr.AddChar(part, CharType.None, CharType.WeaponQuantumAttackAddPercent);
        }

        attackCountAttr.LoadChar(part, CharType.WeaponAttackCountAdd);

        critProbAttr.LoadChar(part, CharType.WeaponCritProbAdd);
        critAttackAddPercentAttr.LoadChar(part, CharType.WeaponCritAttackAddPercent);

        fireRateAttr.LoadChar(part, CharType.WeaponRateAdd, CharType.WeaponRateAddPercent);
        durationAttr.LoadChar(part, CharType.WeaponDurationAdd, CharType.WeaponDurationAddPercent);
        cooldownAttr.LoadChar(part, CharType.WeaponCooldownReduce, CharType.WeaponCooldownReducePercent);

        defencePenetration.LoadChar(part, CharType.WeaponDefencePenetrate);
        armorPenetration.LoadChar(part, CharType.WeaponArmorPenetrate);
        resistancePenetration.LoadChar(part, CharType.WeaponResistancePenetrate);

        hitStrengthAddPercent.LoadChar(part, CharType.WeaponHitStrengthAddPercent);
        backHitCrit.LoadChar(part, CharType.WeaponBackHitCrit);
        backHitCritAttackAddPercent.LoadChar(part, CharType.WeaponBackHitCritAttackAddPercent);
        armorDestroyAddPercent.LoadChar(part, CharType.WeaponArmorDestroyAddPercent);

        armorIgnore.LoadChar(part, CharType.WeaponArmorIgnore);
    }

    /// <summary>
    /// SumChar runs first so that each total includes character bonuses. The values then go to
    /// attackInfo (per-shot damage data) and to weapon (firing timing, range and effects).
    /// </summary>
    void _Apply(AttackInfo attackInfo, Part part, Weapon weapon)
    {
        attackAttr.SumChar();
        attackCountAttr.SumChar();
        critProbAttr.SumChar();
        critAttackAddPercentAttr.SumChar();
        fireRateAttr.SumChar();
        durationAttr.SumChar();
        cooldownAttr.SumChar();

        antiListInfo.Apply(attackInfo.antiList);

        attackInfo.damageType = damageType;
        attackInfo.damageMode = damageMode;
        attackInfo.attack = attackAttr.total;
        attackInfo.dsc = dsc;
        attackInfo.armorPenetration = armorPenetration.total;
        attackInfo.defencePenetration = defencePenetration.total;
        attackInfo.resistancePenetration = resistancePenetration.total;
        attackInfo.critProb = critProbAttr.total;
        attackInfo.critAttackAddPercent = critAttackAddPercentAttr.total;
        attackInfo.hitStrengthAddPercent = hitStrengthAddPercent.total;
        attackInfo.armorDestroyAddPercent = armorDestroyAddPercent.total;
        attackInfo.armorIgnore = armorIgnore.value;

        attackInfo.bulletSpeed = bulletSpeed;
        attackInfo.bulletRotateSpeed = bulletRotateSpeed;
        attackInfo.bulletDistance = bulletDistance;

        attackInfo.missileType = missileType;

        attackInfo.aoeRadius = aoeRadius;
        attackInfo.hitEffect = hitEffect;
        attackInfo.aoeEffect = aoeEffect;

        attackInfo.ignoreUnitType = ignoreUnitType;

        // part is dereferenced here, so unlike _LoadChar this step needs a non-null part.
        attackInfo.genericLevel = part.genericLevel;

        weapon.bulletType = bulletType;
        weapon.fireDistance = fireDistance;
        weapon.cooldown = cooldownAttr.total;
        weapon.duration = durationAttr.total;
        weapon.fireRate = fireRateAttr.total;
        weapon.infoAttackCount = attackCountAttr.total;

        weapon.rotateSpeed = rotateSpeed;


        weapon.fireRotateStopCD = fireRotateStopCD;

        weapon.fireEffect = fireEffect;
        weapon.fireGuidingEffect = fireGuildingEffect;
    }

    /// <summary>
    /// dph is the summed attack. dpsSingle is damage per second for one attack, with expected crit
    /// included, and dps multiplies that by attackCount. Cooldown attack mode, or DPC attack with
    /// Normal damage, leaves dpsSingle and dps at 0.
    /// </summary>
    public static void CalDPS(AttackMode attackMode, DamageMode damageMode, int attack, int attackCount, float fireRate, float duration, float cooldown, float dsc, float critProb, float critAttackAddPercent, out int dph, out int dpsSingle, out int dps)
    {
        dpsSingle = 0;
        dps = 0;

        dph = attack;

        if(attackMode == AttackMode.Normal)
        {
            if(damageMode == DamageMode.Normal)
            {
                // Example: fireRate 2 and attack 100 give 200. A crit bonus of 50 adds 100 per
                // crit, and a crit chance of 20 adds 20 expected, giving 220. An attackCount of 2
                // gives 440. Each step truncates to int.
                dpsSingle = (int)(fireRate * dph);

                float critDpsSingle = dpsSingle * critAttackAddPercent * 0.01f;
                dpsSingle = dpsSingle + (int)(critProb * 0.01f * critDpsSingle);

                dps = dpsSingle * attackCount;
            }
            else if(damageMode == DamageMode.DPC)
            {
                // Continuous damage: 100 attack / dsc 0.5 = 200 per second.
                dpsSingle = (int)(dph / dsc);

                float critDpsSingle = dpsSingle * critAttackAddPercent * 0.01f;
                dpsSingle = dpsSingle + (int)(critProb * 0.01f * critDpsSingle);

                dps = dpsSingle * attackCount;
            }
        }
        else if(attackMode == AttackMode.DPC)
        {
            if(damageMode == DamageMode.DPC)
            {
                // Scaled by uptime: 200 * duration 3 / (3 + cooldown 1) = 150.
                dpsSingle = (int)((dph / dsc) * duration / (duration + cooldown));

                float critDpsSingle = dpsSingle * critAttackAddPercent * 0.01f;
                dpsSingle = dpsSingle + (int)(critProb * 0.01f * critDpsSingle);
                dps = dpsSingle * attackCount;
            }
        }
        else if(attackMode == AttackMode.Cooldown)
        {

        }
    }

    /// <summary>
    /// Attack mode and attack count come from the weapon rather than from this object, so the
    /// weapon must report its final values before this runs.
    /// </summary>
    void _CalDPS(Weapon weapon)
    {
        CalDPS(weapon.attackMode,
            damageMode,
            attackAttr.total,
            weapon.attackCount,
            fireRateAttr.total,
            durationAttr.total,
            cooldownAttr.total,
            dsc,
            critProbAttr.total,
            critAttackAddPercentAttr.total,
            out dph,
            out dpsSingle,
            out dps);
    }

    /// <summary>
    /// Adds the damage type, then the anti list, DPS and DPH as main attributes, and the attack
    /// attribute. Further lines depend on attack mode and on which totals are positive.
    /// </summary>
    public void ToInfoText(Weapon weapon, PartInfoCollector pi, bool showFireDistance = true)
    {
        pi.Add(new PartAttributeTextDamageType(damageType));
        if (antiListInfo.anti.valid)
        {
            pi.Add(antiListInfo.anti);
        }

        pi.AddMainAttr(new PartAttributeIntShow("DPS", dps, 0));
        // The second value shows char_ plus sp as the bonus part of DPH.
        pi.AddMainAttr(new PartAttributeIntShow("DPH", dph, attackAttr.char_ + attackAttr.sp));
        pi.Add(attackAttr);


        if (weapon.attackMode == AttackMode.Normal)
        {
            pi.Add(fireRateAttr);
        }
        else if (weapon.attackMode == AttackMode.Cooldown)
        {
            pi.Add(cooldownAttr);
        }
        else if (damageMode == DamageMode.DPC)
        {
            pi.Add(cooldownAttr);
            pi.Add(durationAttr);
        }

        // The attack-count line appears only for weapons attacking more than once.
        if(weapon.attackCount > 1)
        {
            pi.Add(new PartAttributeIntShow("AttackCount", weapon.attackCount, weapon.attackCountChar));
        }

        // Crit, penetration and similar lines are added only when their totals are above 0.
        if(critProbAttr.total > 0)
        {
            pi.Add(critProbAttr);
            pi.Add(critAttackAddPercentAttr);
        }

        if(defencePenetration.total > 0)
        {
            pi.Add(defencePenetration);
        }

        if(armorPenetration.total > 0)
        {
            pi.Add(armorPenetration);
        }

        if(resistancePenetration.total > 0)
        {
            pi.Add(resistancePenetration);
        }

        if (showFireDistance)
        {
            pi.Add(new PartAttributeIntShow("FireDistance", (int)fireDistance, 0));
        }
    }

    /// <summary>
    /// Same fire-distance line as ToInfoText, returned as standalone text.
    /// </summary>
    public string ToFireDistanceText()
    {
        return new PartAttributeIntShow("FireDistance", (int)fireDistance, 0).ToTextString();
    }
}
