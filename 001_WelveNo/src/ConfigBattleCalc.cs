/*
 * Holds combat tuning values: caps on dodge, absorption, deflection, resistance, crit and
 * penetration, plus the probability bases and increments behind them. Init reads the BattleCalc
 * XML into the static instance _ and then calls AttackCalc.ApplyConfig, so the attack calculation
 * sees the new values only after a load has succeeded.
 */
using System.Xml.Serialization;
using UnityEngine;
using System;

[XmlRoot("BattleCalc")]
public class ConfigBattleCalc
{
    /// <summary>
    /// Each field is filled by the XML serializer from the child element of the same name.
    /// </summary>
    public CibaXmlField<float> DodgeMaxLimit;
    public CibaXmlField<float> AbsorptivityMaxLimit;
    public CibaXmlField<float> DeflectionMaxLimit;
    public CibaXmlField<float> ResistanceMaxLimit;
    public CibaXmlField<float> CritProbMaxLimit;
    public CibaXmlField<float> ArmorPenetrationMaxLimit;
    public CibaXmlField<float> ResistancePenetrationMaxLimit;
    public CibaXmlField<float> DefencePenetrationMaxLimit;
    public CibaXmlField<float> DefaultCritAttackAddPercent;
    public CibaXmlField<float> ArmorRealDefenceBaseRate;
    public CibaXmlField<float> ArmorHullDamageTransmittance;
    public CibaXmlField<float> ImmuneCondition;
    public CibaXmlField<float> DodgeScaleOnEnergyExplosive;
    public CibaXmlField<float> AbsorptivityRateBase;
    public CibaXmlField<float> AbsorptivityRateAdd;
    public CibaXmlField<float> AbsorptivityProbBase;
    public CibaXmlField<float> AbsorptivityProbAdd;
    public CibaXmlField<float> AbsorptivityProbScaleOnEnergyExplosive;
    public CibaXmlField<float> AbsorptivityProbScaleOnParticle;
    public CibaXmlField<float> AbsorptivityRateDHFactor;
    public CibaXmlField<float> AbsorptivityProbDHFactor;
    public CibaXmlField<float> ResistCondition;
    public CibaXmlField<float> ResistProbBase;
    public CibaXmlField<float> ResistProbAdd;
    public CibaXmlField<float> ResistProbDHFactor;
    public CibaXmlField<float> DeflectionProbBase;
    public CibaXmlField<float> DeflectionProbAdd;
    public CibaXmlField<float> DeflectionProbDHFactor;
    public CibaXmlField<float> DeflectionBlockProbBase;
    public CibaXmlField<float> DeflectionBlockProbAdd;
    public CibaXmlField<float> DeflectionBlockDefenceAdd;
    public CibaXmlField<float> DeflectionHullDamageTransmittanceSubtract;

    /// <summary>
    /// Shared instance used everywhere; each successful Init replaces it.
    /// </summary>
    public static ConfigBattleCalc _;

    public static bool Init()
    {
        try
        {
            // If loading throws, the assignment never happens and _ keeps its previous value; a
            // null result does overwrite it.
            _ = CibaResourceManager.instance.LoadXmlData<ConfigBattleCalc>("Data/Config", "BattleCalc", true);
        }
        catch (Exception e)
        {
            CibaLog.Error("ConfigBattleCalc Init fail: " + e.Message, e.StackTrace, null);
            return false;
        }
        if (_ == null)
        {
            CibaLog.Error("ConfigBattleCalc Init fail(null)", null);
            return false;
        }

        // Runs only after the null check, so AttackCalc never receives a missing config; calling
        // Init again to reload also reapplies it.
        AttackCalc.ApplyConfig();

        return true;
    }
    
}
