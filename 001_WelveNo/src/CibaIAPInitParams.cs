/*
 * Carries the game's IAP result callbacks and its product and consumable id lists into
 * CibaIAPBase.Init.
 */
using System;

public class CibaIAPInitParams 
{
	public IAPResultDelegate onPurchaseSucc;
	public IAPResultDelegate onPurchaseFail;
	public IAPResultDelegate onConsumeSucc;
	public IAPResultDelegate onConsumeFail;
	public String[] 	items;
	public String[] 	consumeItems;
}
