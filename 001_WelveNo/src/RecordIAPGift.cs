/*
 * Tracks a gift pack that can be bought maxCount times in total and then disappears from the shop.
 * The count is kept as an integer string in the shop record. Init reads or seeds it, Purchase
 * increments it and writes it through PurchaseRecord, and OnTimeUpdate rereads it. Once the count
 * reaches maxCount, both IsShow and IsReady return false.
 */
using UnityEngine;
using System;
using WelveNo;

public class RecordIAPGift : ShopRecordController
{
    private DataShopRecord dataShopRecord;
    private int curCount;
    /// <summary>
    /// Replaced in Init by the maxCount parameter, default 0, which hides the pack from the start.
    /// </summary>
    private int maxCount = 6;

    public override void Init(InfoControllerParam p, InfoShopProduct infoShop)
    {
        base.Init(p, infoShop);

        dataShopRecord = GetData();
        maxCount = p.GetInt("maxCount", 0);

        if (dataShopRecord.data == string.Empty) {
            curCount = 0;
            dataShopRecord.data = curCount.ToString();
            dataShopRecord.Record(false);
        } else {
            curCount = CibaStrReader.ReadInt(dataShopRecord.data, 0);
        }
    }

    public override string GetStateDesc()
    {
        return CibaLocalization.Format(5, "Default", "IAPGift_State", curCount + "/" + maxCount);
    }

    public override bool IsShow()
    {
        if (curCount >= maxCount)
        {
            return false;
        }

        return true;
    }

    public override bool IsEnable()
    {
        return true;
    }

    public override bool IsReady(out string errorMsg)
    {
        if (curCount >= maxCount) {
            errorMsg = CibaLocalization.Get(5, "Default", "IAPGift_Error");
            return false;
        }

        errorMsg = string.Empty;
        return true;
    }

    public override void OnTimeUpdate(DateTime time)
    {
        curCount = CibaStrReader.ReadInt(dataShopRecord.data, 0);
    }

    public override DataShopRecord Purchase()
    {
        // Example: with maxCount 1, the first purchase stores "1", after which IsShow hides the
        // pack.
        ++curCount;

        dataShopRecord.data = curCount.ToString();

        return PurchaseRecord(dataShopRecord);
    }
}
