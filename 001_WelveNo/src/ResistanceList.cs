
/// <summary>
/// Holds per-damage-type defence values and looks them up by damage type. ResistanceListInfo builds
/// five-slot attribute arrays from a part's characteristics and copies their totals into a
/// ResistanceList through Apply. Every array uses the index order 0 Kinetic, 1 Energy, 2 Explosive,
/// 3 Particle, 4 Quantum, and each lookup tests the DamageType bits in that same order. LoadUnit,
/// LoadShield and LoadArmor each choose which characteristic types feed the arrays, and each clears
/// the arrays it does not use.
/// </summary>
public class ResistanceList
{
    /// <summary>
    /// Kinetic,Energy,Explosive,Particle,Quantum
    /// </summary>
    public float[] resistanceList = new float[5];

    /// <summary>
    /// Kinetic, Energy, Explosive, Particle, Quantum
    /// </summary>
    public float[] absorptivityList = new float[5];

    /// <summary>
    /// Kinetic, Energy, Explosive, Particle, Quantum
    /// </summary>
    public float[] deflectionList = new float[5];

    /// <summary>
    /// Immunity flag per damage type, in the same index order and copied from
    /// ResistanceListInfo.immune.
    /// </summary>
    public bool[] immuneList = new bool[5];

    /// <summary>
    /// Resist flag per damage type, copied from ResistanceListInfo.resist.
    /// </summary>
    public bool[] resistList = new bool[5];

    /// <summary>
    /// Returns the entry for the first bit of type that is set, testing Kinetic first. A combined
    /// Energy and Explosive value returns resistanceList[1]. When none of the five bits is set, it
    /// returns 0.
    /// </summary>
    public float Resistance(DamageType type)
    {
        if ((type & DamageType.Kinetic) > 0)
        {
            return resistanceList[0];
        }
        if ((type & DamageType.Energy) > 0)
        {
            return resistanceList[1];
        }
        if ((type & DamageType.Explosive) > 0)
        {
            return resistanceList[2];
        }
        if ((type & DamageType.Particle) > 0)
        {
            return resistanceList[3];
        }
        if ((type & DamageType.Quantum) > 0)
        {
            return resistanceList[4];
        }
        return 0;
    }
    /// <summary>
    /// Uses the same first-set-bit order as Resistance and returns 0 when no listed bit is set.
    /// </summary>
    public float Absorptivity(DamageType type)
    {
        if ((type & DamageType.Kinetic) > 0)
        {
            return absorptivityList[0];
        }
        if ((type & DamageType.Energy) > 0)
        {
            return absorptivityList[1];
        }
        if ((type & DamageType.Explosive) > 0)
        {
            return absorptivityList[2];
        }
        if ((type & DamageType.Particle) > 0)
        {
            return absorptivityList[3];
        }
        if ((type & DamageType.Quantum) > 0)
        {
            return absorptivityList[4];
        }
        return 0;
    }
    /// <summary>
    /// Uses the same first-set-bit order and returns 0 when no listed bit is set.
    /// </summary>
    public float Deflection(DamageType type)
    {
        if ((type & DamageType.Kinetic) > 0)
        {
            return deflectionList[0];
        }
        if ((type & DamageType.Energy) > 0)
        {
            return deflectionList[1];
        }
        if ((type & DamageType.Explosive) > 0)
        {
            return deflectionList[2];
        }
        if ((type & DamageType.Particle) > 0)
        {
            return deflectionList[3];
        }
        if ((type & DamageType.Quantum) > 0)
        {
            return deflectionList[4];
        }
        return 0;
    }
    /// <summary>
    /// Uses the same first-set-bit order and returns false when no listed bit is set.
    /// </summary>
    public bool Immune(DamageType type)
    {
        if ((type & DamageType.Kinetic) > 0)
        {
            return immuneList[0];
        }
        if ((type & DamageType.Energy) > 0)
        {
            return immuneList[1];
        }
        if ((type & DamageType.Explosive) > 0)
        {
            return immuneList[2];
        }
        if ((type & DamageType.Particle) > 0)
        {
            return immuneList[3];
        }
        if ((type & DamageType.Quantum) > 0)
        {
            return immuneList[4];
        }
        return false;
    }
    /// <summary>
    /// Uses the same first-set-bit order and returns false when no listed bit is set.
    /// </summary>
    public bool Resist(DamageType type)
    {
        if ((type & DamageType.Kinetic) > 0)
        {
            return resistList[0];
        }
        if ((type & DamageType.Energy) > 0)
        {
            return resistList[1];
        }
        if ((type & DamageType.Explosive) > 0)
        {
            return resistList[2];
        }
        if ((type & DamageType.Particle) > 0)
        {
            return resistList[3];
        }
        if ((type & DamageType.Quantum) > 0)
        {
            return resistList[4];
        }
        return false;
    }
}


public class ResistanceListInfo
{
    /// <summary>
    /// Matches the five entries of types and the five-slot arrays in ResistanceList; Apply loops up
    /// to this count.
    /// </summary>
    public const int length = 5;
    /// <summary>
    /// Damage type names in the index order that all the arrays use.
    /// </summary>
    private static string[] types = new string[] {
        DamageType.Kinetic.ToString(),
        DamageType.Energy.ToString(),
        DamageType.Explosive.ToString(),
        DamageType.Particle.ToString(),
        DamageType.Quantum.ToString(),
    };
    /// <summary>
    /// Each percent array receives its own upper limit from AttackCalc.
    /// </summary>
    public PartAttributePercentArray resistance = new PartAttributePercentArray("resistance", "Resistance", "DamageType", types, AttackCalc.resistanceMaxLimit);
    public PartAttributePercentArray absorptivity = new PartAttributePercentArray("absorptivity", "Absorptivity", "DamageType", types, AttackCalc.absorptivityMaxLimit);
    public PartAttributePercentArray deflection = new PartAttributePercentArray("deflection", "Deflection", "DamageType", types, AttackCalc.deflectionMaxLimit);
    public PartAttributeBoolArray immune = new PartAttributeBoolArray("immune", "Immune", "DamageType", types);
    public PartAttributeBoolArray resist = new PartAttributeBoolArray("resist", "Resist", "DamageType", types);

    /// <summary>
    /// Only arrays flagged valid are shown in the info text.
    /// </summary>
    public void ToInfoText(PartInfoCollector pi)
    {
        if (resistance.valid) pi.Add(resistance);
        if (absorptivity.valid) pi.Add(absorptivity);
        if (deflection.valid) pi.Add(deflection);
        if (immune.valid) pi.Add(immune);
        if (resist.valid) pi.Add(resist);
    }

    /// <summary>
    /// Overwrites all five slots of every list on each call. Percent arrays contribute their
    /// computed totals, while the two flag arrays are copied as they stand.
    /// </summary>
    public void Apply(ResistanceList l)
    {
        for (int i = 0; i < length; ++i)
        {
            l.resistanceList[i] = resistance.GetTotal(i);
            l.absorptivityList[i] = absorptivity.GetTotal(i);
            l.deflectionList[i] = deflection.GetTotal(i);
            l.resistList[i] = resist.array[i];
            l.immuneList[i] = immune.array[i];
        }
    }

    /// <summary>
    /// Configures the arrays for the unit itself. Resistance and immunity come from general
    /// characteristics, absorptivity and deflection are cleared, and each resistance slot receives
    /// both its own per-type characteristic and the shared ResistanceAll one.
    /// </summary>
    public void LoadUnit(Part part)
    {
        if (part != null)
        {
            resistance.LoadChar(part, 0, CharType.ResistanceKinetic, CharType.ResistanceAll);
            resistance.LoadChar(part, 1, CharType.ResistanceEnergy, CharType.ResistanceAll);
            resistance.LoadChar(part, 2, CharType.ResistanceExplosive, CharType.ResistanceAll);
            resistance.LoadChar(part, 3, CharType.ResistanceParticle, CharType.ResistanceAll);
            resistance.LoadChar(part, 4, CharType.ResistanceQuantum, CharType.ResistanceAll);

            absorptivity.Clear();
            deflection.Clear();

            immune.LoadChar(part, 0, CharType.ImmuneKinetic);
            immune.LoadChar(part, 1, CharType.ImmuneEnergy);
            immune.LoadChar(part, 2, CharType.ImmuneExplosive);
            immune.LoadChar(part, 3, CharType.ImmuneParticle);
            immune.LoadChar(part, 4, CharType.ImmuneQuantum);

            // When ResistAll is present, all five resist flags are set and the per-type resist
            // characteristics are not read at all.
            bool resistAll = part.charList.GetCharBool(CharType.ResistAll);
            if (resistAll)
            {
                resist.array[0] = true;
                resist.array[1] = true;
                resist.array[2] = true;
                resist.array[3] = true;
                resist.array[4] = true;
            }
            else
            {
                resist.LoadChar(part, 0, CharType.ResistKinetic);
                resist.LoadChar(part, 1, CharType.ResistEnergy);
                resist.LoadChar(part, 2, CharType.ResistExplosive);
                resist.LoadChar(part, 3, CharType.ResistParticle);
                resist.LoadChar(part, 4, CharType.ResistQuantum);
            }
        }
    }
    /// <summary>
    /// Configures the arrays for the shield. It loads resistance, immunity and absorptivity from
    /// shield characteristics and clears deflection and resist.
    /// </summary>
    public void LoadShield(Part part)
    {
        if (part != null)
        {
            resistance.LoadChar(part, 0, CharType.ShieldResistanceKinetic, CharType.ShieldResistanceAll);
            resistance.LoadChar(part, 1, CharType.ShieldResistanceEnergy, CharType.ShieldResistanceAll);
            resistance.LoadChar(part, 2, CharType.ShieldResistanceExplosive, CharType.ShieldResistanceAll);
            resistance.LoadChar(part, 3, CharType.ShieldResistanceParticle, CharType.ShieldResistanceAll);
            resistance.LoadChar(part, 4, CharType.ShieldResistanceQuantum, CharType.ShieldResistanceAll);

            deflection.Clear();
            resist.Clear();

            immune.LoadChar(part, 0, CharType.ShieldImmuneKinetic);
            immune.LoadChar(part, 1, CharType.ShieldImmuneEnergy);
            immune.LoadChar(part, 2, CharType.ShieldImmuneExplosive);
            immune.LoadChar(part, 3, CharType.ShieldImmuneParticle);
            immune.LoadChar(part, 4, CharType.ShieldImmuneQuantum);

            absorptivity.LoadChar(part, 0, CharType.ShieldAbsorptivityKinetic, CharType.ShieldAbsorptivityAll);
            absorptivity.LoadChar(part, 1, CharType.ShieldAbsorptivityEnergy, CharType.ShieldAbsorptivityAll);
            absorptivity.LoadChar(part, 2, CharType.ShieldAbsorptivityExplosive, CharType.ShieldAbsorptivityAll);
            absorptivity.LoadChar(part, 3, CharType.ShieldAbsorptivityParticle, CharType.ShieldAbsorptivityAll);
            absorptivity.LoadChar(part, 4, CharType.ShieldAbsorptivityQuantum, CharType.ShieldAbsorptivityAll);
        }
    }
    /// <summary>
    /// Configures the arrays for armor. It loads resistance, immunity and deflection from armor
    /// characteristics and clears absorptivity and resist.
    /// </summary>
    public void LoadArmor(Part part)
    {
        if (part != null)
        {
            resistance.LoadChar(part, 0, CharType.ArmorResistanceKinetic, CharType.ArmorResistanceAll);
            resistance.LoadChar(part, 1, CharType.ArmorResistanceEnergy, CharType.ArmorResistanceAll);
            resistance.LoadChar(part, 2, CharType.ArmorResistanceExplosive, CharType.ArmorResistanceAll);
            resistance.LoadChar(part, 3, CharType.ArmorResistanceParticle, CharType.ArmorResistanceAll);
            resistance.LoadChar(part, 4, CharType.ArmorResistanceQuantum, CharType.ArmorResistanceAll);

            absorptivity.Clear();
            resist.Clear();

            immune.LoadChar(part, 0, CharType.ArmorImmuneKinetic);
            immune.LoadChar(part, 1, CharType.ArmorImmuneEnergy);
            immune.LoadChar(part, 2, CharType.ArmorImmuneExplosive);
            immune.LoadChar(part, 3, CharType.ArmorImmuneParticle);
            immune.LoadChar(part, 4, CharType.ArmorImmuneQuantum);

            deflection.LoadChar(part, 0, CharType.ArmorDeflectionKinetic, CharType.ArmorDeflectionAll);
            deflection.LoadChar(part, 1, CharType.ArmorDeflectionEnergy, CharType.ArmorDeflectionAll);
            deflection.LoadChar(part, 2, CharType.ArmorDeflectionExplosive, CharType.ArmorDeflectionAll);
            deflection.LoadChar(part, 3, CharType.ArmorDeflectionParticle, CharType.ArmorDeflectionAll);
            deflection.LoadChar(part, 4, CharType.ArmorDeflectionQuantum, CharType.ArmorDeflectionAll);
        }
    }

}
