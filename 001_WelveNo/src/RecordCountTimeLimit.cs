/*
 * Limits a product to maxCount purchases that stay open only until endTime, taken from the
 * controller parameters. The count is stored as a plain integer string in the shop record; it is
 * read or seeded in Init, incremented in Purchase and reread in OnTimeUpdate. The end time is
 * compared with network time in GetStateDesc and IsReady.
 */
using UnityEngine;
using System;
using WelveNo;

public class RecordCountTimeLimit : ShopRecordController
{
    private DataShopRecord dataShopRecord;
    private int curCount;
    private DateTime endTime;
    private int maxCount = 6;

    public override void Init(InfoControllerParam p, InfoShopProduct infoShop)
    {
        base.Init(p, infoShop);

        dataShopRecord = GetData();
        maxCount = p.GetInt("maxCount", 0);
        endTime = CibaDateTime.StringToDateTime(p.GetStr("endTime", string.Empty));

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
        // Being sold out takes priority over time, so a bought-out item shows its bought text even
        // before endTime or without network time.
        if (curCount >= maxCount) {
            // A single-purchase offer uses its own text, without the count.
            if (maxCount == 1) {
                return CibaLocalization.Get(5, "Default", "CountTimeLimit1_Bought_State");
            }

            return CibaLocalization.Format(5, "Default", "CountTimeLimit_Bought_State", curCount + "/" + maxCount);
        }

        if (!CibaNetworkTime.isStateOK) {
            return string.Empty;
        }

        // At exactly endTime the offer already counts as expired.
        if (CibaNetworkTime.time >= endTime) {
            return CibaLocalization.Format(5, "Default", "CountTimeLimit_TimeOut_State");
        }

        TimeSpan timeSpan = endTime - CibaNetworkTime.time;
        // Remaining time is passed as days, hours and minutes, with 0 for the last argument;
        // seconds are dropped.
        string left = VSUtils.DurationShort(timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, 0);
        // Only the single-purchase text shows the remaining time; with a larger maxCount the
        // count, such as "2/5", is shown instead.
        if (maxCount == 1) {
            return CibaLocalization.Format(5, "Default", "CountTimeLimit1_State", left);
        }

        return CibaLocalization.Format(5, "Default", "CountTimeLimit_State", curCount + "/" + maxCount);
    }

    public override bool IsShow()
	{
		return true;
	}

	public override bool IsEnable()
    {
		return true;
    }

    public override bool IsReady(out string errorMsg)
    {
        // Checks run in order: sold out, then network time, then expiry. When network time is not
        // OK the purchase is refused with an empty message.
        if (curCount >= maxCount) {
            errorMsg = CibaLocalization.Get(5, "Default", "CountLimit_Error");
            return false;
        }

        if (!CibaNetworkTime.isStateOK) {
            errorMsg = string.Empty;
            return false;
        }

        if (CibaNetworkTime.time >= endTime) {
            errorMsg = CibaLocalization.Get(5, "Default", "CountTimeLimit_Error");
            return false;
        }

        errorMsg = string.Empty;
        return true;
    }

    public override void OnTimeUpdate(DateTime time)
    {
        curCount = CibaStrReader.ReadInt(dataShopRecord.data, 0);
    }

    /// <summary>
    /// Only the count is updated here; expiry is checked in IsReady.
    /// </summary>
    public override DataShopRecord Purchase()
    {
        ++curCount;

        dataShopRecord.data = curCount.ToString();

        return PurchaseRecord(dataShopRecord);
    }
}
