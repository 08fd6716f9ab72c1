/*
 * An unlock button. OnCheck refuses items already in the fleet, items whose unit data is not ready
 * for unlock, and unlocks the account can't pay for. OnClick repeats the check, sends an unlock
 * request with the research's cost and unlock count, refreshes the source and reports the item's
 * type to the fleet UI.
 */
using UnityEngine;
using System;
using WelveNo;
using AlviTec;

public class VS2GenericOperButtonInfoUnlock : OperButtonInfo
{
    public VS2GenericOperButtonInfoUnlock(Action<CibaButton> onClick)
    {
        this.name = "Unlock";
        // The unlock runs before any handler passed in.
        this.onClick += OnClick;
        if (onClick != null)
            this.onClick += onClick;
        this.onCheck = OnCheck;

        this.audioClick = VSAudio.UIUnlock;
    }

    public static void OnClick(CibaButton button)
    {
        var b = button as VS2GenericOperButton;
        if (!OnCheck(b))
            return;

        if (!WelveNo.CibaANRequestManager.instance.isReady)
            return;
        VS2GenericSource source = b.panelInfo.source;
        InfoGenericUnitResearch research = source.research;
        AccountChange cost = new AccountChange(AccountType.Money, research.cost);
        CibaRequest request = DataAPI.GenericUnits_Unlock(source.name, research.unlockCount, cost);
        if (request == null)
            return;

        b.ANRequestMode(0.2f);

        // The source is refreshed once the request exists, so the next panel broadcast reads the
        // unlocked state.
        source.Refresh();

        VS2FleetUIEvent.ChangeItemType(source.type);
    }
    public static bool OnCheck(CibaButton button)
    {
        var b = button as VS2GenericOperButton;
        VS2GenericSource source = b.panelInfo.source;
        InfoGenericUnitResearch research = source.research;
        // An item in the fleet is refused without setting errorMsg.
        if (source.isInFleet)
        {
            return false;
        }

        bool canUnlock = source.genericUnitData.isReadyForUnlock;
        if (!canUnlock)
        {
            b.errorMsg = CibaLocalization.GetScene("Msg", "NoEnoughBlueprint");
            return false;
        }

        if (research.cost > WorldData.account.money)
        {
            b.errorMsg = CibaLocalization.GetScene("Msg", "NoEnoughMoney");
            return false;
        }
        return true;
    }
}
