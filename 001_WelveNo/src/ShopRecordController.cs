/*
 * Base for per-product record logic built by name from product config. The defaults show and
 * enable the product, require nothing and record nothing.
 */
using System;
using UnityEngine;

public abstract class ShopRecordController
{
    protected InfoControllerParam param;
    protected InfoShopProduct infoShop;

    /// <summary>
    /// Without a configured recordName, the record is keyed by main type and product name, so Daily
    /// and Gem1 give Daily.Gem1. A server record missing its recordId is logged but still looked up
    /// with -1.
    /// </summary>
    protected DataShopRecord GetData()
    {
        string recordName = param.GetStr("recordName", string.Empty);
        int recordId = param.GetInt("recordId", -1);
        bool onServer = param.GetBool("onServer", false);
        if (recordName == string.Empty)
        {
            recordName = infoShop.shopMainTypeName + "." + infoShop.name;
        }
        if (onServer && recordId < 0)
        {
            Debug.LogError("a shop is on server but not recordId is missed" + infoShop.name);
        }

        return WorldData.shopRecords.Get(recordName, onServer, recordId);
    }

    /// <summary>
    /// Server-side records are handed back to the caller, while local records are saved here and
    /// the caller gets null.
    /// </summary>
    protected DataShopRecord PurchaseRecord(DataShopRecord dataShopRecord)
    {
        if (dataShopRecord.onServer)
        {
            return dataShopRecord;
        }
        else
        {
            WorldData.shopRecords.LocalSave(dataShopRecord);
            return null;
        }    
    }

    public virtual void Init(InfoControllerParam p, InfoShopProduct infoShop)
    {
        param = p;
        this.infoShop = infoShop;

    }

    public virtual  AmountChange GetGameCost()
    {
        return infoShop.gameCost;
    }

    public virtual  string GetStateDesc()
    {
        return string.Empty;
    }

    public virtual string GetCornerMark()
    {
        return string.Empty;
    }

    public virtual bool IsShow()
    {
        return true;
    }
    public virtual bool IsEnable()
    {
        return true;
    }

    public virtual bool IsReady(out string errorMsg)
    {
        errorMsg = string.Empty;
        return true;
    }

    public virtual void OnTimeUpdate(DateTime timeNow)
    {
    }


    public virtual DataShopRecord Purchase()
    {
        return null;
    }
}
