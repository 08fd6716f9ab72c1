/*
 * Resolves how much of an attack lands on a unit's hull, its shield or its armor, making random
 * rolls for dodge, resistance, absorption, deflection and block along the way. ApplyConfig copies
 * tuning values from ConfigBattleCalc into the public static limits and the private nested config
 * classes, which the Dodge, Absorb, Deflect and Resist helpers then read; until it runs, the field
 * initialisers apply. Each Damage method follows one pattern. DHFactor compares target defence
 * with the attack's hit strength, and penetration scales defence and resistance down. Chance-based
 * negations return early, and surviving damage goes to the unit's OnDamageBy-style hook, which may
 * alter it by ref before a damage number is popped.
 */
using UnityEngine;

/// <summary>
/// 伤害结算计算
/// </summary>
public static class AttackCalc
{
    /// <summary>
    /// Every assignment overwrites a static default, so any calculation made before this call uses
    /// the initialiser values; each tuning number is read through the table's static accessor and
    /// cast to float.
    /// </summary>
    public static void ApplyConfig()
    {
        dodgeMaxLimit = (float)ConfigBattleCalc._.DodgeMaxLimit;
        absorptivityMaxLimit = (float)ConfigBattleCalc._.AbsorptivityMaxLimit;
        deflectionMaxLimit = (float)ConfigBattleCalc._.DeflectionMaxLimit;
        resistanceMaxLimit = (float)ConfigBattleCalc._.ResistanceMaxLimit;
        critProbMaxLimit = (float)ConfigBattleCalc._.CritProbMaxLimit;
        armorPenetrationMaxLimit = (float)ConfigBattleCalc._.ArmorPenetrationMaxLimit;
        armorPenetrationMaxLimit = (float)ConfigBattleCalc._.ArmorPenetrationMaxLimit;
        resistancePenetrationMaxLimit = (float)ConfigBattleCalc._.ResistancePenetrationMaxLimit;
        defencePenetrationMaxLimit = (float)ConfigBattleCalc._.DefencePenetrationMaxLimit;
        defaultCritAttackAddPercent = (float)ConfigBattleCalc._.DefaultCritAttackAddPercent;
        armorRealDefenceBaseRate = (float)ConfigBattleCalc._.ArmorRealDefenceBaseRate;
        armorHullDamageTransmittance = (float)ConfigBattleCalc._.ArmorHullDamageTransmittance;
        ImmuneConfig.condition = (float)ConfigBattleCalc._.ImmuneCondition;
        DodgeConfig.dodgeScaleOnEnergyExplosive = (float)ConfigBattleCalc._.DodgeScaleOnEnergyExplosive;
        AbsorbConfig.absorptivityRateBase = (float)ConfigBattleCalc._.AbsorptivityRateBase;
        AbsorbConfig.absorptivityRateAdd = (float)ConfigBattleCalc._.AbsorptivityRateAdd;
        AbsorbConfig.absorptivityProbBase = (float)ConfigBattleCalc._.AbsorptivityProbBase;
        AbsorbConfig.absorptivityProbAdd = (float)ConfigBattleCalc._.AbsorptivityProbAdd;
        AbsorbConfig.absorptivityProbScaleOnEnergyExplosive = (float)ConfigBattleCalc._.AbsorptivityProbScaleOnEnergyExplosive;
        AbsorbConfig.absorptivityProbScaleOnParticle = (float)ConfigBattleCalc._.AbsorptivityProbScaleOnParticle;
        AbsorbConfig.absorptivityProbDHFactor = (float)ConfigBattleCalc._.AbsorptivityProbDHFactor;
        AbsorbConfig.absorptivityRateDHFactor = (float)ConfigBattleCalc._.AbsorptivityRateDHFactor;
        ResistConfig.condition = (float)ConfigBattleCalc._.ResistCondition;
        ResistConfig.resistProbBase = (float)ConfigBattleCalc._.ResistProbBase;
        ResistConfig.resistProbAdd = (float)ConfigBattleCalc._.ResistProbAdd;
        ResistConfig.resistProbDHFactor = (float)ConfigBattleCalc._.ResistProbDHFactor;
        DeflectConfig.deflectionProbDHFactor = (float)ConfigBattleCalc._.DeflectionProbDHFactor;
        DeflectConfig.deflectionProbBase = (float)ConfigBattleCalc._.DeflectionProbBase;
        DeflectConfig.deflectionProbAdd = (float)ConfigBattleCalc._.DeflectionProbAdd;
        DeflectConfig.blockProbAdd = (float)ConfigBattleCalc._.DeflectionBlockProbAdd;
        DeflectConfig.blockProbBase = (float)ConfigBattleCalc._.DeflectionBlockProbBase;
        DeflectConfig.hullDamageTransmittanceSubtract = (float)ConfigBattleCalc._.DeflectionHullDamageTransmittanceSubtract;
    }

    
    /// <summary>
    /// Hit strength is the info's base attack as a float; crit bonuses are not in it, since the
    /// damage methods receive the possibly crit-boosted amount separately as damage.
    /// </summary>
    public static float HitStrengthF(AttackInfo info)
    {
        return (info.attack);
    }

    /// <summary>
    /// Upper caps loaded from the tuning table by ApplyConfig; the literals are the defaults before
    /// it runs.
    /// </summary>
    public static float dodgeMaxLimit = 80f;

    // 闪避结算
    public static bool DodgeTest(Unit unit, AttackInfo info, TargetPick target, float levelFactor)
    {
        // Units with zero or negative dodge skip the roll entirely and never dodge. Example: dodge
        // 40 with levelFactor 1 against Energy damage becomes 40 * 0.75 = 30, so a roll under 30
        // out of 100 dodges.
        if (unit.dodge > 0)
        {
            float dodge = unit.dodge * levelFactor;
            dodge *= DodgeConfig.Get(info.damageType);
            // Chances at or above 99.999 succeed without rolling, so a full chance cannot be
            // missed by a roll at the top of the range; a successful dodge shows a popup and the
            // caller drops the attack.
            if (dodge >= 99.999f || UnityEngine.Random.Range(0f, 100f) < dodge)
            {
                BattleTextPopManager.DrawGoodState(CibaLocalization.GetScene("Dodge"), unit.faction, target.point, false, unit.boundRadius);
                return true;
            }
        }
        return false;
    }

    public static float absorptivityMaxLimit = 70f;

    public static float deflectionMaxLimit = 70f;

    public static float resistanceMaxLimit = 90f;

    public static float critProbMaxLimit = 80f;

    public static float armorPenetrationMaxLimit = 90f;

    public static float resistancePenetrationMaxLimit = 50f;

    public static float defencePenetrationMaxLimit = 90f;

    // 默认暴击额外增加的攻击百分比
    public static float defaultCritAttackAddPercent = 100f;    


    private class ImmuneConfig
    {
        /// <summary>
        /// Post-penetration resistance at or above this value makes an immune-flagged target ignore
        /// the hit; ApplyConfig replaces the default 40.
        /// </summary>
        public static float condition = 40;
    }

    /// <summary>
    /// 免疫判定
    /// </summary>
    /// <returns>是否免疫,如果免疫弹一个特效，免疫了去了</returns>
    public static bool ImmuneTest(Unit unit, float resistance ,Vector3 attackOnPos)
    {
        // The test is deterministic: there is no roll, only the threshold, and the popup appears
        // at attackOnPos only when it succeeds.
        if (resistance >= ImmuneConfig.condition)
        {
            BattleTextPopManager.DrawGoodState(CibaLocalization.GetScene("Immune"), unit.faction, attackOnPos, false, unit.boundRadius);
            return true;
        }
        return false;
    }

    private class DodgeConfig
    {
        public static float dodgeScaleOnEnergyExplosive = 0.75f;

        /// <summary>
        /// Either the Energy or the Explosive flag is enough to lower dodge; any other damage type
        /// keeps the full dodge chance.
        /// </summary>
        public static float Get(DamageType type)
        {
            if ((type & (DamageType.Energy | DamageType.Explosive)) != 0)
            {
                return dodgeScaleOnEnergyExplosive;
            }
            else
            {
                return 1f;
            }
        }
    }

    /// <summary>
    /// Absorption turns part of a shield hit into a negative result in DamageOnShield; GetProb
    /// decides whether it happens and GetRate how much of the raw attack is taken.
    /// </summary>
    private class AbsorbConfig
    {
        public static float absorptivityRateBase = 0.33f;

        public static float absorptivityRateAdd = 0.00330f;

        public static float absorptivityProbAdd = 1f;

        public static float absorptivityProbScaleOnEnergyExplosive = 1.25f;

        public static float absorptivityProbScaleOnParticle = 0.75f;

        /// <summary>
        /// 概率基础值
        /// </summary>
        public static float absorptivityProbBase;

        /// <summary>
        /// 概率棱长
        /// </summary>
        public static float absorptivityProbDHFactor;

        /// <summary>
        /// 比例棱长
        /// </summary>
        public static float absorptivityRateDHFactor;


        public static float GetRate(float absorptivity, DamageType type, float DHFactor)
        {
            // Example with defaults: absorptivity 30 gives 0.33 + 30 * 0.0033 = 0.429 before any
            // DHFactor scaling; the rate depends only on absorptivity and DHFactor.
            float rate = absorptivityRateBase + absorptivity * absorptivityRateAdd;
            if (absorptivityRateDHFactor > 0)
            {
                // A DHFactor of 1 (defence equal to hit strength) leaves the rate unchanged; with
                // a factor of 0.5, DHFactor 0.5 gives (0.5 - 1) * 0.5 + 1 = 0.75 times the rate
                // and DHFactor 1.5 gives 1.25 times. A zero or negative config value disables this
                // scaling.
                rate *= (DHFactor -1 ) * absorptivityRateDHFactor + 1;
            }
            return rate;
        }

        public static float GetProb(float absorptivity, DamageType type, float DHFactor)
        {
            // The probability is on a 0 to 100 scale and is compared against Random.Range(0, 100)
            // by DamageOnShield.
            float prop = absorptivityProbBase + absorptivity * absorptivityProbAdd;
            // Energy or Explosive takes precedence: a type that also carries the Particle flag
            // gets only the 1.25 scale, because the particle case is an else-if.
            if ((type & (DamageType.Energy | DamageType.Explosive)) != 0)
            {
                prop *= absorptivityProbScaleOnEnergyExplosive;
            }
            else if ((type & DamageType.Particle) != 0)
            {
                prop *= absorptivityProbScaleOnParticle;
            }
            if (absorptivityProbDHFactor > 0)
            {
                prop *= (DHFactor - 1) * absorptivityProbDHFactor + 1;       //将一DHFactor,调整概率增加
            }
            return prop;
        }
    }

    /// <summary>
    /// Holds the armor deflection numbers: GetProbDeflect gives the chance of the full-negation
    /// roll in DamageOnArmor, and GetProbBlock gives the block chance when a hit cannot beat the
    /// armor. It also holds the hull-damage reduction applied per point of deflection.
    /// </summary>
    private class DeflectConfig
    {
        public static float deflectionProbDHFactor;

        public static float deflectionProbBase;

        public static float deflectionProbAdd = 1f;

        public static float blockProbAdd = 0.01f;

        public static float blockProbBase = 85f;

        public static float hullDamageTransmittanceSubtract;


        public static float GetProbBlock(float deflection, DamageType type)
        {
            // Example with defaults: deflection 10 gives 10 * 0.01 + 85 = 85.1, so even zero
            // deflection leaves an 85% block chance.
            return deflection * blockProbAdd + blockProbBase;
        }

        public static float GetProbDeflect(float deflection, DamageType type, float DHFactor)
        {
            // Same shape as the absorption probability but without damage-type scaling; with base
            // 0 and add 1, deflection 20 is a 20% chance when DHFactor scaling is off.
            float probDeflect = deflectionProbBase + deflection * deflectionProbAdd;
            if (deflectionProbDHFactor > 0)
            {
                probDeflect *= (DHFactor - 1) * deflectionProbDHFactor + 1;       //将一DHFactor,调整概率增加
            }
            return probDeflect;
        }
    }

    /// <summary>
    /// 抵抗
    /// </summary>
    private class ResistConfig
    {
        /// <summary>
        /// Resistance after penetration must strictly exceed this before the resist roll is made;
        /// ApplyConfig replaces the default 30.
        /// </summary>
        public static float condition = 30;

        public static float resistProbAdd = 1;
        /// <summary>
        /// 概率基础值
        /// </summary>
        public static float resistProbBase;

        /// <summary>
        /// 概率棱长
        /// </summary>
        public static float resistProbDHFactor;


        public static float GetProb(float resistance, DamageType type, float DHFactor)
        {
            // Example with base 0 and add 1: resistance 35 after penetration gives a 35% chance
            // before any DHFactor scaling.
            float probResist = resistProbBase + resistance * resistProbAdd;
            if (resistProbDHFactor > 0)
            {
                probResist *= (DHFactor - 1) * resistProbDHFactor + 1;      //将一DHFactor,调整
            }
            return probResist;
        }
    }

    /// <summary>
    /// Returns the hull damage after mitigation and the unit's own hook, or 0 when immunity or
    /// resistance nullifies the hit. Real damage bypasses every step and passes through unchanged.
    /// </summary>
    public static int DamageOnUnit(Unit unit, Unit attacker, TargetPick target, Vector3 attackFromPos, AttackInfo info, bool crit, 
        int damage, int damageRaw, IDamageSource damageSource)
    {
        int actual_damage = 0;
        if (info.damageType != DamageType.Real)
        {
            float hitF = HitStrengthF(info);
            float defence = unit.defenceBuffed;
            // DHFactor is 1 when defence equals hit strength, below 1 when the hit is stronger,
            // and approaches 2 as defence dominates; here it only scales the resist chance.
            float DHFactor = 2f * defence / (defence + hitF);
            // Defence penetration is a percent: 20 penetration against defence 50 leaves 0.8 * 50
            // = 40 effective defence.
            float defenceReduceP = (100 - info.defencePenetration) * 0.01f * defence;
            // This is the attack's bonus percent against the target's defence type, indexed by the
            // enum's integer value.
            float defenceAdd = info.antiList[(int)unit.defenceType];

            float resist = unit.resistanceList.Resistance(info.damageType);
            float resistReduceP = resist * (100 - info.resistancePenetration) * 0.01f;
            // Immunity is checked before resistance and needs both the flag for this damage type
            // and effective resistance at or above ImmuneConfig.condition.
            if (unit.resistanceList.Immune(info.damageType))
            {
                if (ImmuneTest(unit, resistReduceP,target.point))
                    return 0;
            }
            // The resist roll only happens for flagged types whose effective resistance is
            // strictly above ResistConfig.condition.
            if (unit.resistanceList.Resist(info.damageType) && resistReduceP > ResistConfig.condition)
            {
                float probResist = ResistConfig.GetProb(resistReduceP, info.damageType, DHFactor);
                if (probResist >= 99.999f || UnityEngine.Random.Range(0f, 100f) < probResist)      //抵抗触发
                {
                    BattleTextPopManager.DrawGoodState(CibaLocalization.GetScene("Resist"), unit.faction, target.point, false, unit.boundRadius);
                    return 0;
                }
            }
            float percentf = (100 - resistReduceP) * 0.01f;
            float percentAdd = (100 + defenceAdd) * 0.01f;
            float percentDHF = hitF / (hitF + defenceReduceP);

            // Worked example: damage 100, defenceAdd 10, effective resistance 10 and hit 100
            // against effective defence 40 give 100 * 1.1 * 0.9 * (100 / 140) = 70.7, truncated to
            // 70. Non-real hits that survive the rolls always deal at least 1.
            actual_damage = (int)(damage * percentAdd * percentf * percentDHF);
            if (actual_damage < 1) actual_damage = 1;
        }
        else
        {
            actual_damage = damage;
        }

        int damageRes = actual_damage;
        // OnDamageBy receives the computed amount and may change damageRes by ref; the popup and
        // the return value use the adjusted number, and nothing is shown when it ends at zero or
        // below.
        unit.OnDamageBy(attacker, target, attackFromPos, info, crit, actual_damage, ref damageRes,damageSource);

        if (damageRes > 0)
        {
            BattleTextPopManager.DrawDamageUnit(damageRes, unit.faction, target.point, crit, unit.boundRadius);
        }
        return damageRes;
    }

    /// <summary>
    /// Works like DamageOnUnit but against a shield. It uses the Super column of the anti list and
    /// the shield's own defence and resistances, and it makes an absorption roll in place of the
    /// resist roll. A negative return value is the amount absorbed; 0 means the hit was nullified.
    /// </summary>
    public static int DamageOnShield(Unit unit, Shield shield, Unit attacker, TargetPick target, Vector3 attackFromPos, AttackInfo info, bool crit, int damage, int damageRaw, IDamageSource damageSource)
    {
        int actual_damage = 0;
        if (info.damageType != DamageType.Real)
        {
            float hitF = HitStrengthF(info);
            float defence = shield.defenceBuffed;
            float DHFactor = 2f * defence / (defence + hitF);
            float defenceReduceP = (100 - info.defencePenetration) * 0.01f * defence;
            float defenceAdd = info.antiList[(int)DefenceType.Super];

            float resist = shield.resistanceList.Resistance(info.damageType);
            float resistReduceP = resist * (100 - info.resistancePenetration) * 0.01f;
            if (shield.resistanceList.Immune(info.damageType))
            {
                // The immunity popup and the later popups use the owning unit's faction and bound
                // radius, not the shield's.
                if (ImmuneTest(unit, resistReduceP, target.point))
                    return 0;
            }

            float absorptivity = shield.resistanceList.Absorptivity(info.damageType);
            if (absorptivity > 0)
            {
                float probAbs = AbsorbConfig.GetProb(absorptivity, info.damageType, DHFactor);
                if (probAbs >= 99.999f || UnityEngine.Random.Range(0f, 100f) < probAbs)   //吸收触发
                {
                    // The absorbed share grows with defence relative to hit strength: defence 50
                    // against hit 150 gives 50 / 200 = 0.25.
                    float percentDHFAbs = defence / (hitF + defence);
                    float rateAbs = AbsorbConfig.GetRate(absorptivity, info.damageType, DHFactor); 
                    // Absorption is based on damageRaw, not the crit-adjusted damage. Example:
                    // 0.25 * rate 0.429 * raw 150 = 16.09, truncated to 16 and returned as -16.
                    int damageAbs = (int)(percentDHFAbs * rateAbs * damageRaw);
                    if (damageAbs > 0)
                    {
                        BattleTextPopManager.DrawGoodState(CibaLocalization.GetScene("ShieldAbsorb") + "+" + damageAbs, unit.faction, target.point, false, unit.boundRadius);
                        // Callers must read a negative result as absorbed, not as damage; in
                        // AttackInfo.AttackOn any result at or below zero ends the attack.
                        return -damageAbs;
                    }
                    else
                    {
                        BattleTextPopManager.DrawGoodState(CibaLocalization.GetScene("ShieldAbsorb"), unit.faction, target.point, false, unit.boundRadius);
                        // If truncation leaves nothing to absorb, the hit is still fully stopped
                        // and the method returns 0.
                        return 0;
                    }
                }
            }

            float percentf = (100 - resistReduceP) * 0.01f;
            float percentAdd = (100 + defenceAdd) * 0.01f;
            float percentDHF = hitF / (hitF + defenceReduceP);

            actual_damage = (int)(damage * percentAdd * percentf * percentDHF);
            if (actual_damage < 1) actual_damage = 1;
        }
        else
        {
            actual_damage = damage;
        }

        int damageRes = actual_damage;
        // The unit's shield hook may adjust the amount by ref before it is reported and returned.
        unit.OnShieldDamageBy(attacker, target, attackFromPos, info, crit, actual_damage, ref damageRes, damageSource);

        if (damageRes > 0)
        {
            BattleTextPopManager.DrawDamageUnit(damageRes, unit.faction, target.point, crit, unit.boundRadius);
        }
        return damageRes;
    }

    /// <summary>
    /// This is the share of armor defence that remains even at zero armor HP; the rest scales with
    /// the remaining HP.
    /// </summary>
    public static float armorRealDefenceBaseRate = 0.5f;

    /// <summary>
    /// This is the fraction of the excess over armor that reaches the hull when a hit overpowers
    /// the armor.
    /// </summary>
    public static float armorHullDamageTransmittance = 0.5f;

    /// <summary>
    /// Returns the damage that reaches the hull and reports through realDamageToArmor the damage
    /// dealt to the armor itself. Real damage and armorIgnore hits pass through untouched with no
    /// armor damage, and immunity, deflection or a block return 0.
    /// </summary>
    public static int DamageOnArmor(Unit unit, Armor armor, Unit attacker, TargetPick target, Vector3 attackFromPos, AttackInfo info, bool crit, int damage, int damageRaw,
       ref int realDamageToArmor, IDamageSource damageSource)
    {
        if (info.damageType == DamageType.Real)
        {
            realDamageToArmor = 0;
            return damage;
        }
        if (info.armorIgnore)
        {
            realDamageToArmor = 0;
            return damage;
        }

        float hitF = HitStrengthF(info);
        float defence = armor.armorBuffed;
        float DHFactor = 2f * defence / (defence + hitF);
        // This uses armor penetration rather than defence penetration: armor 100 with 40
        // penetration leaves 60.
        float defenceReduceP = (100 - info.armorPenetration) * 0.01f * defence;
        float defenceAdd = info.antiList[(int)DefenceType.Armor];

        float resist = armor.resistanceList.Resistance(info.damageType);
        float resistReduceP = resist * (100 - info.resistancePenetration) * 0.01f;
        // Armor weakens as its HP drops. With the 0.5 base rate, half HP gives 0.5 * 0.5 + 0.5 =
        // 0.75, so effective armor 60 becomes 45; at full HP it stays 60 and at zero HP it is 30.
        float percentArmor = ((float)armor.curArmorHp / armor.armorHp * (1 - armorRealDefenceBaseRate) + armorRealDefenceBaseRate) * defenceReduceP;
        float percentf = (100 - resistReduceP) * 0.01f;
        float percentAdd = (100 + defenceAdd) * 0.01f;

        if (armor.resistanceList.Immune(info.damageType))
        {
            if (ImmuneTest(unit, resistReduceP, target.point))
            {
                realDamageToArmor = 0;
                return 0;
            }
        }

        // Deflection is used again later: it adds to the block chance and, when positive, lowers
        // hull damage.
        var deflect = armor.resistanceList.Deflection(info.damageType);
        if (deflect > 0)
        {
            float probDeflect = DeflectConfig.GetProbDeflect(deflect, info.damageType, DHFactor);
            if (probDeflect >= 99.999f || UnityEngine.Random.Range(0f, 100f) < probDeflect)   //偏转触发
            {
                realDamageToArmor = 0;
                BattleTextPopManager.DrawGoodState(CibaLocalization.GetScene("ArmorDeflect"), unit.faction, target.point, false, unit.boundRadius);
                return 0;
            }
        }

        int actual_damage = 0;

        // Resetting here means the block return below leaves no stale armor damage in the caller's
        // variable.
        realDamageToArmor = 0;
            
        float penetrationArmor = hitF * percentAdd * percentf;//无视免伤的实际武器伤害
        float percentDHFArmor = hitF / (hitF + percentArmor);
        float destroyArmorP = 1f + info.armorDestroyAddPercent * 0.01f;
        // A hit whose strength after bonuses cannot exceed the effective armor never touches the
        // hull: it is either blocked outright or only wears the armor down.
        if (penetrationArmor <= percentArmor)    
        {
            float probBlock = DeflectConfig.GetProbBlock(deflect, info.damageType);
            float rollBlock = UnityEngine.Random.Range(0f, 100f);
            if (rollBlock < probBlock)
            {
                BattleTextPopManager.DrawGoodState(CibaLocalization.GetScene("ArmorBlock"), unit.faction, target.point, false, unit.boundRadius);
                return 0;
            }
            var damageF = (float)(damage);
            // Armor damage is scaled by the armor-destroy bonus; for example,
            // armorDestroyAddPercent 50 makes destroyArmorP 1.5. The result is at least 1 before
            // the hook.
            realDamageToArmor = (int)(damageF * percentAdd * percentf * percentDHFArmor * destroyArmorP);

            if (realDamageToArmor < 1) realDamageToArmor = 1;

            {
                int damageRes = realDamageToArmor;
                // OnArmorDamageBy may change the armor damage by ref, and the caller receives the
                // adjusted value.
                unit.OnArmorDamageBy(attacker, target, attackFromPos, info, crit, realDamageToArmor, ref damageRes, damageSource);
                realDamageToArmor = damageRes;
            }

            if (realDamageToArmor > 0)
            {
                BattleTextPopManager.DrawDamageArmor(realDamageToArmor, unit.faction, target.point, crit, unit.boundRadius);
            }
        }
        else
        {
            // Worked example: damage 100 and hit 100 with no bonuses against effective armor 45
            // give 100 * 100 / 145 = 68.97.
            float damageActualPercent = damage * percentAdd * percentf * percentDHFArmor;
            float damagePercent = damageActualPercent / armor.armorHp;
            // The cap scales the unit's hp by the fraction of armor HP this hit represents: 68.97
            // against armorHp 200 with hp 400 allows up to 137.9.
            float damageThroughArmor = damagePercent * unit.hp;   //防具免疫最多能穿透的HULL伤害

            // Only the excess over armor passes, halved by the default transmittance: (1 - 45 /
            // 100) * 0.5 = 0.275, so 68.97 becomes 18.97 toward the hull.
            float damageMitigatePercent = (1f - percentArmor / penetrationArmor) * armorHullDamageTransmittance;
            float damageTrueApply = damageMitigatePercent * damageActualPercent;

            if (damageTrueApply > damageThroughArmor)    //触发免伤机制,能穿透的HULL伤害少，扣除
            {
                damageTrueApply = damageThroughArmor;
            }
            if (deflect > 0)
            {
                // Each point of deflection removes hullDamageTransmittanceSubtract of the
                // remaining hull damage.
                damageTrueApply *= 1f - DeflectConfig.hullDamageTransmittanceSubtract * deflect;
            }
            // On this branch armor damage has no minimum of 1; in the example it becomes 68 and
            // hull damage becomes 18, both truncated.
            realDamageToArmor = (int)(damageActualPercent * destroyArmorP);
            actual_damage = (int)damageTrueApply;

            {
                int damageRes = realDamageToArmor;
                unit.OnArmorDamageBy(attacker, target, attackFromPos, info, crit, realDamageToArmor, ref damageRes, damageSource);
                realDamageToArmor = damageRes;
            }

            if (realDamageToArmor > 0)
            {
                BattleTextPopManager.DrawDamageArmor(realDamageToArmor, unit.faction, target.point, crit, unit.boundRadius);
            }
        }

        // The result is zero on the block-or-wear branch, since actual_damage is only set when the
        // hit overpowers the armor.
        return actual_damage;
    }
}
