/*
 * Buys a single part: it reports the purchase, then reads the mode and partName parameters. A part
 * request is built only for the Special mode.
 */
using UnityEngine;
using WelveNo;

public class PurchasePart : ShopPurchaseController
{		
    public override CibaRequest Purchase (DataShopRecord record, IAmountChange gameCost)
    {
		VSWorldData.OnShopPurchase(infoShop.content, 1);

        RewardPartMode mode = param.GetEnum("mode", RewardPartMode._Error);
        string partName = param.GetStr("partName", string.Empty);

        RewardPart rewardPart = new RewardPart();
        if (mode == RewardPartMode.Special) {
            rewardPart.Init_Special(partName);
        } else {
            // Any other mode, including a missing one that falls back to _Error, logs a warning
            // and returns null with no request, after the purchase was already reported above.
            CibaLog.Warning("目前只支持Special");
            return null;
        }

        return DataAPI.Shop_Part(infoShop.name, record, rewardPart, gameCost);
    }
}
