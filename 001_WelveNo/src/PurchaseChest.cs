/*
 * Opens a chest bought in the shop. It first shows the chest dialog and records the purchase,
 * counted ten times for a tenfold buy. It then branches on chest type ("Part" or "Blueprint"), the
 * epic flag and the tenfold flag. Each branch has the chest panel roll the rewards, sends them and
 * any extra item to the server, and starts the matching spin or ten-draw animation with that
 * request. Only the tenfold branches return their request; every other path returns null. For an
 * unknown chest type the dialog is still shown and the purchase still recorded.
 */
using System.Collections.Generic;
using WelveNo;

public class PurchaseChest : ShopPurchaseController
{
	public override CibaRequest Purchase(DataShopRecord record, IAmountChange gameCost)
	{
		bool @bool = param.GetBool("tenfold");
		bool bool2 = param.GetBool("epic");
		string str = param.GetStr("chestType");
		List<IReward> rewards = new List<IReward>();
		VSChestPanel vSChestPanel = CibaModalDialogManager.ShowWindow("MessageBoxChest").Get<VSChestPanel>();
		// Extra item granted with the chest. Its amount is set only when itemName is non-empty: 10
		// for a tenfold draw, 1 for a single spin.
		PlayerItemChange none = PlayerItemChange.None;
		none.name = param.GetStr("itemName");
		VSWorldData.OnShopPurchase(infoShop.content, (!@bool) ? 1 : 10);
		if (str == "Part")
		{
			if (bool2)
			{
				// Epic spins send only the single rolled reward and no extra item.
				IReward reward = vSChestPanel.InitShopEpicPartSpin(rewards);
				List<IReward> list = new List<IReward>();
				list.Add(reward);
				CibaRequest serverOperation3 = DataAPI.Shop_Chest(infoShop.name, record, list, PlayerItemChange.None, gameCost);
				vSChestPanel.ShowSpin(rewards, serverOperation3);
			}
			else
			{
				if (@bool)
				{
					if (none.name != string.Empty)
					{
						none.amount = 10;
					}
					List<IReward> bsRewards = vSChestPanel.InitShopPartOpen10(rewards);
					CibaRequest serverOperation = DataAPI.Shop_Chest(infoShop.name, record, bsRewards, none, gameCost);
					vSChestPanel.ShowDraw10(bsRewards, rewards, serverOperation);
					return serverOperation;
				}
				if (none.name != string.Empty)
				{
					none.amount = 1;
				}
				IReward reward2 = vSChestPanel.InitShopPartSpin(rewards);
				List<IReward> list2 = new List<IReward>();
				list2.Add(reward2);
				CibaRequest serverOperation2 = DataAPI.Shop_Chest(infoShop.name, record, list2, none, gameCost);
				vSChestPanel.ShowSpin(rewards, serverOperation2);
			}
		}
		else if (str == "Blueprint")
		{
			if (bool2)
			{
				IReward reward3 = vSChestPanel.InitShopEpicBlueprintSpin(rewards);
				List<IReward> list3 = new List<IReward>();
				list3.Add(reward3);
				CibaRequest serverOperation6 = DataAPI.Shop_Chest(infoShop.name, record, list3, PlayerItemChange.None, gameCost);
				vSChestPanel.ShowSpin(rewards, serverOperation6);
			}
			else
			{
				if (@bool)
				{
					if (none.name != string.Empty)
					{
						none.amount = 10;
					}
					List<IReward> bsRewards2 = vSChestPanel.InitShopBlueprintOpen10(rewards);
					CibaRequest serverOperation4 = DataAPI.Shop_Chest(infoShop.name, record, bsRewards2, none, gameCost);
					vSChestPanel.ShowDraw10(bsRewards2, rewards, serverOperation4);
					return serverOperation4;
				}
				if (none.name != string.Empty)
				{
					none.amount = 1;
				}
				IReward reward4 = vSChestPanel.InitShopBlueprintSpin(rewards);
				List<IReward> list4 = new List<IReward>();
				list4.Add(reward4);
				CibaRequest serverOperation5 = DataAPI.Shop_Chest(infoShop.name, record, list4, none, gameCost);
				vSChestPanel.ShowSpin(rewards, serverOperation5);
			}
		}
		return null;
	}
}
