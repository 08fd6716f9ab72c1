// Economy rules through the game's own classes: a shop product whose record controller limits how
// many times it can be bought. The product list is XML written to a temporary data folder; the
// purchase count is a local shop record saved under the persistent data path.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("UnityPlayerLoop")]
public class EconomyTests : IDisposable
{
    readonly string dir;

    public EconomyTests()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        dir = Path.Combine(Path.GetTempPath(), "welveno_economy_" + Guid.NewGuid().ToString("N"));
        UnityPlayerLoop.Reset();
        UnityPlayerLoop.realTime = false;
        UnityPlayerLoop.dataPath = Path.Combine(dir, "Assets");
        UnityPlayerLoop.persistentDataPath = Path.Combine(dir, "Persistent");
        Directory.CreateDirectory(UnityPlayerLoop.persistentDataPath);
        CibaLocalization.InitEnv(new string[] { "Story", "Shop" }, "BadWord", "Data/Lang", SystemLanguage.ChineseSimplified);
        CibaTPProtector.Init<GameTPProtector>();
    }

    public void Dispose()
    {
        UnityPlayerLoop.Reset();
        Directory.Delete(dir, true);
    }

    void Write(string resourcesPath, string text)
    {
        string path = Path.Combine(UnityPlayerLoop.dataPath, "Resources", resourcesPath);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
    }

    [Fact]
    public void Shop_CountLimitRecord_RefusesPurchaseOnceItsCountIsUsed()
    {
        Write("Data/Define/ShopProduct.xml",
            "<ShopProductList shopName=\"Shop\"><Product name=\"FuelPack\" costType=\"VideoReward\">" +
            "<RecordController name=\"RecordCountLimit\" maxCount=\"2\"/></Product></ShopProductList>");
        Write("Data/Define/IAPProduct.xml", "<IAPProductList shopName=\"IAP\"/>");
        Write("Data/Define/ShopCruiseProduct.xml", "<ShopProductList shopName=\"Cruise\"/>");
        Assert.True(InfoShopProduct.Init());
        VSWorldData.shopRecords = new DataShopRecordList();
        VSWorldData.shopRecords.LoadLocal();

        var shop = new Shop(InfoShopProduct.shopProductList[0]);
        Assert.True(shop.valid);
        string errorMsg;
        for (int i = 0; i < 2; i++)
        {
            Assert.True(shop.PurchaseCheck(out errorMsg));
            shop.refreshController.Purchase();
        }
        Assert.False(shop.PurchaseCheck(out errorMsg));

        // the count is a saved record: after loading the records again the product stays refused
        VSWorldData.shopRecords = new DataShopRecordList();
        VSWorldData.shopRecords.LoadLocal();
        Assert.False(new Shop(InfoShopProduct.shopProductList[0]).PurchaseCheck(out errorMsg));
    }
}
