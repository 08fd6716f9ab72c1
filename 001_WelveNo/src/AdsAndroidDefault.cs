/*
 * Shows interstitial ads on Android by calling a named Java method on the current Unity player
 * activity, while every other ad kind is a no-op. Init reads an optional method-name override and
 * caches the activity. PrepareInterstitial fetches the activity again if none is cached, and
 * ShowInterstitial invokes the method.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class AdsAndroidDefault : CibaAdsBase {
	private AndroidJavaClass _androidJavaClass; 
	private AndroidJavaObject _androidJavaObject;
	/// <summary>
	/// Java method invoked on the activity; Init replaces it when this index's ad params contain a
	/// showInterstitialMethod entry.
	/// </summary>
	public string showInterstitialMethod="showSpotAd";

	public AdsAndroidDefault(){
	}

	public override void Init (CibaChlCfg cfg, int index, CibaAdsCallbackInfo callback){
		if (cfg.adsParamsList[index].ContainsKey("showInterstitialMethod")){
			showInterstitialMethod = cfg.adsParamsList[index]["showInterstitialMethod"];
		}
		_androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		_androidJavaObject = _androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
	}

	public override void PrepareInterstitial(){
		if(_androidJavaObject == null){
			_androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			_androidJavaObject = _androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}
	
	public override void ShowInterstitial(){
		if (IsNoAds()) return;
		try{	
			// Java exceptions are logged and swallowed, so a failed call never reaches the caller.
			_androidJavaObject.Call(showInterstitialMethod);
		}catch(Exception e){
			CibaDebug.Log("StartInAppBilling fail\n"+e.Message);
		}
		CibaDebug.Log("AdsAndroidDefault - ShowInterstitialAds OK");
	}

	public override void DestroyInterstitial(){
	}

	public override void PrepareBanner(){
	}

	public override void ShowBanner(){
	}

	public override void DestroyBanner(){
	}

	public override void PrepareRewardedVideo(){
	}

	public override void ShowRewardedVideo(){
	}

	public override void HideBanner(){
	}

	public override void DestroyRewardedVideo(){
	}



}
