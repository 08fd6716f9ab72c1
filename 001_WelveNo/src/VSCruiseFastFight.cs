/*
 * Runs a batch of cruise fast fights on the client: it rolls each fight's rewards, follows the
 * fleet to its next enemies, then sends one server request whose success applies the wins. The
 * results sit in static fields that VSCruiseFastFightMainPanel reads after the request succeeds.
 * FastFight must therefore run before the panel shows them, and each call replaces the previous
 * batch.
 */
using UnityEngine;
using System.Collections.Generic;

public class VSCruiseFastFight {

    /// <summary>
    /// One reward list per fight, each holding base experience, money and the rolled item, for
    /// display.
    /// </summary>
    public static List<List<IReward>> recordRewardShowList = new List<List<IReward>>();
    /// <summary>
    /// Rolled items from every fight, followed by one combined base experience reward and one
    /// combined money reward; this list is sent to the server.
    /// </summary>
    public static List<IReward> totalRewardList = new List<IReward>();
    public static List<string> fleetNameKeyList = new List<string>();

    /// <summary>
    /// Number of fights actually generated; requireFightCount is the number asked for, and the two
    /// differ when the fleet runs out of enemies early.
    /// </summary>
    public static int realFightCount;
    public static int requireFightCount;

    /// <summary>
    /// Counts the affordable fights: the smallest of whole fuel payments, whole token payments and
    /// battleCount, capped at maxCount. With 100 fuel at 10 each, 3 tokens at 1 each, battleCount 5
    /// and maxCount 2: min(10, 3, 5) is 3, capped to 2.
    /// </summary>
    public static int GetFastFightCount(int maxCount, int battleCount)
    {
        int fightCount = Mathf.Min(WorldData.playerInfo.fuel / (int)ConfigMisc._.BattleCruiseFuelCost, WorldData.items["FastFightToken"] / (int)ConfigMisc._.BattleCruiseFastFightTokenCost, battleCount);

        if (fightCount > maxCount)
        {
            fightCount = maxCount;
        }

        return fightCount;
    }

    public static WelveNo.CibaRequest FastFight(DataCruiseFleet playerFleet, VSCruiseEnemyInfo curEnemyInfo, int fightCount)
    {
        int totalBaseExp = 0;
        // 生成奖励
        int fightCountFinal = _GenRecordReward(playerFleet, curEnemyInfo, fightCount, ref recordRewardShowList, ref totalRewardList, ref fleetNameKeyList, ref totalBaseExp);
        // The last ref argument above is summed from the per-fight WinPointRewardList values, and
        // that sum is what totalBaseExp carries into the request.
        requireFightCount = fightCount;

        // Costs use the count actually generated, not fightCount, so a chain that ends early
        // charges only for the fights that ran.
        int fastFightTokenCost = fightCountFinal * (int)ConfigMisc._.BattleCruiseFastFightTokenCost;
        int fuelCost = fightCountFinal * (int)ConfigMisc._.BattleCruiseFuelCost;
        realFightCount = fightCountFinal;

        string missionStr = VSUtils.GetMissionStr(VSGameMode.Cruise, (int)curEnemyInfo.mode, playerFleet.winPoint);
        PlayerItemChange itemChange = new PlayerItemChange("FastFightToken", fastFightTokenCost);
        var request = DataAPI.Mission_FastFight(VSGameMode.Cruise, playerFleet.winPoint, (int)curEnemyInfo.mode, missionStr, fightCountFinal, totalRewardList, itemChange, fuelCost, playerFleet, totalBaseExp);
        // Wins are recorded only once the server accepts the request.
        request.AddRspSucc((r) =>
        {
            VSWorldData.OnGameWin(VSGameMode.Cruise, (int)curEnemyInfo.mode, playerFleet.winPoint, 1, fightCountFinal, totalRewardList);
        });
        return request;
    }

    /// <summary>
    /// Rolls one fight's rewards into recordRewardShow, which is cleared first, and adds only the
    /// item reward to totalRewardList. Base experience and money are added to the running totals
    /// here and become rewards in _GenRecordReward.
    /// </summary>
    private static void _FillOne(DataCruiseFleet playerFleet, VSCruiseEnemyInfo enemyInfoForFastFight, ref List<IReward> recordRewardShow, ref List<IReward> totalRewardList, ref int totalBaseExp, ref int totolMoney, ref string fleetNameKeyList, ref int winPointAdd)
    {
        int _moneyBase = ConfigCruiseDrop.GetMoneyRewardBase(enemyInfoForFastFight.mode);
        int _baseExp = (int)ConfigCruiseDrop.@_.BaseExpReward;
        RewardPlayerBaseExp rBaseExp = new RewardPlayerBaseExp();
        rBaseExp.Init(_baseExp);
        int _moneyActual = _moneyBase;
        // Money bonus: if the first roll passes, money is 1.5 times the base, truncated (a base of
        // 101 gives 151); otherwise a passing second roll doubles it, but only against Normal
        // enemies.
        if (CibaProbability.FastNewAndTest(33, 100))
        {
            _moneyActual = (int)(1.5f * _moneyActual);
        }
        else
        {
            if (CibaProbability.FastTest(33))
            {
                if (enemyInfoForFastFight.mode == VSCruiseMode.Normal)
                    _moneyActual = (int)(2.0f * _moneyActual);
            }
        }
        RewardAccount rMoney = new RewardAccount();
        rMoney.Init(AccountType.Money, _moneyActual, -1);// 不用显示
        totalBaseExp += _baseExp;
        totolMoney += _moneyActual;
        recordRewardShow.Clear();
        recordRewardShow.Add(rBaseExp);
        recordRewardShow.Add(rMoney);
        fleetNameKeyList = enemyInfoForFastFight.nameKey;

        // The drop level and the enemy level each add the player's bonus for this fleet; the pair
        // picks a reward category and then an item within it.
        int winPointForDrop = ConfigCLevel.Get_CuirseCLevel(playerFleet.winPoint, (int)enemyInfoForFastFight.mode);
        winPointForDrop += WorldData.player.GetCruiseCLevelAdd(playerFleet);

        int enemylevel = enemyInfoForFastFight.MFLevel + WorldData.player.GetCruiseMFLevelAdd(playerFleet);
        string listKey = ConfigCruiseDrop.@_.FastRewardRandom.GetCatagory(enemylevel, winPointForDrop);
        ConfigRewardRandomItem item = ConfigCruiseDrop.@_.FastRewardRandom.GetInCatagory(listKey, enemylevel, winPointForDrop);
        IReward r = item.Create(listKey, winPointForDrop, _moneyBase);

        recordRewardShow.Add(r);
        totalRewardList.Add(r);

        // Adds this fight's win point value, indexed by the enemy mode's integer value.
        winPointAdd += ConfigCruise.@_.WinPointRewardList[(int)enemyInfoForFastFight.mode].value;
    }

    /// <summary>
    /// Clears and refills the shared lists, then returns the number of fights generated. The loop
    /// always runs at least once, even for a fightCount of 0 or less.
    /// </summary>
    private static int _GenRecordReward(DataCruiseFleet playerFleet, VSCruiseEnemyInfo curEnemyInfo, int fightCount, ref List<List<IReward>> recordRewardShowList, ref List<IReward> totalRewardList, ref List<string> fleetNameKeyList, ref int winPointAdd)
    {
        if(totalRewardList == null)
        {
            totalRewardList = new List<IReward>();
        }

        if(recordRewardShowList == null)
        {
            recordRewardShowList = new List<List<IReward>>();
        }

        if(fleetNameKeyList == null)
        {
            fleetNameKeyList = new List<string>();
        }

        totalRewardList.Clear();
        recordRewardShowList.Clear();
        fleetNameKeyList.Clear();

        int _gainMoney = 0;
        int _baseExp = 0;
        // Reset here, so the caller's value is replaced rather than added to.
        winPointAdd = 0;
     
        VSCruiseEnemyInfo enemyInfoForFastFight = curEnemyInfo;
        int fightCountResult = 0;
        while (true)
        {
            List<IReward> recordRewardShow = new List<IReward>();

            string fleetNameKey = string.Empty;
            _FillOne(playerFleet, enemyInfoForFastFight, ref recordRewardShow, ref totalRewardList, ref _baseExp, ref _gainMoney, ref fleetNameKey, ref winPointAdd);
            // An empty key is logged with the enemy's nameKey and MFLevel, but it is still added,
            // which keeps this list aligned by index with recordRewardShowList.
            if(fleetNameKey == string.Empty)
            {
                UnityEngine.Debug.LogError("有一个BUG无法重现:" + enemyInfoForFastFight.nameKey + ":" + enemyInfoForFastFight.MFLevel);
            }
            fleetNameKeyList.Add(fleetNameKey);
            recordRewardShowList.Add(recordRewardShow);  

            fightCountResult += 1;


            VSCruiseEnemyInfo nodeInfo = null;
            // The next enemy is requested before the count check, so GetForFastFight is also
            // called after the final fight; a false return ends the chain early.
            if (playerFleet.GetForFastFight(out nodeInfo))
            {
                enemyInfoForFastFight = nodeInfo;
            }
            else
            {
                break;
            }

            if (fightCountResult >= fightCount)
                break;
        }

        // The combined base experience and money rewards go on the end of totalRewardList, after
        // the per-fight items.
        RewardPlayerBaseExp rBaseExp = new RewardPlayerBaseExp();
        rBaseExp.Init(_baseExp);
        RewardAccount rMoney = new RewardAccount();
        rMoney.Init(AccountType.Money, _gainMoney, -1);// 不用显示

        totalRewardList.Add(rBaseExp);
        totalRewardList.Add(rMoney);

        return fightCountResult;
    }
}
