/*
 * Static helpers for attribute display: a localized name from the "Attribute" category and a
 * numeric sort rank per key. Ranks cluster by group: power at 0, types and resistances at 10–16,
 * armor in the 20s, shield in the 30s, hull in the 40s, attack from 100, penetration around 120,
 * range at 150 and total DPS at 200. Some keys share a rank, for example DPS and Attack are both
 * 100.
 */
using System.Collections.Generic;

public static class PartAttributeConfig
{
    public static string space = " ";

    //排序
    static Dictionary<string, int> _sort = new Dictionary<string, int>() {
          { "PowerUsed",0 },
          { "PowerCost",0 },
          { "DefenceType",10 },
        { "DamageType",10 },

        { "Resistance",11 },
        { "Absorptivity",12 },
        { "Deflection",13 },
        { "Immune",14 },
        { "Resist",15 },
        { "WeaponAnti",16 },
        { "ArmorHp",20},
        { "Armor",21},
        { "ArmorRps",22 },
        { "ShieldHp" ,30 },
        { "ShieldRps" ,31 },
        { "ShieldDefence",32 },
        { "Hp",40},
        { "HpRps",41},
        { "Defence",42},
        { "PowerSupply",43},
        { "MoveSpeed",44},


        { "DPS",100},
        { "DPH",101},
        { "AttackDPC",102},
        { "Attack",100},
        { "AttackCount",101},
        { "FireRate",102},
        { "CoolRate",103},
        { "Cooldown",104},
        { "Duration",105},
        { "CritProb",110},
        { "CritAttackAddPercent",111},
        { "BackHitCrit",112},
        { "BackHitCritAttackAddPercent",113},
        { "HitStrengthAddPercent",114},
        { "ArmorDestroyAddPercent",115},
        { "ArmorIgnore" ,116},
        { "FireDistance" ,150},
        { "DefencePenetration" ,120},
        { "ArmorPenetration" ,121},
        { "ResistancePenetration" ,122},




        { "TotalDPS",200},
        };


    public static string GetAttribueName(string key)
    {
        return CibaLocalization.GetCore("Attribute", key);
    }

    public static int GetSort(string name)
    {
        try
        {
           // A key missing from the table throws, and the catch maps it to 999. A null name also
           // lands there.
           return _sort[name];
        }
        catch (System.Exception)
        {
            return 999;
        }
    }
}
