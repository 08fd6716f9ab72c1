/*
 * Keeps the live Shop lists and routes store results, ad setup and clock ticks to them.
 * InitIAPAndAds registers store callbacks that pass each result to every shop in shopList.
 * OnDataLoaded rebuilds both lists from configuration, and Update, called each frame, drives the
 * per-shop timers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WelveNo;

public class ShopMain
{
    static float _timer = 0;
    public static List<Shop> shopList = new List<Shop>();
    public static List<Shop> shopCruiseList = new List<Shop>();


    /// <summary>
    /// Returns false and logs if any ad or store setup call throws. The store callbacks go only to
    /// shopList, so shops in shopCruiseList receive no store results.
    /// </summary>
    public static bool InitIAPAndAds()
    {
        try
        {
            CibaAppTool.AutoAdsInit(null, null, null, null);
            CibaAppTool.AutoAdsApplyFromAppConfig("AdsInterstitialWeight", "AdsRewardedVideoWeight", "AdsWeightRandom");
            CibaAppTool.AutoAdsPrepareInterstitial();
            CibaAppTool.AutoAdsPrepareRewardedVideo();

            string[] products = InfoIAPProductId.productId;
            string[] consumeProducts = InfoIAPProductId.productCosumeId;

            IAPResultDelegate onPurchaseSucc = new IAPResultDelegate(OnPurchaseSucc);
            IAPResultDelegate onPurchaseFail = new IAPResultDelegate(OnPurchaseFail);

            IAPResultDelegate onConsumeSucc = new IAPResultDelegate(OnConsumeSucc);
            IAPResultDelegate onConsumeFail = new IAPResultDelegate(OnConsumeFail);

            CibaAppTool.IAPInit(products, consumeProducts, onPurchaseSucc, onPurchaseFail, onConsumeSucc, onConsumeFail);
        }
        catch (Exception ex)
        {
            CibaLog.Error("ShopMain.InitIAPAndAds fail: " + ex.Message, ex.StackTrace);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Regular and IAP products share shopList and cruise products go to shopCruiseList. Disabled
    /// products and shops that failed construction are dropped.
    /// </summary>
    public static void OnDataLoaded()
    {
        shopList.Clear();

        foreach (var s in InfoShopProduct.shopProductList)
        {
            if (s.enable)
            {

                var shop = new Shop(s);
                    if (shop.valid)
                        shopList.Add(shop);
            
            }
        
        }
        foreach (var s in InfoShopProduct.iapProductList)
        {
            if (s.enable)
            {


                var shop = new Shop(s);
                if (shop.valid)
                    shopList.Add(shop);
            }

        }

        shopCruiseList.Clear();
        foreach (var s in InfoShopProduct.shopCruisepProductList)
        {
            if (s.enable)
            {
                var shop = new Shop(s);
                if (shop.valid)
                    shopCruiseList.Add(shop);
            }

        }

        VSWorldData.shopRecords.LazyPush();
    }

    public static void OnPurchaseFail(string productName)
    {
        shopList.ForEach(s => s.OnProductPayFail(productName));
    }
    public static void OnPurchaseSucc(string productName)
    {
        shopList.ForEach(s => s.OnProductPaySucc(productName));
    }
    public static void OnConsumeSucc(string productName)
    {
        shopList.ForEach(s => s.OnProductConsumeSucc(productName));
    }
    public static void OnConsumeFail(string productName)
    {
        shopList.ForEach(s => s.OnProductConsumeFail(productName));
    }

    /// <summary>
    /// Time ticks run only while network time is valid, roughly once a second. _timer is reset to 0
    /// rather than reduced, so a frame taking it from 0.98 to 1.03 drops the extra 0.03. Frame
    /// updates run every frame regardless.
    /// </summary>
    public static void Update()
    {
        if (CibaNetworkTime.isStateOK)
        {
            _timer += Time.unscaledDeltaTime;
            if (_timer > 1)
            {
                _timer = 0;
                shopList.ForEach(s => s.OnTimeUpdate(CibaNetworkTime.time));
                shopCruiseList.ForEach(s => s.OnTimeUpdate(CibaNetworkTime.time));
            }
        }

        shopList.ForEach(s => s.OnFrameUpdate());
        shopCruiseList.ForEach(s => s.OnFrameUpdate());
    }

    /// <summary>
    /// Gives every shop an immediate time tick and restarts the one-second count, so the next
    /// regular tick comes a full second later.
    /// </summary>
    public static void RefreshAll()
    {
        shopList.ForEach(s => s.OnTimeUpdate(CibaNetworkTime.time));
        shopCruiseList.ForEach(s => s.OnTimeUpdate(CibaNetworkTime.time));
        _timer = 0;
    }


}
