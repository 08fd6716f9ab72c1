/*
 * Reports a VIP purchase and pushes its shop record; with a null record nothing is sent and null
 * is returned.
 */
using UnityEngine;
using WelveNo;

public class PurchaseVip : ShopPurchaseController
{
    // VIP等级由服务器随订单发放(topUp), 这里只记录购买
    public override CibaRequest Purchase(DataShopRecord record, IAmountChange gameCost)
    {
        VSWorldData.OnShopPurchase(infoShop.content, 1);
        return record == null ? null : DataAPI.ShopRecords_PushOne(record);
    }
}
