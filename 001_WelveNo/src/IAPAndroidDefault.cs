/*
 * Drives in-app purchases on Android by invoking configurable Java method names on the current
 * Unity player activity. Init stores the callbacks and item lists, applies any method-name and
 * public-key overrides from the channel config, and finds or creates the message receiver. It then
 * calls the Java init method unless iabSetup or started is already true. Purchase and Restore run
 * only once iabSetup is true, and Java exceptions are caught and logged throughout.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine;

public class IAPAndroidDefault: CibaIAPBase {
	private AndroidJavaClass _androidJavaClass; 
	private AndroidJavaObject _androidJavaObject;
	public string purchaseMethod="IAP_Purchase";
	public string consumeMethod="IAP_Consume";
	public string initMethod="IAP_Init";
	public string freeMethod="IAP_Free";
	public string restoreMethod="IAP_Restore";
	/// <summary>
	/// Passed to the Java init method; stays empty unless the config supplies publicKey.
	/// </summary>
	public string publicKey=string.Empty;

	public IAPAndroidDefault(){
	}

	public override void Init (CibaChlCfg cfg, CibaIAPInitParams p){
		onPurchaseSucc = p.onPurchaseSucc;
        onPurchaseFail = p.onPurchaseFail;
        onConsumeSucc = p.onConsumeSucc;
        onConsumeFail = p.onConsumeFail;

        chlCfg = cfg;
        items = p.items;
        consumeItems = p.consumeItems;

		if (cfg.iapParams.ContainsKey("purchaseMethod")){
			purchaseMethod = cfg.iapParams["purchaseMethod"];
		}	
		if (cfg.iapParams.ContainsKey("consumeMethod")){
			consumeMethod = cfg.iapParams["consumeMethod"];
		}
		if (cfg.iapParams.ContainsKey("initMethod")){
			initMethod = cfg.iapParams["initMethod"];
		}
		if (cfg.iapParams.ContainsKey("freeMethod")){
			freeMethod = cfg.iapParams["freeMethod"];
		}
		if (cfg.iapParams.ContainsKey("restoreMethod")){
			restoreMethod = cfg.iapParams["restoreMethod"];
		}
		
		if (cfg.iapParams.ContainsKey("publicKey")){
			publicKey = cfg.iapParams["publicKey"];
		}
		
		// Runs before the early returns, so a repeated Init still refreshes the receiver even when
		// the Java init is skipped.
		msgReceiver = CibaIAPMsgReceiver.FindOrCreate(this,msgReceiverName);	

		if (iabSetup) return;
		if (started) return;

		_androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		_androidJavaObject = _androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");

		try{
			_androidJavaObject.Call(initMethod,publicKey);
		}catch(Exception e){
			CibaDebug.Log("IAPAndroidDefault - Init fail: "+e.Message);
		}
		CibaDebug.Log("IAPAndroidDefault - Init OK ");
	}

	public override void Free(){
		if (started){
			try{
				_androidJavaObject.Call(freeMethod);
				CibaDebug.Log("IAPAndroidDefault - Free OK");
				// Both flags are cleared only after the Java free call succeeds; on an exception
				// they stay set.
				started = false;
				iabSetup = false;
			}catch(Exception e){
				CibaDebug.Log("IAPAndroidDefault - Free fail"+e.Message);
			}
		}
	}

	public override void Restore(){
		if (!iabSetup) return;
		try{
			_androidJavaObject.Call(restoreMethod);
			CibaDebug.Log("IAPAndroidDefault - Restore OK");
		}catch(Exception e){
			CibaDebug.Log("IAPAndroidDefault - Restore fail"+e.Message);
		}
	}
	
	public override void Purchase(string productID){
		if (!iabSetup) return;

		// IDs outside the configured items list are dropped without invoking any callback.
		if(!items.Contains(productID)){
			return;
		}

		try{
			_androidJavaObject.Call(purchaseMethod,MapGameToChannel(productID));
			CibaDebug.Log("IAPAndroidDefault - Purchase OK");
		}catch(Exception e){
			CibaDebug.Log("IAPAndroidDefault - Purchase Fail"+e.Message);
		}
	}

	public override void Consume(string productID){
		try{
			// Sends the channel-mapped product ID to the Java consume method.
			_androidJavaObject.Call(consumeMethod,MapGameToChannel(productID));
			CibaDebug.Log("IAPAndroidDefault - Consume OK");
		}catch(Exception e){
			CibaDebug.Log("IAPAndroidDefault - Consume Fail"+e.Message);
		}
	}
}
