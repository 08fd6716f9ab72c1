/*
 * Completes a shop purchase of a custom unit. It builds the unit named by the customUnitName
 * parameter, reloads the player's custom unit list and shows a success message box. It then sends
 * the buy request carrying the unit, its parts and the game cost.
 */
using System.Collections.Generic;
using WelveNo;

public class PurchaseCustomUnit : ShopPurchaseController
{
    public override CibaRequest Purchase(DataShopRecord record, IAmountChange gameCost)
    {
        string unitName = param.GetStr ("customUnitName", string.Empty);

        DataCustomUnit unit = null;
        List<DataPart> parts = null;
        // With an empty name, unit and parts stay null and are sent that way in the request.
        if (unitName != string.Empty) {
            unit = CustomUnitTemplateDefine.CreateUnit (unitName, out parts);
            WorldData.player.sourceList.ReloadCustomUnits ();
        }

        CibaModalDialogManager.ShowWindow("MessageBoxOKBig").Get<CibaMessageBox>()
            .ShowMsgWithText(CibaLocalization.Get(5, "Default", "CustomUnitBuySuccess"))
            .ShowOK("OK");

        return DataAPI.Shop_GameBuy(infoShop.name, record, (List<RewardBlueprint>)null, (List<AccountChange>)null, (List<PlayerItemChange>)null, unit, parts, gameCost);
    }
}
