/*
 * Buys a chest through a free spin. It opens the chest message box, lets the panel produce one
 * reward for the player's level and sends a chest request with that reward. The same request is
 * then handed to the panel for its spin.
 */
using UnityEngine;
using System.Collections.Generic;
using WelveNo;

public class PurchaseVideoChest : ShopPurchaseController
{		
    public override CibaRequest Purchase (DataShopRecord record, IAmountChange gameCost)
    {
		VSWorldData.OnShopPurchase(infoShop.content, 1);

        List<IReward> rewards = new List<IReward>();
        VSChestPanel panel = CibaModalDialogManager.ShowWindow("MessageBoxChest").Get<VSChestPanel>();
        // The rewards list passed here is later given to ShowSpin; only the returned reward r goes
        // into the request.
        IReward r = panel.InitFreeSpin(WorldData.playerBase.level, rewards);
        List<IReward> rList = new List<IReward>();
        rList.Add(r);

        CibaRequest req = DataAPI.Shop_Chest(infoShop.name, record, rList, PlayerItemChange.None, gameCost);
        panel.ShowSpin (rewards, req);

        return req;
    }
}
