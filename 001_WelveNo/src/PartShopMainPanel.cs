/*
 * Drives the part shop's three sell buttons: a batch sell that opens a multi-select warehouse
 * dialog, and two auto-sells that sell every part of quality 0 or of quality 1. Awake wires each
 * button to its click handler. The auto-sell buttons also get a check callback, which compares the
 * player's VIP level with a configured requirement, and a shared error handler, which pops up the
 * message that check stored on the button. Show rebuilds the requirement tips from the live VIP
 * level and then calls UpdateState on both auto-sell buttons. Every sale sums each part's
 * ConfigPrice sell money into one AccountChange and passes it with the parts to
 * DataAPI.Parts_Sell.
 */
using UnityEngine;
using AlviTec;
using WelveNo;
using System.Collections.Generic;

public class PartShopMainPanel : MonoBehaviour
{
    /// <summary>
    /// Registered with a click handler only, so unlike the auto-sell buttons it has no VIP gate.
    /// </summary>
    public CibaNetButton buttonBatchSell; 
    public CibaNetButton buttonAutoSell0;
    public CibaNetButton buttonAutoSell1;

    void Awake()
    {
        buttonBatchSell.AddListener(OnClickBatchSell);

        // Both auto-sell buttons share OnClickError, which shows whatever errorMsg their check
        // left on the button.
        buttonAutoSell0.AddListener(OnClickAutoSell0, OnCheckAutoSell0,OnClickError);
        buttonAutoSell1.AddListener(OnClickAutoSell1, OnCheckAutoSell1, OnClickError);
    }

    public void Show()
    {
        // ErrorCheck receives true when the player's level is below the requirement, e.g.
        // requirement 3 with vipLevel 2; the number is prefixed with the localized VipLevelRequire
        // label.
        CibaAmount level0Text = new CibaAmount((int)ConfigMisc.instance.PartShopAutoSell0VipLevelRequire);

        level0Text.ErrorCheck(VSWorldData.topUp.vipLevel < (int)ConfigMisc.instance.PartShopAutoSell0VipLevelRequire).Prefix(CibaLocalization.Get("VipLevelRequire") + " ");
        buttonAutoSell0.textTips.text = level0Text.ToString();

        CibaAmount level1Text = new CibaAmount((int)ConfigMisc.instance.PartShopAutoSell1VipLevelRequire);
        level1Text.ErrorCheck(VSWorldData.topUp.vipLevel < (int)ConfigMisc.instance.PartShopAutoSell1VipLevelRequire).Prefix(CibaLocalization.Get("VipLevelRequire") + " ");
        buttonAutoSell1.textTips.text = level1Text.ToString();

        // Show keeps no cached state, so each call recomputes both tips from the current VIP level
        // and config.
        buttonAutoSell0.UpdateState();
        buttonAutoSell1.UpdateState();
    }

    /// <summary>
    /// Fails only when vipLevel is strictly below PartShopAutoSell0VipLevelRequire, e.g.
    /// requirement 5 with level 5 passes; on failure the localized NoEnoughVipLevel text is stored
    /// on the button for OnClickError.
    /// </summary>
    public bool OnCheckAutoSell0(CibaButton b)
    {
        if (VSWorldData.topUp.vipLevel < (int)ConfigMisc.instance.PartShopAutoSell0VipLevelRequire)
        {
            b.errorMsg = CibaLocalization.GetScene("Msg","NoEnoughVipLevel");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Same rule as OnCheckAutoSell0, against PartShopAutoSell1VipLevelRequire.
    /// </summary>
    public bool OnCheckAutoSell1(CibaButton b)
    {
        if (VSWorldData.topUp.vipLevel < (int)ConfigMisc.instance.PartShopAutoSell1VipLevelRequire)
        {
            b.errorMsg = CibaLocalization.GetScene("Msg", "NoEnoughVipLevel");
            return false;
        }

        return true;
    }

    public void OnClickBatchSell(CibaButton b)
    {

       
        // The callback is registered for ModalDialogExitCode.Normal only, so other exits sell
        // nothing. It reads the dialog's selection when the dialog exits, after the user has
        // picked.
        PartWarehouseSelectMsgBox  w = CibaModalDialogManager.ShowWindow("MessageBoxPartWarehouseSelect").SetExitCallback(ModalDialogExitCode.Normal, delegate (CibaModalDialog md)
         {
             List<DataPart> partSelectList = md.Get<PartWarehouseSelectMsgBox>().selectList.GetList();

             // An empty selection sells nothing and shows no popup.
             if (partSelectList.Count > 0)
             {
                _Sell(partSelectList);
                // The success popup is anchored to the batch-sell button using the (0, 1) corner
                // vector.
                Vector2 pos = CibaPopupWindowHelper.GetPopupWorldPoint((RectTransform)b.transform, new Vector2(0, 1));
                CibaPopupTextWindow.ShowMsg(CibaLocalization.GetScene("Msg", "SellSucc"), pos, 3);

            }
             
         }).Get<PartWarehouseSelectMsgBox>();

        // Caps the pick count at PartShopBatchSellCount; with a value of 0 or less the view's
        // count text shows no maximum, and select-all takes every listed part.
        w.ShowMultiSelect((int)ConfigMisc.instance.PartShopBatchSellCount);
    }

    /// <summary>
    /// Starts the money change at 0 and adds each part's sell price, e.g. parts worth 10, 20 and 5
    /// give amount 35, then sells them all in one DataAPI call.
    /// </summary>
    private void _Sell(List<DataPart> parts)
    {

        if (parts.Count > 0)
        {
            AccountChange cost = new AccountChange(AccountType.Money, 0);
            for (int i = 0; i < parts.Count; ++i)
            {
               cost.amount += ConfigPrice.GetPartSellMoney(parts[i]);
            }

            DataAPI.Parts_Sell(parts, cost);


            
        }
  
    }

    /// <summary>
    /// Scans GetAllPartData(true) and collects every part whose quality is exactly 0, summing their
    /// sell money in the same pass.
    /// </summary>
    public void OnClickAutoSell0(CibaButton b)
    {
        AccountChange cost = new AccountChange(AccountType.Money, 0);
        List<DataPart> allParts = WorldData.parts.GetAllPartData(true);
        List<DataPart> parts = new List<DataPart>();
        for (int i = 0; i < allParts.Count; ++i)
        {
            if (allParts[i].quality == 0)
            {
                parts.Add(allParts[i]);
                cost.amount += ConfigPrice.GetPartSellMoney(allParts[i]);
            }
        }

        // With no matching part nothing is sold, and the NoSpecifiedPart popup replaces the
        // success one.
        if (parts.Count > 0)
        {
            DataAPI.Parts_Sell(parts, cost);
            Vector2 pos = CibaPopupWindowHelper.GetPopupWorldPoint((RectTransform)b.transform, new Vector2(0, 1));
            CibaPopupTextWindow.ShowMsg(CibaLocalization.GetScene("Msg", "SellSucc"), pos, 3);

        }
        else
        {

            Vector2 pos = CibaPopupWindowHelper.GetPopupWorldPoint((RectTransform)b.transform, new Vector2(0, 1));
            CibaPopupTextWindow.ShowMsg(CibaLocalization.GetScene("Msg", "NoSpecifiedPart"), pos, 3);
        }
    }


    /// <summary>
    /// Same flow as OnClickAutoSell0, but it selects parts whose quality is exactly 1.
    /// </summary>
    public void OnClickAutoSell1(CibaButton b)
    {
        AccountChange cost = new AccountChange(AccountType.Money, 0);
        List<DataPart> allParts = WorldData.parts.GetAllPartData(true);
        List<DataPart> parts = new List<DataPart>();
        for (int i = 0; i < allParts.Count; ++i)
        {
            if (allParts[i].quality == 1)
            {
                parts.Add(allParts[i]);
                cost.amount += ConfigPrice.GetPartSellMoney(allParts[i]);
            }
        }

        if (parts.Count > 0)
        {
            DataAPI.Parts_Sell(parts, cost);
            Vector2 pos = CibaPopupWindowHelper.GetPopupWorldPoint((RectTransform)b.transform, new Vector2(0, 1));
            CibaPopupTextWindow.ShowMsg(CibaLocalization.GetScene("Msg", "SellSucc"), pos, 3);

        }
        else
        {

            Vector2 pos = CibaPopupWindowHelper.GetPopupWorldPoint((RectTransform)b.transform, new Vector2(0, 1));
            CibaPopupTextWindow.ShowMsg(CibaLocalization.GetScene("Msg", "NoSpecifiedPart"), pos, 3);
        }
    }


    /// <summary>
    /// Shows a popup only when the check left a non-empty errorMsg; a null or empty message is
    /// ignored.
    /// </summary>
    private void OnClickError(CibaButton button)
    {
        if (button.errorMsg != null && button.errorMsg != string.Empty)
        {
            Vector2 pos = CibaPopupWindowHelper.GetPopupWorldPoint((RectTransform)button.transform, new Vector2(0, 1));
            CibaPopupTextWindow.ShowMsg(button.errorMsg, pos, 3);
        }
    }
}
