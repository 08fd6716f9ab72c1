/*
 * Grants a reward described by the first entry of the shop item's parameter list. Purchase checks
 * that the list exists, records the purchase, builds the reward with CreateReward and sends it
 * with the cost to the server. A missing or empty list logs a warning and returns null.
 */
using WelveNo;
using UnityEngine;

public class PurchaseCommonReward : ShopPurchaseController
{
	public IReward CreateReward()
	{
		if (infoShop.paramList == null || infoShop.paramList.Length < 1)
		{
			CibaLog.Warning("PurchaseCommonReward配置错误：infoShop.paramList无效");
			return null;
		}
		return _Reward(infoShop.paramList[0]);
	}

	/// <summary>
	/// "class" is required, otherwise null. Name, amount (default 1), quality (default -1) and mode
	/// (default Special) are optional, and Random is passed to the reader as the fallback for mode.
	/// int.Parse throws if amount or quality is not numeric.
	/// </summary>
	private IReward _Reward(CibaTPXmlParam p)
	{
		string clz = string.Empty;
		string name = string.Empty;
		int amount = 1;
		int quality = -1;
		RewardPartMode mode = RewardPartMode.Special;
		if (!p.ContainsKey("class"))
		{
			return null;
		}
		clz = (string)p["class"];
		if (p.ContainsKey("name"))
		{
			name = (string)p["name"];
		}
		if (p.ContainsKey("amount"))
		{
			amount = int.Parse((string)p["amount"]);
		}
		if (p.ContainsKey("quality"))
		{
			quality = int.Parse((string)p["quality"]);
		}
		if (p.ContainsKey("quality"))
		{
			quality = int.Parse((string)p["quality"]);
		}
		if (p.ContainsKey("mode"))
		{
			mode = CibaStrReader.ReadEnum((string)p["mode"], RewardPartMode.Random);
		}
		return RewardFactory.CreateForShop(clz, name, amount, quality, mode);
	}

	public override CibaRequest Purchase(DataShopRecord record, IAmountChange gameCost)
	{
		if (infoShop.paramList == null || infoShop.paramList.Length < 1)
		{
			CibaLog.Warning("PurchaseCommonReward配置错误：infoShop.paramList无效");
			return null;
		}
		VSWorldData.OnShopPurchase(infoShop.content);
		IReward reward = CreateReward();
		return DataAPI.Shop_GameBuy(infoShop.name, record, reward, gameCost);
	}
}
