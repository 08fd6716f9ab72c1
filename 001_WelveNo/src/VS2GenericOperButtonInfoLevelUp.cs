/*
 * A level-up button that raises an item's level by up to maxLevelAdd levels in one click. OnCheck
 * gates the button on base level, a global max level and money for the next level. OnClick clamps
 * the count to the level limit and then to what the account can pay, sends one request, applies
 * the levels to the local Part and refreshes the panel.
 */
using UnityEngine;
using System;
using WelveNo;
using AlviTec;

public class VS2GenericOperButtonInfoLevelUp : OperButtonInfo
{
    int maxLevelAdd;
    public VS2GenericOperButtonInfoLevelUp(int levelAdd, Action<CibaButton> onClick)
    {
        maxLevelAdd = levelAdd;
        // The name is the key for the button's icon and title: "LevelUp10" for 10 levels, and
        // "LevelUp" for 1 or less.
        if (levelAdd > 1)
            this.name = "LevelUp" + levelAdd;
        else
            this.name = "LevelUp";
        // OnClick is added before the caller's handler, so the request and local level-up happen
        // before the caller's code runs.
        this.onClick += OnClick;
        if (onClick != null)
            this.onClick += onClick;
        this.onCheck = OnCheck;

        this.audioClick = VSAudio.UILevelUp;
    }

    public void OnClick(CibaButton button)
    {
        if (!OnCheck(button))
            return;

        var b = button as VS2GenericOperButton;
        VS2GenericSource source = b.panelInfo.source;
        var initLevelAdd = this.maxLevelAdd;
        var baseLevelLimit = Mathf.Min(ConfigCommon._.GenericUnitMaxLevel.value, WorldData.playerBase.level);
        // Example: a game max of 30 and a base level of 25 give a limit of 25, so with levelBase
        // 20 and maxLevelAdd 10, the add is clamped to 5.
        if (source.levelBase + maxLevelAdd > baseLevelLimit)
        {
            initLevelAdd = baseLevelLimit - source.levelBase;
        }
        // Nothing is sent when the item is already at or above the limit.
        if (initLevelAdd <= 0)
            return;

        var levelAdded = 0;
        var cost = 0;
        // Costs add up level by level and stop at the first level that can't be paid in full. With
        // 5 levels at 100 each and 350 money, levelAdded ends at 3 and cost at 300.
        for (; levelAdded < initLevelAdd; ++levelAdded)
        {
            int levelAfter = source.levelBase + levelAdded;
            int inccost = source.GetLevelUpMoneyCost(levelAfter);
            if (cost + inccost > WorldData.account.money)
                break;
            cost += inccost;
        }
        if (levelAdded <= 0)
            return;

        if (!WelveNo.CibaANRequestManager.instance.isReady)
            return;
        AccountChange moneyChange = new AccountChange(AccountType.Money, cost);
        CibaRequest request = DataAPI.GenericUnits_LevelUp(source.name, levelAdded, 0, moneyChange);
        if (request == null)
            return;

        b.ANRequestMode(0.2f);

        // Refresh之前把基础升级做了
        if (source.type == GenericType.Unit)
        {
            // The local Part is leveled and recalculated before Refresh, so the panel and the
            // buttons' checks see the new level.
            source.unit.GetComponent<Part>().LevelUp(levelAdded);
            source.unit.Recalc();
        }
        else if (source.type == GenericType.Turret)
        {
            source.unit.GetComponent<Part>().LevelUp(levelAdded);
            source.unit.Recalc();
        }
        // 还可不可以升级按钮状态需要重新计算，所以`刷新`
        b.panelInfo.Refresh();
    }
    public static bool OnCheck(CibaButton button)
    {
        var b = button as VS2GenericOperButton;
        VS2GenericSource source = b.panelInfo.source;

        // Base items skip both level limits and are checked only against money.
        if (source.type != GenericType.Base && source.levelBase >= WorldData.playerBase.level)
        {
            b.errorMsg = CibaLocalization.GetScene("Msg", "BaseLevelLimit");
            return false;
        }
        if (source.type != GenericType.Base && source.levelBase >= ConfigCommon._.GenericUnitMaxLevel)
        {
            b.errorMsg = CibaLocalization.GetScene("Msg", "MaxLevelLimit");
            return false;
        }

        // Only the cost of the next single level is checked here; OnClick later trims a
        // multi-level add to what money covers.
        int cost = source.levelUpMoneyCost;
        if (cost > WorldData.account.money)
        {
            b.errorMsg = CibaLocalization.GetScene("Msg", "NoEnoughMoney");
            return false;
        }
        return true;
    }
}
