/*
 * Prepares and starts chest openings. Each Init method picks a chest table and, for single opens,
 * a reward level, then calls GetSingle or Get10. These switch on the matching panel, disable
 * blockExit, roll the real reward by weight and fill a caller-supplied list with the items to
 * display. ShowSpin or ShowDraw10 then hands those lists and a network request to the panel, and
 * OnChestOpend enables blockExit again when the panel reports the opening finished. The Init call
 * belongs before the Show call, since the Init call activates the panel and fills the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class VSChestPanel : MonoBehaviour
{
    public VSChestSingleSpin panelSingleSpin;
    public VSChestDraw10 panelDraw10;
    public CibaModalDialogBlockExit blockExit;

    public const int spinItemCount = 21;  // 开宝箱滚动宝箱数量
    public const int draw10showItemCount = 10; // 开宝箱10连抽预览数量

    readonly int[] _specialMission = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 15, 20 }; // 第一关、新手引导关卡等特殊关卡开宝箱
    public void InitMissionSpecial(System.Action onSpinComplete, int missionId)
    {
        UnityEngine.Debug.LogError("TODO");
    }
    private static System.Action<ConfigChest.Item> converter;//转化器

    // 任务宝箱
    public IReward InitMissionDoubleRewardSpin(int cLevel, List<IReward> showListOuput)
    {
        return GetSingle(ConfigChest._.MissionDoubleReward, cLevel, showListOuput);
    }
    // 海盗宝箱
    public IReward InitPirateSpin(int cLevel, List<IReward> showListOuput)
    {
        return GetSingle(ConfigChest._.Pirate, cLevel, showListOuput);
    }
    // 无尽宝箱
    public IReward InitEndlessSpin(int cLevel, List<IReward> showListOuput)
    {
        return GetSingle(ConfigChest._.Endless, cLevel, showListOuput);
    }

    // 免费宝箱
    public IReward InitFreeSpin(int cLevel, List<IReward> showListOuput)
    {
        return GetSingle(ConfigChest._.Free, cLevel, showListOuput);
    }

    // 商城宝箱
    public IReward InitShopBlueprintSpin(List<IReward> showListOuput)
    {
        // Shop chests roll their own reward level with ConfigCLevel.GetRandom_Shop instead of
        // taking one from the caller.
        return GetSingle(ConfigChest._.ShopBlueprint, ConfigCLevel.GetRandom_Shop(), showListOuput);
    }
    // 商城碎片宝箱
    public IReward InitShopPartSpin(List<IReward> showListOuput)
    {
        return GetSingle(ConfigChest._.ShopPart, ConfigCLevel.GetRandom_Shop(), showListOuput);
    }
    // 商城蓝图宝箱
    public IReward InitShopEpicBlueprintSpin(List<IReward> showListOuput)
    {
        return GetSingle(ConfigChest._.ShopEpicBlueprint, ConfigCLevel.GetRandom_Shop(), showListOuput);
    }
    // 商城蓝图碎片宝箱
    public IReward InitShopEpicPartSpin(List<IReward> showListOuput)
    {
        return GetSingle(ConfigChest._.ShopEpicPart, ConfigCLevel.GetRandom_Shop(), showListOuput);
    }
    // 商城宝箱10连抽
    public List<IReward> InitShopBlueprintOpen10(List<IReward> showListOuput)
    {
        return Get10(ConfigChest._.ShopBlueprint, showListOuput);
    }
    // 商城碎片宝箱10连抽
    public List<IReward> InitShopPartOpen10(List<IReward> showListOuput)
    {
        return Get10(ConfigChest._.ShopPart, showListOuput);
    }
    /// <summary>
    ///   开宝箱
    /// </summary>
    /// <param name="showList">转盘上需要显示的宝箱</param> 
    /// <param name="request"></param> 
    public void ShowSpin(List<IReward> showList, WelveNo.CibaRequest request)
    {
        // Passes 0 as the result index, which matches GetSingle putting the real reward first in
        // the show list.
        panelSingleSpin.Spin(showList, 0, request, OnChestOpend);
    }

    // 宝箱10连抽
    public void ShowDraw10(List<IReward> results, List<IReward> showList, WelveNo.CibaRequest request)
    {
        panelDraw10.Draw10(results, showList, request, OnChestOpend);
    }

    //单抽：根据一个宝箱配置表获得物品
    private IReward GetSingle(ConfigChest.Item[] config, int cLevel, List<IReward> showList)
    {
        // Returns the real reward and rewrites showList to spinItemCount entries, the real reward
        // first and decoys after it.
        ConfigChest.TP_Check(config);

        panelSingleSpin.gameObject.SetActive(true);
        panelDraw10.gameObject.SetActive(false);
        blockExit.enabled = false;

        // This only logs; the fill loop below depends on reaching an entry with showMax below zero
        // to complete the list.
        if (config[config.Length - 1].prob > 0 || config[config.Length - 1].showMax > 0)
        {
            Debug.LogError("Chest的配置最后一项应该：prob=-1,showMax=-1");
        }
        //根据 config生成权重随机
        CibaWeightEvent<ConfigChest.Item> weightEvent = new CibaWeightEvent<ConfigChest.Item>();
        // An entry with positive prob weighs that much; any other entry weighs 100 minus the
        // positive probs before it. For probs 30, 50, -1 the weights are 30, 50 and 20.
        float p = 100f;
        int autoDiv = 0;
        for (int i = 0; i < config.Length; i++)
        {
            if (config[i].prob > 0)
            {
                weightEvent.AddEvent(config[i], config[i].prob);
                p -= config[i].prob;
            }
            else
            {
                weightEvent.AddEvent(config[i], p);
                autoDiv++;
            }
        }
        ConfigChest.Item chestIter = weightEvent.Get();
        // The real reward uses the requested level, while decoys below use level 0.
        IReward result = RewardFactory.CreateFromChest(chestIter, cLevel);// 真正得到的物品
        showList.Clear();
        showList.Add(result);

        int c = 0;
        // Walks the table in order, adding a random count between showMin and showMax of each
        // entry as decoys until the list holds spinItemCount items; an entry with negative showMax
        // fills every remaining slot.
        for (int i = 0; showList.Count < spinItemCount; )
        {
            ConfigChest.Item chest = config[i++];
            if (chest.showMax < 0)
            {
                c++;
                while (showList.Count < spinItemCount)
                {
                    showList.Add(RewardFactory.CreateFromChest(chest, 0));
                }
                continue;
            }

            int tikList = CibaRandom.Range(chest.showMin, chest.showMax);
            // The picked entry already appears once as the real reward, so its decoy count drops
            // by one: a draw of 2 adds one decoy, a draw of 0 adds none.
            if (chestIter == chest && tikList > 0)
            {
                tikList--;
            }
            for (int j = 0; j < tikList; j++)
            {
                if (showList.Count < spinItemCount)
                {
                    showList.Add(RewardFactory.CreateFromChest(chest, 0));
                }
            }
        }
        return result;
    }

    // 抽10次：根据一个宝箱配置表获得物品
    private List<IReward> Get10(ConfigChest.Item[] config, List<IReward> showListOuput)
    {
        // Same weighting as GetSingle, but it draws ten times independently, each at its own
        // random shop level, and returns those results apart from the show list, which gets
        // draw10showItemCount decoys with no entry reduced.
        ConfigChest.TP_Check(config);

        panelSingleSpin.gameObject.SetActive(false);
        panelDraw10.gameObject.SetActive(true);
        blockExit.enabled = false;
        if (config[config.Length - 1].prob > 0 || config[config.Length - 1].showMax > 0)
        {
            Debug.LogError("Chest的配置最后一项应该：prob=-1,showMax=-1");
        }
        // Runs TP_Check on each item as well as the table-level check above.
        System.Array.ForEach(config, (item) => item.TP_Check());

        //根据 config生成权重随机
        CibaWeightEvent<ConfigChest.Item> weightEvent = new CibaWeightEvent<ConfigChest.Item>();
        float p = 100f;
        int autoDiv = 0;
        for (int i = 0; i < config.Length; i++)
        {
            if (config[i].prob > 0)
            {
                weightEvent.AddEvent(config[i], config[i].prob);
                p -= config[i].prob;
            }
            else
            {
                weightEvent.AddEvent(config[i], p);
                autoDiv++;
            }
        }
        List<IReward> results = new List<IReward>();// 真正得到的物品
        for (int i = 0; i < draw10showItemCount; i++)
        {
            ConfigChest.Item chestIter = weightEvent.Get();
            IReward result = RewardFactory.CreateFromChest(chestIter, ConfigCLevel.GetRandom_Shop());
            results.Add(result);
        }
        showListOuput.Clear();
        int c = 0;
        for (int i = 0; showListOuput.Count < draw10showItemCount; )
        {
            ConfigChest.Item chest = config[i++];
            if (chest.showMax < 0)
            {
                c++;
                while (showListOuput.Count < draw10showItemCount)
                {
                    showListOuput.Add(RewardFactory.CreateFromChest(chest, 0));
                }
                continue;
            }

            int tikList = CibaRandom.Range(chest.showMin, chest.showMax);
            for (int j = 0; j < tikList; j++)
            {
                if (showListOuput.Count < draw10showItemCount)
                {
                    showListOuput.Add(RewardFactory.CreateFromChest(chest, 0));
                }
            }
        }
        return results;
    }

    /// <summary>
    /// Called by the panels when their animation ends; blockExit stays disabled from GetSingle or
    /// Get10 until then.
    /// </summary>
    void OnChestOpend()
    {
        blockExit.enabled = true;
    }
}
