/*
 * Holds the loot settings and per-battle reward counters for one battle. Init builds two reward
 * tables, one from the ordinary probability constants and one from the BOSS variants, over the
 * same six BattleValueBase base keys. It also copies the money and experience bases from
 * BattleValueBase and then zeroes the counters. TP_Check is a separate step that refreshes CLevel
 * and MFLevel from GameTools, and no other method depends on it.
 */
using UnityEngine;

/// <summary>
/// 战斗掉落计算类
/// </summary>
public class VSBattleLoot
{
    //--------------------------------------------------------
    //地图掉落列表
    public ConfigRewardRandom dropLootRandom;
    //关卡掉落列表
    public ConfigRewardRandom bossDropLootRandom;
    //Boss关卡掉落金币基数
    public int bossDropMoneyBase;
    //普通关卡掉落金币基数
    public int moneyRewardBase;
    //玩家基础战斗经验奖励量
    public int playerBaseExpReward;
    //战斗一批通关时机体碎片掉落概率
    public CibaXmlValueGrowthFloat pointForDrop;
    //--------------------------------------------------------

    public int moneyBattleGet;
    public int partFragmentCountBattleGet;
    public int partBattleGet;
    public int partDesignBattleGet;
    public int billBattleGet;
    public int productPointBattleGet;
    public int blueprintBattleGet;

    public int moneyQuest;
    public bool doubleRewardGotton;

    //获得快速战斗券数量
	public int fastFightTokenGet;

    //连续通关的情况下,基地开发等级造成的额外掉落物
    //等级开发总值达到30级时,掉落1个hq体
    public int hqPartBattleGet;
    public int hqBlueprintBattleGet;

    //每种蓝图掉落最大量
    public int dropBlueprintTypeMaxCount;

    /// <summary>
    /// Resets every counter declared from moneyBattleGet through hqBlueprintBattleGet to 0 or
    /// false. dropBlueprintTypeMaxCount, CLevel and MFLevel are left untouched. Being private, it
    /// runs only from Init.
    /// </summary>
    void ClearValue()
    {
       moneyBattleGet = 0;
       partFragmentCountBattleGet = 0;
       partBattleGet = 0;
       partDesignBattleGet = 0;
       billBattleGet = 0;
       productPointBattleGet = 0;
       blueprintBattleGet = 0;

       moneyQuest = 0;
       doubleRewardGotton = false;

       fastFightTokenGet = 0;

       hqPartBattleGet = 0;
       hqBlueprintBattleGet = 0;
    }

    // 初始化
    public void Init()
    {
        // Each table is constructed and given its own Init before any Add. Every Add pairs a base
        // constant with its probability constant, cast to uint.
        dropLootRandom = new ConfigRewardRandom();
        dropLootRandom.Init();
        dropLootRandom.Add(BattleValueBase.BASE_MONEY_DROP,(uint)BattleValueBase.PROBABILITY_MONEY_DROP);
        dropLootRandom.Add(BattleValueBase.BASE_PARTFRAGMENT_DROP, (uint)BattleValueBase.PROBABILITY_PARTFRAGMENT_DROP);
        dropLootRandom.Add(BattleValueBase.BASE_PART_DROP, (uint)BattleValueBase.PROBABILITY_PART_DROP);
        dropLootRandom.Add(BattleValueBase.BASE_PARTDESIGN_DROP, (uint)BattleValueBase.PROBABILITY_PARTDESIGN_DROP);
        dropLootRandom.Add(BattleValueBase.BASE_BLUEPRINT_DROP, (uint)BattleValueBase.PROBABILITY_BLUEPRINT_DROP);
        dropLootRandom.Add(BattleValueBase.BASE_PRODUCTPOINT_DROP, (uint)BattleValueBase.PROBABILITY_PRODUCTPOINT_DROP);

        // Same six base keys in the same order as dropLootRandom; only the probability arguments
        // switch to the BOSS constants.
        bossDropLootRandom = new ConfigRewardRandom();
        bossDropLootRandom.Init();
        bossDropLootRandom.Add(BattleValueBase.BASE_MONEY_DROP, (uint)BattleValueBase.PROBABILITY_MONEY_DROPBOSS);
        bossDropLootRandom.Add(BattleValueBase.BASE_PARTFRAGMENT_DROP, (uint)BattleValueBase.PROBABILITY_PARTFRAGMENT_DROPBOSS);
        bossDropLootRandom.Add(BattleValueBase.BASE_PART_DROP, (uint)BattleValueBase.PROBABILITY_PART_DROPBOSS);
        bossDropLootRandom.Add(BattleValueBase.BASE_PARTDESIGN_DROP, (uint)BattleValueBase.PROBABILITY_PARTDESIGN_DROPBOSS);
        bossDropLootRandom.Add(BattleValueBase.BASE_BLUEPRINT_DROP, (uint)BattleValueBase.PROBABILITY_BLUEPRINT_DROPBOSS);
        bossDropLootRandom.Add(BattleValueBase.BASE_PRODUCTPOINT_DROP, (uint)BattleValueBase.PROBABILITY_PRODUCTPOINT_DROPBOSS);

        // Built from a base constant and a growth constant rather than a single number.
        pointForDrop = new CibaXmlValueGrowthFloat(BattleValueBase.BASE_POINT_PARTDREDIT_DROP, BattleValueBase.GROWTH_POINT_PARTDREDIT_DROP);

        bossDropMoneyBase = BattleValueBase.BASE_MONEY_DROPBOSS;
        // Takes the same BASE_MONEY_DROP constant that keys the first entry of dropLootRandom.
        moneyRewardBase = BattleValueBase.BASE_MONEY_DROP;
        playerBaseExpReward = BattleValueBase.BASE_PLAYEREXP_DROP;

        // Counters are cleared after the tables are rebuilt. dropBlueprintTypeMaxCount needs its
        // own reset because ClearValue skips it, so calling Init again starts every counter from
        // zero.
        ClearValue();
        dropBlueprintTypeMaxCount = 0;
        
    }

    //TechPoint检测 每次战斗前都计算技术完成点数  
    public void TP_Check()
    {
        // Both values are overwritten on each call and nothing in this class resets them, so they
        // keep the last checked counts until the next TP_Check or a direct assignment.
        CLevel = GameTools.GetTechPointAttackCount();
        MFLevel = GameTools.GetTechPointProduceCount();
    }

    //Training times by this battle.
    public int CLevel
    {
        get;
        set;
    }

    //Manufacture times by this battle.
    public int MFLevel
    {
        get;
        set;
    }
}
