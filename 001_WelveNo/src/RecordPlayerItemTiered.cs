/*
 * Raises a product's price in steps as more are bought on the same network-time day. The shop
 * record holds "date,count", and the count has no ceiling. Each OnTimeUpdate sets cost to the base
 * game cost plus tierAdd for every full tierCount units bought today, and GetGameCost hands out
 * that adjusted cost. IsReady only needs network time.
 */
using UnityEngine;
using System;
using WelveNo;

/// <summary>
/// 比如vs币百宝匣购买道具的，阶梯式商店 这个和RecordDailyLimit类似
/// </summary>
public class RecordPlayerItemTiered : ShopRecordController
{
    private DataShopRecord dataShopRecord;
    private string date;
    private int curCount;

    /// <summary>
    /// Cost returned by GetGameCost; its amount is rewritten on each time update from
    /// infoShop.gameCost.amount.
    /// </summary>
    private AmountChange cost;

    private string type = string.Empty;
    private int tierAdd = 100;      //增加的阶层
    private int tierCount = 100;    //每个阶层的商品数量

    /// <summary>
    /// Like tierAdd and tierCount above, replaced in Init by a parameter that defaults to 0.
    /// </summary>
    private int addCount = 1;
    private string recordName = string.Empty;

    public override AmountChange GetGameCost()
    {
        return cost;
    }

    public override void Init(InfoControllerParam p, InfoShopProduct infoShop)
    {
        base.Init(p, infoShop);

        dataShopRecord = GetData();
        recordName = p.GetStr("recordName", string.Empty);
        tierAdd = p.GetInt("tierAdd", 0);
        tierCount = p.GetInt("tierCount", 0);
        addCount = p.GetInt("addCount", 0);

        date = CibaDateTime.NO_INIT_DATE_STR;
        curCount = 0;

        type = p.GetStr("type", string.Empty);

        // cost must exist before OnTimeUpdate below sets its amount.
        cost = infoShop.gameCost.Instantiate();

        OnTimeUpdate(CibaNetworkTime.time);
    }

    public override void OnTimeUpdate(DateTime timeNow)
    {
        if (!CibaNetworkTime.isStateOK) {
            return;
        }

        string[] val = dataShopRecord.data.Split(',');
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
            // On a new day the count drops to 0 in memory only; the record keeps the old date
            // until the next purchase writes it.
            if (date != now) {
                curCount = 0;
                date = now;
            }
        }

        // Example: with tierCount 10, tierAdd 5, a base amount of 100 and 23 bought today, layer
        // is 2 and the cost is 110. Without network time the early return leaves cost at its last
        // amount.
        int layer = curCount / this.tierCount;
        cost.amount = infoShop.gameCost.amount + layer * tierAdd;
    }


    public override string GetStateDesc()
    {
        return CibaLocalization.Format(5, "Default", "PlayerItem_State", VSWorldData.items[type]);
    }

    public override bool IsShow()
    {
        return true;
    }

    public override bool IsReady(out string errorMsg)
    {
        if (!CibaNetworkTime.isStateOK)
        {
            errorMsg = CibaLocalization.Get(5, "Default", "NetworkError");
            return false;
        }

        errorMsg = string.Empty;
        return true;
    }

    public override DataShopRecord Purchase()
    {
        base.Purchase();

        // The count grows without a cap, and a new price tier applies only after the next
        // OnTimeUpdate recomputes cost.
        curCount += addCount;

        dataShopRecord.data = date + "," + curCount;

        return PurchaseRecord(dataShopRecord);
    }
}
