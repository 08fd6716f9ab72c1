/*
 * Converts between money and MoneyToken items, with the limit and per-token amount read from
 * config on each access. UseCheck refuses a token when money already exceeds the limit.
 * CheckMoneyLimit turns any money above the limit into enough tokens to cover it and shows a
 * notice.
 */
using UnityEngine;
using AlviTec;
using WelveNo;

public class PlayerItemUse_MoneyToken : IPlayerItemUse
{
	public static int turnMoneyTokenLimit
	{
		get{
			return ConfigMisc._.MoneyTokenTurnLimit.value;
		}
	}

	public static int amountMoneyToken
	{
		get{
			return ConfigMisc._.MoneyTokenAmount.value;
		}
	}

	public void Use(CibaNetButton button)
	{
		ConfigMisc._.TP_Check();
		PlayerItemChange itemChange = new PlayerItemChange("MoneyToken", 1);
		AccountChange accountChange = new AccountChange(AccountType.Money, amountMoneyToken);
		var request = DataAPI.Account_TokenToMoney(accountChange, itemChange);
	}
	
	public bool UseCheck(CibaNetButton button)
	{
		if(WorldData.account.money > turnMoneyTokenLimit)
		{
			button.errorMsg = CibaLocalization.FormatSceneType("Msg", "TurnMoneyTokenLimit");
			return false;
		}
		return true;
	}

	public static void CheckMoneyLimit()
	{
		if(WorldData.account.money > turnMoneyTokenLimit)
		{
			int moneyOverflow = WorldData.account.money - turnMoneyTokenLimit;
			// Rounded up so the excess is fully removed: limit 1000, amount 100, money 1250 gives
			// overflow 250, ceil(2.5) = 3 tokens, 300 money converted, 950 left.
			int itemCount = Mathf.CeilToInt((float)moneyOverflow / amountMoneyToken);
			if(itemCount > 0)
			{
				PlayerItemChange itemChange = new PlayerItemChange("MoneyToken", itemCount);
				AccountChange accountChange = new AccountChange(AccountType.Money, itemCount * amountMoneyToken);
				var request = DataAPI.Account_MoneyToToken(accountChange, itemChange);
				CibaModalDialogManager.ShowWindow("MessageBoxOKBig").Get<CibaMessageBox>().ShowMsgWithText(CibaLocalization.GetUI("MoneyLimitMsg")).ShowOK("OK");
			}
		}
	}
}
