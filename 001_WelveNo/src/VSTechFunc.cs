/*
 * Maps each talent technology type to the characteristics it grants and applies them to a player's
 * global characteristic sets. Init fills the static table and must run before RunTechCharFunc;
 * VSTalentTechDefine.Init calls it. RunTechCharFunc multiplies the tech's value and value2 by the
 * level and wraps the results as global characteristics. It adds them either to the set of one
 * defence type or to the set of each listed name.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// chars[0] receives the tech's value and chars[1] receives value2; any further entries are not
/// used. target chooses whether defenceType or name picks the sets.
/// </summary>
public class VSTalentTechFuncDefine
{
    public CharType[] chars;
    public DefenceType defenceType;
    public string[] name;
    public VSTalentTechFuncTarget target;
}

public class VSTechFunc
{
    private static Dictionary<VSTalentTechType, VSTalentTechFuncDefine> func = new Dictionary<VSTalentTechType, VSTalentTechFuncDefine>();

    public static void RunTechCharFunc(InfoTalentTech tech, int techLevel, PlayerGlobalChars chars)
    {
        VSTalentTechFuncDefine techFunc;
        // Tech types absent from the table add nothing.
        if (func.TryGetValue(tech.type, out techFunc))
        {
            // The bonus scales linearly with level; for example, value 0.05 at level 3 gives 0.15.
            float val = tech.value * techLevel;
            // One Characteristic instance is built and the same object is added to every matched
            // name set.
            Characteristic charAdd = new Characteristic(TalentTechCharProvider.inst, techFunc.chars[0], val, CharScope.Global, TalentTechCharProvider.Remark(), -1);

            if (techFunc.target == VSTalentTechFuncTarget.DefenceType)
            {
                chars.GetDefenceTypeChars(techFunc.defenceType).Add(charAdd);
            }
            else if (techFunc.target == VSTalentTechFuncTarget.NameMatch)
            {
                for(int i = 0; i < techFunc.name.Length; ++i)
                {
                    chars.GetOrCreateNameMatchChars(techFunc.name[i]).Add(charAdd);
                }
            }

            // The second characteristic is added only when the definition lists at least two
            // types, and it goes to the same target sets as the first.
            if (techFunc.chars.Length > 1)
            {
                float val2 = tech.value2 * techLevel;
                Characteristic charAdd2 = new Characteristic(TalentTechCharProvider.inst, techFunc.chars[1], val2, CharScope.Global, TalentTechCharProvider.Remark(), -1);

                if (techFunc.target == VSTalentTechFuncTarget.DefenceType)
                {
                    chars.GetDefenceTypeChars(techFunc.defenceType).Add(charAdd2);
                }
                else if (techFunc.target == VSTalentTechFuncTarget.NameMatch)
                {
                    for (int i = 0; i < techFunc.name.Length; ++i)
                    {
                        chars.GetOrCreateNameMatchChars(techFunc.name[i]).Add(charAdd2);
                    }
                }
            }
        }
    }
    public static void Init()
    {
        // Clearing first keeps a repeated Init from throwing, because Dictionary.Add rejects a key
        // that is already present. The "Base" and "Turret" entry adds both of its characteristics
        // to each of the two name sets.
        func.Clear();

        { func.Add(VSTalentTechType.LightAttackAdd, new VSTalentTechFuncDefine() { target = VSTalentTechFuncTarget.DefenceType, defenceType = DefenceType.Light, chars = new CharType[] { CharType.WeaponAttackAddPercent } }); }
        { func.Add(VSTalentTechType.LightHpAdd, new VSTalentTechFuncDefine() { target = VSTalentTechFuncTarget.DefenceType, defenceType = DefenceType.Light, chars = new CharType[] { CharType.HpAddPercent } }); }
        { func.Add(VSTalentTechType.LightDodgeAdd, new VSTalentTechFuncDefine() { target = VSTalentTechFuncTarget.DefenceType, defenceType = DefenceType.Light, chars = new CharType[] { CharType.Dodge } }); }
        { func.Add(VSTalentTechType.LightSpeedAdd, new VSTalentTechFuncDefine() { target = VSTalentTechFuncTarget.DefenceType, defenceType = DefenceType.Light, chars = new CharType[] { CharType.MoveSpeedAdd, CharType.WeaponRateAddPercent } }); }

        { func.Add(VSTalentTechType.MiddleAttackAdd, new VSTalentTechFuncDefine() { target = VSTalentTechFuncTarget.DefenceType, defenceType = DefenceType.Middle, chars = new CharType[] { CharType.WeaponAttackAddPercent } }); }
        { func.Add(VSTalentTechType.MiddleHpAdd, new VSTalentTechFuncDefine() { target = VSTalentTechFuncTarget.DefenceType, defenceType = DefenceType.Middle, chars = new CharType[] { CharType.HpAddPercent } }); }
        { func.Add(VSTalentTechType.MiddleDefencePenAdd, new VSTalentTechFuncDefine() { target = VSTalentTechFuncTarget.DefenceType, defenceType = DefenceType.Middle, chars = new CharType[] { CharType.WeaponDefencePenetrate } }); }
        { func.Add(VSTalentTechType.MiddleCritAdd, new VSTalentTechFuncDefine() { target = VSTalentTechFuncTarget.DefenceType, defenceType = DefenceType.Middle, chars = new CharType[] { CharType.WeaponCritProbAdd, CharType.WeaponCritAttackAddPercent } }); }
        
        { func.Add(VSTalentTechType.HeavyAttackAdd, new VSTalentTechFuncDefine() { target = VSTalentTechFuncTarget.DefenceType, defenceType = DefenceType.Heavy, chars = new CharType[] { CharType.WeaponAttackAddPercent } }); }
        { func.Add(VSTalentTechType.HeavyHpAdd, new VSTalentTechFuncDefine() { target = VSTalentTechFuncTarget.DefenceType, defenceType = DefenceType.Heavy, chars = new CharType[] { CharType.HpAddPercent } }); }
        { func.Add(VSTalentTechType.HeavyShieldHpAdd, new VSTalentTechFuncDefine() { target = VSTalentTechFuncTarget.DefenceType, defenceType = DefenceType.Heavy, chars = new CharType[] { CharType.HpAddPercent } }); }
        { func.Add(VSTalentTechType.HeavyShieldDefenceAdd, new VSTalentTechFuncDefine() { defenceType = DefenceType.Heavy, chars = new CharType[] { CharType.ShieldHpAdd, CharType.ShieldDefenceAddPercent } }); }

        { func.Add(VSTalentTechType.BulidAttackAdd, new VSTalentTechFuncDefine() { target = VSTalentTechFuncTarget.NameMatch, name = new string[] { "Base", "Turret" }, chars = new CharType[] { CharType.HpAddPercent, CharType.WeaponAttackAddPercent } }); }
    }
}
