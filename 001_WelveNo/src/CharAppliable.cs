/// <summary>
/// Decides whether a characteristic type can apply to a part by comparing the CharType value
/// against Begin and End marker values in the enum. Range tests are exclusive of the markers
/// themselves. Values above the physical marker apply to everything. Values in the skill ranges
/// need a matching skill on the part. The rest are matched by their thousands digit as a PartType,
/// with weapons further filtered by subtype, attack mode, attack mode description and damage type.
/// </summary>
public class CharAppliable
{
    public static bool ApplyCheck(Part part, CharType c)
    {
        // Checked first, so values above this marker never reach the skill tests below.
        if (c > CharType.Physical_CharType_Begin)
        {
            return true;
        }

        if (c > CharType.Skill_CharType_Begin)
        {
            // A part with no skills rejects every skill type, including ones outside the three
            // known ranges.
            if (part.skillInfoList.Count <= 0)
            {
                return false;
            }
            else
            {
                if (c > CharType.Skill_CooldownReducePercent_Begin && c < CharType.Skill_CooldownReducePercent_End)
                {
                    return part.skillInfoList.ContainSkillHasCooldown();
                }
                else if (c > CharType.Skill_LevelAdd_Begin && c < CharType.Skill_LevelAdd_End)
                {
                    return part.skillInfoList.ContainSkillCanLevelUp();
                }
                else if (c > CharType.Skill_AttrGainPercent_Begin && c < CharType.Skill_AttrGainPercent_End)
                {
                    return part.skillInfoList.ContainSkillCanAttrGain();
                }
                else
                {
                    return false;
                }
            }
        }

        // Integer division picks the part category from the thousands digit. For example, a value
        // of 2005 gives (PartType)2.
        PartType type = (PartType)((int)c / 1000);
        // A weapon part accepts only weapon-category types. Any other part accepts a type exactly
        // when its category equals the part's own type.
        if (part.partType == PartType.Weapon)
        {
            if (type == PartType.Weapon)
            {
                // Anything below this marker applies to every weapon, whatever its subtype or
                // mode.
                if (c < CharType.Weapon_AttackAdd_End)
                {
                    return true;
                }
                else if (c > CharType.Weapon_AttackAdd_End && c < CharType.Weapon_HeavyAttackAdd_End)
                {
                    return part.partSub == PartSub.WeaponHeavy;
                }
                else if (c > CharType.Weapon_HeavyAttackAdd_End && c < CharType.Weapon_LightAttackAdd_End)
                {
                    return part.partSub == PartSub.WeaponLight;
                }
                else
                {
                    Weapon w = part.partImp as Weapon;
                    AttackMode mode = w.attackMode;
                    if (c > CharType.Weapon_Normal_Begin && c < CharType.Weapon_Normal_End)
                    {
                        return mode == AttackMode.Normal;
                    }
                    else if (c > CharType.Weapon_DPCorCooldown_Begin && c < CharType.Weapon_DPCorCooldown_End)
                    {
                        // DPC mode counts only with a positive cooldown; Cooldown mode counts
                        // unconditionally.
                        return (mode == AttackMode.DPC && w.cooldown > 0) || mode == AttackMode.Cooldown;
                    }
                    else if (c > CharType.Weapon_DPC_Begin && c < CharType.Weapon_DPC_End)
                    {
                        return mode == AttackMode.DPC && w.cooldown > 0;
                    }
                    else
                    {
                        AttackModeDesc amd = w.weaponInfo.attackModeDesc;
                        if (c > CharType.Weapon_SpecifiedAttackModeDesc_Begin && c < CharType.Weapon_SpecifiedAttackModeDesc_End)
                        {
                            // The offset past the Begin marker, minus one, is the AttackModeDesc
                            // value. Begin+1 matches description 0 and Begin+3 matches description
                            // 2.
                            return (c - CharType.Weapon_SpecifiedAttackModeDesc_Begin - 1) == (int)amd;
                        }
                        else
                        {
                            DamageType dt = (part.partImp as Weapon).weaponInfo.damageType;
                            // Damage type is tested as bit flags, so a weapon with both Kinetic
                            // and Explosive matches both percent types.
                            if (c == CharType.WeaponKineticAttackAddPercent && (int)(dt & DamageType.Kinetic) > 0)
                            {
                                return true;
                            }
                            else if (c == CharType.WeaponEnergyAttackAddPercent && (int)(dt & DamageType.Energy) > 0)
                            {
                                return true;
                            }
                            else if (c == CharType.WeaponExplosiveAttackAddPercent && (int)(dt & DamageType.Explosive) > 0)
                            {
                                return true;
                            }
                            else if (c == CharType.WeaponParticleAttackAddPercent && (int)(dt & DamageType.Particle) > 0)
                            {
                                return true;
                            }
                            else if (c == CharType.WeaponQuantumAttackAddPercent && (int)(dt & DamageType.Quantum) > 0)
                            {
                                return true;
                            }

                            return false;
                        }
                    }
                }
            }
            else
            {
                return false;
            }
        }
        else if (part.partType == type)
        {
            return true;
        }

        return false;
    }

    public static bool ApplyCheckSimpleUnit(Unit unit, CharType ch)
    {
        // Simple units accept every characteristic type.
        return true;
    }
}
