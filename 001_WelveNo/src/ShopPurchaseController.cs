/*
 * Base for purchase actions built by name from product config; subclasses apply a bought record
 * and an optional price.
 */
using UnityEngine;
using WelveNo;

public abstract class ShopPurchaseController
{
    protected InfoControllerParam param;
    protected InfoShopProduct infoShop;

    public abstract CibaRequest Purchase(DataShopRecord dateRecord, IAmountChange gameCost);

    public void Init(InfoControllerParam p, InfoShopProduct infoShop)
{
        param = p;
        this.infoShop = infoShop;
    }
}
