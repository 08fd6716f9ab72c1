/*
 * Gives a product charges that refill over time. The shop record's data holds "lastTime,curCount".
 * Each full recoverMinutes since lastTime adds one charge, up to a cap that depends on
 * topUp.contract1. lastTime moves forward only by whole intervals, so partial progress is kept.
 * Init and OnTimeUpdate both run the refill, GetTimer and GetStateDesc show the countdown, IsReady
 * needs at least one charge and Purchase spends one. The refill changes nothing while network time
 * is not in an OK state.
 */
using UnityEngine;
using System;
using WelveNo;

public class RecordCountRecover : ShopRecordController
{
    private DataShopRecord dataShopRecord;
    private DateTime lastTime;
    private int curCount;
    /// <summary>
    /// These defaults are replaced in Init by the controller parameters, which fall back to 0.
    /// </summary>
    protected int maxCountNormal = 1;
    protected int maxCountVip = 6;
    protected int recoverMinutes = 30;


    public override void Init(InfoControllerParam p, InfoShopProduct infoShop)
    {
        base.Init(p, infoShop);

        dataShopRecord = GetData();

        maxCountNormal = p.GetInt("maxCountNormal", 0);
        maxCountVip = p.GetInt("maxCountVip", 0);
        recoverMinutes = p.GetInt("recoverMinutes", 0);

        // If network time is not OK, _OnTimeUpdate returns early and these starting values stand
        // until a later time update.
        lastTime = CibaDateTime.NO_INIT_DATETIME;
        curCount = 0;

        // Runs the refill once at load; here the record is written with saveRightNow false, while
        // later ticks pass true.
        _OnTimeUpdate(CibaNetworkTime.time, false);
    }

    public override void OnTimeUpdate(DateTime timeNow)
    {
        _OnTimeUpdate(timeNow, true);
    }

    private void _OnTimeUpdate(DateTime timeNow, bool saveRightNow)
    {
        if (!CibaNetworkTime.isStateOK) {
            return;
        }

        // Data is "time,count"; splitting an empty string yields one field, so empty and one-field
        // records are both reset to now with 0 charges.
        string[] val = dataShopRecord.data.Split(',');
        if (dataShopRecord.data == string.Empty || val.Length <= 1) {
            lastTime = CibaNetworkTime.time;
            curCount = 0;

            dataShopRecord.data = CibaDateTime.DateTimeToString(lastTime) + "," + curCount;
            dataShopRecord.Record(saveRightNow);
        } else {
            lastTime = CibaDateTime.StringToDateTime(val[0], CibaDateTime.NO_INIT_DATETIME);
            curCount = CibaStrReader.ReadInt(val[1], 0);
        }

        // A stored time that fails to parse comes back as the no-init value and is also reset to
        // now with 0 charges.
        if (CibaDateTime.IsNoInitTime(lastTime)) {
            lastTime = CibaNetworkTime.time;
            curCount = 0;

            dataShopRecord.data = CibaDateTime.DateTimeToString(lastTime) + "," + curCount;
            dataShopRecord.Record(saveRightNow);
        } else {
            // The cap follows the flag on every tick, so it can change between calls.
            int curmaxcount = VSWorldData.topUp.contract1 ? maxCountVip : maxCountNormal;
            // At or above the cap no time is counted and lastTime is left alone; Purchase restarts
            // the clock when a charge is spent from a full stack.
            if (curCount < curmaxcount) {
                // Example: recoverMinutes 30 and 75 minutes since lastTime gives 75/30, floored to
                // 2 new charges.
                int add = Mathf.FloorToInt((float)(timeNow.Subtract(lastTime).TotalMinutes) / recoverMinutes);  
                if (add > 0) {
                    curCount += add;
                    if (curCount > curmaxcount) {
                        curCount = curmaxcount;
                    }

                    // Only whole intervals are consumed: in the example lastTime moves 60 minutes,
                    // keeping the remaining 15 toward the next charge. It moves by the full amount
                    // even when the count was clamped to the cap.
                    lastTime = lastTime.AddMinutes(add * recoverMinutes);

                    dataShopRecord.data = CibaDateTime.DateTimeToString(lastTime) + "," + curCount;
                    dataShopRecord.Record(saveRightNow);
                }
            }
        }
    }

    /// <summary>
    /// Counts down to lastTime plus recoverMinutes. Returns "--:--" without network time, and
    /// "##:##" once that moment has passed but no update has added the charge yet.
    /// </summary>
    public string GetTimer()
    {
        if (!CibaNetworkTime.isStateOK) {
            return "--:--";
        }

        DateTime now = CibaNetworkTime.time;
        DateTime nextRecoverTime = lastTime.AddMinutes(recoverMinutes);

        TimeSpan timeSpan = nextRecoverTime.Subtract(now);
        long seconds = (long)timeSpan.TotalSeconds;
        if (seconds < 0) {
            return "##:##";
        }

        // Example: 3725 seconds gives 62 minutes and 5 seconds, shown as "62:05".
        long minutes = seconds / 60;

        return minutes.ToString("D2") + ":" + (seconds % 60).ToString("D2"); // 解决恢复时间大于一个小时的应该也是从00：00开始倒数，而不是显示59：59
    }

    public override string GetStateDesc()
    {
        // When the charges are full there is no countdown, so the state text is empty.
        int curmaxcount = VSWorldData.topUp.contract1 ? maxCountVip : maxCountNormal;
        if (curCount >= curmaxcount) {
            return string.Empty;
        }

        return CibaLocalization.Format(5, "Default", "CountRecover_State", GetTimer());
    }

    public override string GetCornerMark()
    {
        // Shows charges over the current cap, for example "2/6".
        int maxCount = VSWorldData.topUp.contract1 ? maxCountVip : maxCountNormal;

        return curCount + "/" + maxCount;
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

        // A negative count is pulled back to 0 here before the error is returned.
        if (curCount <= 0) {
            if (curCount < 0) {
                curCount = 0;
            }
            errorMsg = CibaLocalization.Get(5, "Default", "CountRecover_Error");
            return false;;
        }

        errorMsg = string.Empty;
        return true;
    }

    public override DataShopRecord Purchase()
    {
        // Spending from a full stack restarts the refill clock at now, since no time was counted
        // while full. A count above the cap is first trimmed to it. Example: cap 6, count 6: after
        // buying, the count is 5 and a charge returns 30 minutes later.
        int maxCount = VSWorldData.topUp.contract1 ? maxCountVip : maxCountNormal;
        if (curCount >= maxCount) {
            lastTime = CibaNetworkTime.time;
            curCount = maxCount;
        }

        --curCount;
        if (curCount < 0) {
            curCount = 0;
        }

        // Stores the possibly reset lastTime with the new count, in the same "time,count" form the
        // refill reads.
        dataShopRecord.data = CibaDateTime.DateTimeToString(lastTime) + "," + curCount;

        return PurchaseRecord(dataShopRecord);
    }
}
