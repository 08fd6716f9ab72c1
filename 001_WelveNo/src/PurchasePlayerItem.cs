/*
 * Reports the purchase, then sends an item request granting amount of the item type named by the
 * controller parameters; missing parameters give an empty type and 0.
 */
using UnityEngine;
using WelveNo;

public class PurchasePlayerItem : ShopPurchaseController
{
    public override CibaRequest Purchase (DataShopRecord record, IAmountChange gameCost)
    {
		VSWorldData.OnShopPurchase(infoShop.content, 1);


        string type = param.GetStr("type", string.Empty);
        int amount = param.GetInt("amount", 0);

        return DataAPI.Shop_Item(infoShop.name, record, new PlayerItemChange(type, amount), gameCost);
    }
}
