/*
 * Records the shop purchase, then requests an account change whose type (default Money) and amount
 * come from the shop item's parameters.
 */
using WelveNo;

public class PurchaseAccount : ShopPurchaseController
{
	public override CibaRequest Purchase(DataShopRecord record, IAmountChange gameCost)
	{
		VSWorldData.OnShopPurchase(infoShop.content);
		AccountType @enum = param.GetEnum<AccountType>("type", AccountType.Money);
		int @int = param.GetInt("amount");
		return DataAPI.Shop_Account(infoShop.name, record, new AccountChange(@enum, @int), gameCost);
	}
}
