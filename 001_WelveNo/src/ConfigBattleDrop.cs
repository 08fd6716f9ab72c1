/*
 * Holds battle reward tuning: money bases per game mode, magic-find levels, drop amount ranges and
 * caps, loot-table randomizers and the weights for fast-fight drop quality. Init loads the
 * BattleDrop XML and then builds the weighted picker for fast-fight drops. The static getters
 * choose the table by game mode and read it using the mission id and difficulty.
 */
using System.Xml.Serialization;
using UnityEngine;
using System;

[XmlRoot("BattleDrop")]
public class ConfigBattleDrop
{
    public CibaXmlValueGrowthFloat PointForDrop;
    /// <summary>
    /// One growth entry per difficulty, each read from an element named Diffcult;
    /// GetMoneyRewardBase indexes this array by difficulty.
    /// </summary>
    [XmlArrayItem("Diffcult")]
    public CibaXmlValueGrowthInt[] MissionMoneyRewardBase;
    public CibaXmlValueGrowthInt EndlessMoneyRewardBase;
    public CibaXmlValueGrowthInt PirateMoneyRewardBase;
    public CibaXmlField<float> BossDropMoneyRewardBaseFactor;
    public CibaXmlField<int> LootMoneyAmountMaxLimit;
    public CibaXmlField<float> PirateLootMoneyFactor;
    public CibaXmlField<float> LoseLootFactor;
    public CibaXmlField<int> BaseExpReward;
    public CibaXmlField<int> DropBlueprintTypeMaxCount;

    [XmlElement("DropLootRandom")]
    public ConfigRewardRandom DropLootRandom;
    [XmlElement("BossDropLootRandom")]
    public ConfigRewardRandom BossDropLootRandom;

    [XmlElement("FastRewardRandom")]
    public ConfigRewardRandom FastRewardRandom;

    [XmlArrayItem("Diffcult")]
    public CibaXmlValueGrowthFloat[] MFLevelMission;
    public CibaXmlValueGrowthFloat MFLevelEndless;
    public CibaXmlValueGrowthFloat MFLevelPirate;

    public CibaXmlField<float> MissionDropRewardProb;

    public CibaXmlRangeFloat DropMoneyFactor;

    public CibaXmlRangeInt DropBillAmount;
    public CibaXmlRangeInt DropBlueprintAmount;
    public CibaXmlRangeInt DropFastFightTokenAmount;

    public CibaXmlField<int> DropBillMaxCount;
    public CibaXmlField<int> DropBlueprintMaxCount;
    public CibaXmlField<float> DropPartMaxCount;
    public CibaXmlField<int> DropFastFightTokenMaxCount;

    [XmlArrayItem("Quality")]
    public CibaXmlProb<string>[] FastFightDropProb;
    /// <summary>
    /// Not in the XML; Init builds it from FastFightDropProb, and it stays null if no load has
    /// succeeded.
    /// </summary>
    [XmlIgnore]
    public CibaWeightEvent<string> weFastFightDrop;
    public CibaXmlRangeInt FastFightDropBlueprintAmount;

    public static ConfigBattleDrop _;
    public static ConfigBattleDrop instance { get { return _; } }
    public static bool Init()
    {
        try
        {
            _ = CibaResourceManager.instance.LoadXmlData<ConfigBattleDrop>("Data/Config", "BattleDrop", true);
        }
        catch (Exception e)
        {
            CibaLog.Error("ConfigBattleDrop Init fail: " + e.Message, e.StackTrace, null);
            return false;
        }
        if (_ == null)
        {
            CibaLog.Error("ConfigBattleDrop Init fail(null)", null);
            return false;
        }
        // Built only after the null check, because it reads the array that was just deserialized.
        _.weFastFightDrop = CibaXmlProb<string>.CreateWeightEvent(_.FastFightDropProb);

        return true;
    }
    /// <summary>
    /// Draws one weighted quality string; this needs Init to have succeeded first, since it reads
    /// _.weFastFightDrop.
    /// </summary>
    public static string RandomGet_FastFightDropType()
    {
        return _.weFastFightDrop.Get();
    }
    /// <summary>
    /// Mission mode picks the per-difficulty entry and passes 0 as the second argument. Endless
    /// ignores difficulty. Pirate uses one table and passes difficulty as the second argument. Any
    /// other mode returns 0. For Mission, a difficulty outside the array's range throws.
    /// </summary>
    public static int GetMoneyRewardBase(VSGameMode mode, int diffcult,int missionId)
    {
        int result = 0;
        switch (mode)
        {
            case VSGameMode.Mission:
                result = _.MissionMoneyRewardBase[diffcult].Get(missionId, 0);
                break;
            case VSGameMode.Endless:
                result = _.EndlessMoneyRewardBase.Get(missionId, 0);
                break;
            case VSGameMode.Pirate:
                result = _.PirateMoneyRewardBase.Get(missionId, diffcult);
                break;
        }
        return result;
    }
    /// <summary>
    /// Uses the same mode and difficulty routing as GetMoneyRewardBase, then casts the float to
    /// int, which truncates toward zero: 3.9 gives 3. Modes not listed return 0.
    /// </summary>
    public static int GetMFLevel(VSGameMode mode, int diffcult,int missionId)
    {
        int result = 0;
        switch (mode)
        {
            case VSGameMode.Mission:
                result = (int)_.MFLevelMission[diffcult].Get(missionId, 0);
                break;
            case VSGameMode.Endless:
                result = (int)_.MFLevelEndless.Get(missionId, 0);
                break;
            case VSGameMode.Pirate:
                result = (int)_.MFLevelPirate.Get(missionId, diffcult);
                break;
        }
        return result;
    }
    
}
