/*
 * Reports one unit of the product content as purchased, then pushes only the shop record to the
 * server.
 */
using UnityEngine;
using WelveNo;

public class PurchaseIAPRecordOnly : ShopPurchaseController
{		
    public override CibaRequest Purchase (DataShopRecord record, IAmountChange gameCost)
	{
		VSWorldData.OnShopPurchase(infoShop.content, 1);
		return DataAPI.ShopRecords_PushOne(record);
	}
}
