/*
 * Shows how many of one player item type the player holds, reading the type from the controller
 * parameters in Init; it adds no purchase limit of its own.
 */
using UnityEngine;
using WelveNo;

public class RecordPlayerItem : ShopRecordController
{
    private string type = string.Empty;

    public override string GetStateDesc()
    {
        return CibaLocalization.Format(5, "Default", "PlayerItem_State", VSWorldData.items[type]);
    }

    public override void Init(InfoControllerParam p, InfoShopProduct infoShop)
    {
        base.Init(p, infoShop);

        type = p.GetStr("type", string.Empty);
    }
}
