/*
 * Wraps one configured product and runs its purchase for three cost kinds: game coin, store in-app
 * purchase and rewarded video. The constructor builds a record controller and a purchase
 * controller by reflection from type names in the product info. On a buy, the record controller
 * returns a record and the purchase controller acts on it. Store purchases go through a server
 * order and then the platform store, whose result ShopMain broadcasts to every shop. Static fields
 * hold the pending order, so the shop whose product name matches finishes it, and inIAP blocks
 * further store and video buys until the flow ends or a timer runs out.
 */
using UnityEngine;
using System;
using WelveNo;

public class Shop
{
    /// <summary>
    /// The pending store order is shared by all shops as its server order id, store product id and
    /// product name. These are filled when the server accepts an order and cleared when it
    /// finishes, fails or times out, and store callbacks compare the name to find the owning shop.
    /// </summary>
    static string inIAPOrderId = string.Empty;
    static string inIAPProductId = string.Empty;
    static string inIAPProductName = string.Empty;

    public InfoShopProduct infoShopProduct;

    /// <summary>
    /// Seconds before OnFrameUpdate gives up and clears inIAP. It is 60 while a server request is
    /// out and 5 while a video is shown. Once the store opens it is 99999, about 27.8 hours. Each
    /// shop counts down its own value, but reaching zero clears the shared static flag.
    /// </summary>
    private float inPurchaseTimer = 0;

    public ShopRecordController refreshController;
    public ShopPurchaseController purchaseController;


    /// <summary>
    /// True while a store or video purchase is in flight. Because it is static, one pending flow
    /// blocks every shop and drives the cruise panel's waiting screen.
    /// </summary>
    public static bool inIAP;
    /// <summary>
    /// The shop whose order the server accepted; cleared when that order finishes or its payment
    /// fails.
    /// </summary>
    private static Shop inIAPShop;


    /// <summary>
    /// A product missing the field its cost type needs is marked invalid and returns before any
    /// controller is built. ShopMain keeps only valid shops.
    /// </summary>
    public Shop(InfoShopProduct info)
    {
        infoShopProduct = info;


        if (infoShopProduct.costType==ShopCostType.GameCoin && infoShopProduct.gameCost==null)
        {
            valid = false;
            Debug.LogError("Shop: 商品未配置gameCost: "+ infoShopProduct.name);
            return;
        }

        if (infoShopProduct.costType == ShopCostType.IAP && infoShopProduct.iapProductId.value == string.Empty)
        {
            valid = false;
            Debug.LogError("Shop: 商品未配置iapProductId: " + infoShopProduct.name);
            return;
        }


        // Type.GetType resolves the configured class name; an unknown name gives null,
        // Activator.CreateInstance then throws, and the catch marks the shop invalid. A failure
        // here does not stop the purchase controller from being built.
        try
        {
            if( infoShopProduct.infoRerecordController != null && infoShopProduct.infoRerecordController.name!=string.Empty)
            {
                refreshController = (ShopRecordController)Activator.CreateInstance(Type.GetType(infoShopProduct.infoRerecordController.name));
                refreshController.Init(infoShopProduct.infoRerecordController, infoShopProduct);
            }
        }
        catch(Exception e)
        {
            valid = false;
            refreshController = null;
            CibaLog.Error("Shop: create ShopRecordController fail: "+infoShopProduct.name+"\n" +e.Message,e.StackTrace,null);
        }


        // The same reflection step builds the purchase side, and a failure here returns at once.
        try
        {
            if (infoShopProduct.infoPurchaseController != null && infoShopProduct.infoPurchaseController.name != string.Empty)
            {
                purchaseController = (ShopPurchaseController)Activator.CreateInstance(Type.GetType(infoShopProduct.infoPurchaseController.name));
                purchaseController.Init(infoShopProduct.infoPurchaseController, infoShopProduct);
            }
        }
        catch (Exception e)
        {
            valid = false;
            purchaseController = null;
            CibaLog.Error("Shop: create ShopPurchaseController fail: " + infoShopProduct.name + "\n" + e.Message, e.StackTrace, null);
            return;
        }
    }

    /// <summary>
    /// The price for game-coin products comes from the record controller, so a subclass can vary
    /// it; refreshController must be set.
    /// </summary>
    public AmountChange gameCost
    {
        get
        {
            return refreshController.GetGameCost();
        }
    }
    public bool valid = true;

    /// <summary>
    /// Checks run in order and the first failure wins: a pending store or video flow, an
    /// unregistered user for store buys, the record controller's readiness, then the coin balance.
    /// The failing step leaves its localized message in errorMsg.
    /// </summary>
    public bool PurchaseCheck(out string errorMsg)
    {
        errorMsg = string.Empty;

        if (infoShopProduct.costType == ShopCostType.IAP || infoShopProduct.costType == ShopCostType.VideoReward)
        {
            if (inIAP)
            {
                errorMsg = CibaLocalization.Get(5, "Default", "InPurchasing");
                return false;
            }
        }

        if (infoShopProduct.costType == ShopCostType.IAP)
        {
            if (!GameClient.dataUser.isRegister)
            {
                errorMsg = CibaLocalization.Get(5, "Default", "NoRegisterUser");
                return false;
            }
        }


        if (refreshController != null && !refreshController.IsReady(out errorMsg))
            return false;

        if (infoShopProduct.costType == ShopCostType.GameCoin && !gameCost.CheckBalance(ref errorMsg))
            return false;

        // CheckBalance takes errorMsg by reference, so it is reset here to stop a passing check
        // from returning leftover text.
        errorMsg = string.Empty;
        return true;
    }

    public void Purchase()
    {
        infoShopProduct.TP_Check();

        // A coin purchase is immediate: the record controller records the buy, the purchase
        // controller spends the price with that record, and RefreshAll re-evaluates every shop.
        // Both controllers must exist for this path.
        if (infoShopProduct.costType == ShopCostType.GameCoin)
        {

            DataShopRecord dateRecord = refreshController.Purchase();
            purchaseController.Purchase(dateRecord, gameCost);
            ShopMain.RefreshAll();

            if (infoShopProduct.showGameBuySucc)
                CibaPopupTextWindow.ShowMsg(CibaLocalization.Format(5, "Default", "GameBuySucc"), CibaPopupWindowHelper.GetCurrentSelectedPoint(new Vector2(0, 1.25f)));
            
        }
        else if (infoShopProduct.costType == ShopCostType.IAP)
        {
            // The store flow first asks the server for an order, and inIAP with a 60-second timer
            // blocks other purchases until the server answers.
            if (inIAP)
                return;
            inIAP = true;
            inPurchaseTimer = 60;

            CibaRequest request = DataAPI.Order_Create(infoShopProduct.name);
            request.AddRspFail((CibaRequest r) =>
            {
                inIAP = false;
                string msg = CibaLocalization.Get(5, "Default", "IAPPurchaseOrderFail") + ":" + RspCode.GetMsg(r.rspCode);
                CibaModalDialogManager.ShowWindow_MessageBoxOK().ShowMsgWithText(msg);
                VSAudioPlayer.PlayOneShot(VSAudio.UIError);
            });


            // Set before the server answers, unlike inIAPShop; the mismatch logs print it when
            // inIAPShop is null.
            inIAPShop1 = this;
            request.AddRspSucc((CibaRequest r) =>
            {
                // The pending fields are filled here so the later store callback can be matched
                // back to this shop.
                inIAPOrderId = r.dataRsp["orderId"].str;
                inIAPProductId = infoShopProduct.iapProductId;
                inIAPProductName = infoShopProduct.name;
                inIAPShop = this;

                // The store dialog has no fixed length, so the timeout is pushed far out instead
                // of the 60 seconds used for the server call.
                inPurchaseTimer = 99999;

                // With an empty order id the store purchase is not started and a logic error is
                // reported.
                if (inIAPOrderId == string.Empty)
                {
                    GameClient.SetClientDataLogicError("Shop.Purchase.IAP: orderId=='' :" + r.dataRsp.ToString());
                }
                else
                {
                    CibaAppTool.IAPPurchase(r.dataRsp["purchaseId"].str);
                }
            });

            // A second failure handler, registered alongside the first, clears the pending shop
            // and the timer.
            request.AddRspFail((CibaRequest r) => {

                inIAPShop = null;
                inIAP = false;
                inPurchaseTimer = 0;

            });
        }else if(infoShopProduct.costType == ShopCostType.VideoReward)
        {
            if (inIAP)
                return;

            // When topUp.contract1 is set, the reward is granted straight away without an ad,
            // matching the Get title from GetButtonTitle. Otherwise an ad is shown and
            // OnVideoReward grants the reward.
            if (!VSWorldData.topUp.contract1)
            {
                inIAP = true;
                // OnVideoReward does not clear inIAP, so this five-second timer is what releases
                // the lock.
                inPurchaseTimer = 5;

                CibaAppTool.AutoAdsInit(new AdsCallback_VideoReward(OnVideoReward), null, null, null);
                CibaAppTool.AutoAdsShowVideo();
            }
            else
            {
                DataShopRecord dateRecord = refreshController.Purchase();
                purchaseController.Purchase(dateRecord, null);
            }
        }

    }

    /// <summary>
    /// This ad callback records the reward like a coin buy but with no price; type and amount are
    /// not used.
    /// </summary>
    public void OnVideoReward(string type, int amount)
    {
        DataShopRecord dateRecord = refreshController.Purchase();
        purchaseController.Purchase(dateRecord, null);
        ShopMain.RefreshAll();
    }

    static Shop inIAPShop1;
    /// <summary>
    /// This store success callback is for non-consumable products and reaches every shop in
    /// ShopMain.shopList. The first three guards select the IAP shop whose name matches the pending
    /// order and leave consumables to OnProductConsumeSucc. The checks after them only log
    /// mismatches and never stop the order from finishing.
    /// </summary>
    public void OnProductPaySucc(string succProductId)
    {
        if (infoShopProduct.costType != ShopCostType.IAP)
            return;
        if (inIAPProductName != infoShopProduct.name)
            return;

        if (InfoIAPProductId.IsCosume(infoShopProduct.iapProductId))
            return;

        if (inIAPShop != this)
        {
            CibaLog.Error("Shop.OnProductPaySucc: ProductName matched but inIAPShop is not matched:this=" + infoShopProduct.name + " \ninIAPShop=" + (inIAPShop==null?("null"+ "inIAPShop1 = "+ (inIAPShop1 == null?"null": inIAPShop1.infoShopProduct.name)):inIAPShop.infoShopProduct.name));
        }
        if (succProductId != infoShopProduct.iapProductId.value)
        {
            CibaLog.Error("Shop.OnProductPaySucc: ProductName matched but infoShop.iapProductId is not matched");
        }
        if (succProductId != inIAPProductId)
        {
            CibaLog.Error("Shop.OnProductPaySucc: ProductName matched but inIAPProductId is not matched");
        }
        if (inIAPOrderId == string.Empty)
        {
            CibaLog.Error("Shop.OnProductPaySucc: Purchase.IAP: orderId=='' :" + infoShopProduct.name);
        }

        // Purchases are blocked again while the server confirms the order, with a 60-second
        // timeout.
        inIAP = true;
        inPurchaseTimer = 60;
        // On confirmation the pending state is cleared, top-up data is refreshed from the
        // response, and the buy is recorded through whichever controllers exist. On failure only
        // inIAP is released.
        DataAPI.Order_ClientFinish(inIAPOrderId, true, infoShopProduct.name).AddRspSucc((CibaRequest r) =>
        {
            inIAP = false;
            inIAPShop = null;
            inIAPOrderId = string.Empty;
            inIAPProductId = string.Empty;
            inIAPProductName = string.Empty;
            VSWorldData.topUp.FillDataFromRsp(r);
            VSAudioPlayer.PlayOneShot(VSAudio.UIChestGet);

            CibaModalDialogManager.ShowWindow_MessageBoxOK().ShowMsgWithText(CibaLocalization.Get(5, "Default", "IAPPurchaseSuccess"));

            if (refreshController != null)
            {
                var dateRecord =  refreshController.Purchase();
                if (purchaseController != null)
                    purchaseController.Purchase(dateRecord, null);
            }
            ShopMain.RefreshAll();
        }).AddRspFail((CibaRequest r) =>
        {
            inIAP = false;
            string msg = CibaLocalization.Get(5, "Default", "IAPPurchaseOrderFail") + ":" + RspCode.GetMsg(r.rspCode);
            VSAudioPlayer.PlayOneShot(VSAudio.UIError);
            CibaModalDialogManager.ShowWindow_MessageBoxOK().ShowMsgWithText(msg);
        });

    }
    /// <summary>
    /// Mirrors OnProductPaySucc for products that InfoIAPProductId.IsCosume marks as consumable,
    /// reached through the store's consume callback.
    /// </summary>
    public void OnProductConsumeSucc(string succProductId)
    {
        if (infoShopProduct.costType != ShopCostType.IAP)
            return;
        if (inIAPProductName != infoShopProduct.name)
            return;

        if (!InfoIAPProductId.IsCosume(infoShopProduct.iapProductId))
            return;

        if (inIAPShop != this)
        {
            CibaLog.Error("Shop.OnProductConsumeSucc: ProductName matched but inIAPShop is not matched:this=" + infoShopProduct.name + " \ninIAPShop=" + (inIAPShop==null? ("null" + "inIAPShop1 = " + (inIAPShop1 == null ? "null" : inIAPShop1.infoShopProduct.name)) : inIAPShop.infoShopProduct.name));
        }
        if (succProductId != infoShopProduct.iapProductId.value)
        {
            CibaLog.Error("Shop.OnProductConsumeSucc: ProductName matched but infoShop.iapProductId is not matched");
        }
        if (succProductId != inIAPProductId)
        {
            CibaLog.Error("Shop.OnProductConsumeSucc: ProductName matched but inIAPProductId is not matched");
        }
        if (inIAPOrderId == string.Empty)
        {
            CibaLog.Error("Shop.OnProductConsumeSucc: Purchase.IAP: orderId=='' :" + infoShopProduct.name);
        }

        inIAP = true;
        inPurchaseTimer = 60;
        DataAPI.Order_ClientFinish(inIAPOrderId, true, infoShopProduct.name).AddRspSucc((CibaRequest r) =>
        {
            inIAP = false;
            inIAPShop = null;
            inIAPOrderId = string.Empty;
            inIAPProductId = string.Empty;
            inIAPProductName = string.Empty;
            VSWorldData.topUp.FillDataFromRsp(r);
            VSAudioPlayer.PlayOneShot(VSAudio.UIChestGet);

            CibaModalDialogManager.ShowWindow_MessageBoxOK().ShowMsgWithText(CibaLocalization.Get(5, "Default", "IAPPurchaseSuccess"));

            if (refreshController != null)
            {
                var dateRecord =  refreshController.Purchase();
                if (purchaseController != null)
                    purchaseController.Purchase(dateRecord, null);
            }
            ShopMain.RefreshAll();
        }).AddRspFail((CibaRequest r) =>
        {
            inIAP = false;
            string msg = CibaLocalization.Get(5, "Default", "IAPPurchaseOrderFail") + ":" + RspCode.GetMsg(r.rspCode);
            VSAudioPlayer.PlayOneShot(VSAudio.UIError);
            CibaModalDialogManager.ShowWindow_MessageBoxOK().ShowMsgWithText(msg);
        });

    }

    /// <summary>
    /// On a store failure for a non-consumable product, the same guards find the owning shop, the
    /// user is told, and the server is told the order failed.
    /// </summary>
    public void OnProductPayFail(string failProductName)
    {
        if (infoShopProduct.costType != ShopCostType.IAP)
            return;
        if (inIAPProductName != infoShopProduct.name)
            return;

        if (InfoIAPProductId.IsCosume(infoShopProduct.iapProductId))
            return;

        if (inIAPShop != this)
        {
            CibaLog.Error("Shop.OnProductPayFail: ProductName matched but inIAPShop is not matched:this=" + infoShopProduct.name +" \ninIAPShop="+ (inIAPShop==null?("null" + "inIAPShop1 = " + (inIAPShop1 == null ? "null" : inIAPShop1.infoShopProduct.name)) : inIAPShop.infoShopProduct.name));
        }

        if (failProductName != infoShopProduct.iapProductId.value)
        {
            CibaLog.Error("Shop.OnProductPayFail: ProductName matched but infoShop.iapProductId is not matched");
        }
        if (failProductName != inIAPProductId)
        {
            CibaLog.Error("Shop.OnProductPayFail: ProductName matched but inIAPProductId is not matched");
        }
        if (inIAPOrderId == string.Empty)
        {
            CibaLog.Error("Shop.OnProductPayFail: Purchase.IAP: orderId=='' :" + infoShopProduct.name);
        }

        VSAudioPlayer.PlayOneShot(VSAudio.UICancel);

        CibaModalDialogManager.ShowWindow_MessageBoxOK().ShowMsgWithText(CibaLocalization.Get(5, "Default", "IAPPurchasePayFail"));

        // The failure report is sent without waiting for a reply, and the pending state is cleared
        // at once.
        DataAPI.Order_ClientFinish(inIAPOrderId, false, infoShopProduct.name);
        inIAP = false;
        inIAPShop = null;
        inIAPOrderId = string.Empty;
        inIAPProductId = string.Empty;
        inIAPProductName = string.Empty;
    }

    /// <summary>
    /// Mirrors OnProductPayFail for consumable products.
    /// </summary>
    public void OnProductConsumeFail(string failProductName)
    {
        if (infoShopProduct.costType != ShopCostType.IAP)
            return;
        if (inIAPProductName != infoShopProduct.name)
            return;

        if (!InfoIAPProductId.IsCosume(infoShopProduct.iapProductId))
            return;

        if (inIAPShop != this)
        {
            CibaLog.Error("Shop.OnProductConsumeFail: ProductName matched but inIAPShop is not matched:this=" + infoShopProduct.name +" \ninIAPShop="+ (inIAPShop==null? ("null" + "inIAPShop1 = " + (inIAPShop1 == null ? "null" : inIAPShop1.infoShopProduct.name)) : inIAPShop.infoShopProduct.name));
        }

        if (failProductName != infoShopProduct.iapProductId.value)
        {
            CibaLog.Error("Shop.OnProductConsumeFail: ProductName matched but infoShop.iapProductId is not matched");
        }
        if (failProductName != inIAPProductId)
        {
            CibaLog.Error("Shop.OnProductConsumeFail: ProductName matched but inIAPProductId is not matched");
        }
        if (inIAPOrderId == string.Empty)
        {
            CibaLog.Error("Shop.OnProductConsumeFail: Purchase.IAP: orderId=='' :" + infoShopProduct.name);
        }

        VSAudioPlayer.PlayOneShot(VSAudio.UICancel);

        CibaModalDialogManager.ShowWindow_MessageBoxOK().ShowMsgWithText(CibaLocalization.Get(5, "Default", "IAPPurchasePayFail"));

        DataAPI.Order_ClientFinish(inIAPOrderId, false, infoShopProduct.name);
        inIAP = false;
        inIAPShop = null;
        inIAPOrderId = string.Empty;
        inIAPProductId = string.Empty;
        inIAPProductName = string.Empty;
    }

    public void OnTimeUpdate(DateTime timeNow)
    {
        if (refreshController != null)
            refreshController.OnTimeUpdate(timeNow);
    }

    /// <summary>
    /// Counts down in unscaled time, so a timeScale of 0 does not freeze it. Reaching zero releases
    /// the lock and forgets the pending order fields.
    /// </summary>
    public void OnFrameUpdate()
    {
        if (inIAP && inPurchaseTimer > 0)
        {
            inPurchaseTimer -= Time.unscaledDeltaTime;
            if (inPurchaseTimer <= 0)
            {
                inIAP = false;
                inIAPOrderId = string.Empty;
                inIAPProductId = string.Empty;
                inIAPProductName = string.Empty;
            }
        }
    }

    public bool IsRecommmend()
    {
        return infoShopProduct.isRecommend;
    }
    /// <summary>
    /// Without a record controller, a product is shown and enabled and has no state text or corner
    /// mark.
    /// </summary>
    public bool IsShow()
    {
        if (refreshController==null)
            return true;
        return refreshController.IsShow();

    }
    public string GetStateDesc()
    {
        if (refreshController == null)
            return string.Empty;
        return refreshController.GetStateDesc();
    }

    public string GetCornerMark()
    {
        if (refreshController == null)
            return string.Empty;
        return refreshController.GetCornerMark();
    }

    public bool IsEnable()
    {
        if (refreshController == null)
            return true;
        return refreshController.IsEnable();
    }

    /// <summary>
    /// Video items read Get when contract1 lets Purchase grant them without an ad and ViewViedo
    /// otherwise; every other product reads Buy.
    /// </summary>
    public string GetButtonTitle()
    {
        if(infoShopProduct.costType == ShopCostType.VideoReward)
        {
            if (VSWorldData.topUp.contract1)
                return CibaLocalization.Get(5, "Default", "Get");
            else
                return CibaLocalization.Get(5, "Default", "ViewViedo");
        }

        return CibaLocalization.Get(5, "Default", "Buy");
    }
}
