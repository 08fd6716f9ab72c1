/*
 * Records the shop purchase, builds a blueprint reward from the configured blueprint name and
 * amount, and returns the server request that grants it.
 */
using WelveNo;

public class PurchaseBlueprint : ShopPurchaseController
{
	public override CibaRequest Purchase(DataShopRecord record, IAmountChange gameCost)
	{
		VSWorldData.OnShopPurchase(infoShop.content);
		string str = param.GetStr("blueprintName");
		int @int = param.GetInt("amount");
		RewardBlueprint rewardBlueprint = new RewardBlueprint();
		rewardBlueprint.Init(str, @int);
		return DataAPI.Shop_Blueprint(infoShop.name, record, rewardBlueprint, gameCost);
	}
}
