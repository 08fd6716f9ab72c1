/*
 * Caps how many units of a product can be bought per calendar day of network time. The shop record
 * holds "date,count". OnTimeUpdate seeds a missing or malformed record and resets the count to 0
 * when the stored date differs from today's. IsReady checks that addCount more still fits under
 * limitCount, and Purchase adds addCount and writes the record back.
 */
using UnityEngine;
using System;
using WelveNo;

public class RecordDailyLimit : ShopRecordController
{
    private DataShopRecord dataShopRecord;
    private string date;
    private int curCount;
    /// <summary>
    /// limitCount and addCount are replaced in Init by parameters that fall back to 0; subclasses
    /// read addCount.
    /// </summary>
    protected int limitCount = 50;
    protected int addCount = 1;
    protected string recordName = string.Empty;

    public override void Init(InfoControllerParam p, InfoShopProduct infoShop)
    {
        base.Init(p, infoShop);

        dataShopRecord = GetData();
        limitCount = p.GetInt("limitCount", 0);
        addCount = p.GetInt("addCount", 0);
        recordName = p.GetStr("recordName", string.Empty);

        // Sentinel values until OnTimeUpdate below reads the record; they remain if network time
        // is not OK.
        date = CibaDateTime.NO_INIT_DATE_STR;
        curCount = 0;

        OnTimeUpdate(CibaNetworkTime.time);
    }

    public override void OnTimeUpdate(DateTime timeNow)
    {
        if (!CibaNetworkTime.isStateOK) {
            return;
        }

        string[] val = dataShopRecord.data.Split(',');
        // Splitting an empty string yields one field, so this branch covers both an empty record
        // and a one-field record.
        if (dataShopRecord.data == string.Empty || val.Length <= 1) {
            date = CibaDateTime.DateTimeToDateString(CibaNetworkTime.time.Date);
            curCount = 0;

            dataShopRecord.data = date + "," + curCount;
            dataShopRecord.Record(false);
        } else {
            date = val[0];
            curCount = CibaStrReader.ReadInt(val[1], 0);
        }

        if (CibaDateTime.IsNoInitDate(date)) {
            date = CibaDateTime.DateTimeToDateString(CibaNetworkTime.time.Date);
            curCount = 0;

            dataShopRecord.data = date + "," + curCount;
            dataShopRecord.Record(false);
        } else {
            string now = CibaDateTime.DateTimeToDateString(CibaNetworkTime.time.Date);
            // On day rollover a record from another day starts again at 0, and this write passes
            // true to Record, unlike the seeding writes.
            if (date != now) {
                curCount = 0;
                date = now;

                dataShopRecord.data = date + "," + curCount;
                dataShopRecord.Record(true);
            }
        }

    }

    public override string GetStateDesc()
    {
        return CibaLocalization.Format(5, "Default", "DailyLimit_State", curCount + "/" + limitCount);
    }

    public override bool IsShow()
    {
        return true;
    }

    public override bool IsReady(out string errorMsg)
    {
        if (!CibaNetworkTime.isStateOK) {
            errorMsg = CibaLocalization.Get(5, "Default", "NetworkError");
            return false;
        }

        // Example: with limitCount 50, addCount 5 and a count of 46, 46 + 5 = 51 exceeds 50. The
        // buy is refused even though 4 units remain.
        if (curCount + addCount > limitCount) {
            errorMsg = CibaLocalization.Get(5, "Default", "DailyLimit_Error");
            return false;
        }

        errorMsg = string.Empty;
        return true;
    }

    public override DataShopRecord Purchase()
    {
        // The base Purchase runs first and its return value is discarded; the returned record
        // comes from PurchaseRecord below.
        base.Purchase();

        curCount += addCount;
        // Clamped so the stored count never passes limitCount.
        if (curCount > limitCount)
        {
            curCount = limitCount;
        }

        // Uses the date read at the last update, so a purchase made before the rollover has been
        // processed is filed under the old date.
        dataShopRecord.data = date + "," + curCount;

        return PurchaseRecord(dataShopRecord);
    }
}
