/*
 * Supplies default ad-provider behaviour that platform subclasses override: each method logs its
 * call, readiness is tracked in three flags, and an optional delegate can suppress ads. In sim
 * mode the Prepare methods mark their ad ready and ShowRewardedVideo fakes a reward through the
 * callback stored in Init, so the flow can run without an ad SDK.
 */
using UnityEngine;

public class CibaAdsBase: ICibaAds {
	protected string _adsName="CibaAdsBase";
	protected int _index=-1;
	protected CibaAdsCallbackInfo _callback;
	public IsNoAdsDelegate noAdsCheckCallback;

	protected bool _isInterstitialReady;
	protected bool _isBannerlReady;
	protected bool _isRewardedVideoReady;
	/// <summary>
	/// Set only by SetSimMode; nothing here turns it back off.
	/// </summary>
	private bool simMode;

	public CibaAdsBase(){
	}

	public virtual void SetAdsCheck(IsNoAdsDelegate call) {
		noAdsCheckCallback = call;
	}

	public virtual string GetAdsName () {
		return _adsName;
	}

	public void SetSimMode() {
		simMode = true;
	}

	public virtual void Init (CibaChlCfg cfg, int index, CibaAdsCallbackInfo callback) {
		Debug.Log("CibaAdsBase - Init Call ");
		_callback = callback;
		_index = index;
		_adsName="CibaAdsBase";
	}

	/// <summary>
	/// Goes through the virtual Destroy methods, so a subclass's overrides run.
	/// </summary>
	public virtual void Free () {
		Debug.Log("CibaAdsBase - Free Call ");
		DestroyInterstitial();
		DestroyBanner();
		DestroyRewardedVideo();
	}

	public virtual void PrepareInterstitial() {
		Debug.Log("CibaAdsBase - PrepareInterstitial Call ");
		if (simMode){
			_isInterstitialReady=true;
		}
	}

	public virtual void ShowInterstitial() {
		Debug.Log("CibaAdsBase - ShowInterstitial Call ");
	}

	public virtual void DestroyInterstitial() {
		Debug.Log("CibaAdsBase - DestroyInterstitial Call ");
	}

	public virtual bool IsInterstitialReady() {
		return _isInterstitialReady;
	}

	public virtual void PrepareBanner() {
		Debug.Log("CibaAdsBase - PrepareBanner Call ");
		if (simMode){
			_isBannerlReady=true;
		}
	}

	public virtual void ShowBanner() {
		Debug.Log("CibaAdsBase - ShowBanner Call ");
	}

	public virtual void DestroyBanner() {
		Debug.Log("CibaAdsBase - DestroyBanner Call ");
	}

	public virtual void HideBanner() {
		Debug.Log("CibaAdsBase - HideBanner Call ");
	}

	public virtual bool IsBannerlReady() {
		return _isBannerlReady;
	}

	public virtual void PrepareRewardedVideo() {
		CibaDebug.Log("CibaAdsBase - PrepareRewardedVideo Call ");
		if (simMode){
			_isRewardedVideoReady=true;
		}
	}

	public virtual void ShowRewardedVideo() {
		CibaDebug.Log("CibaAdsBase - ShowRewardedVideo Call ");
		// Simulated reward passes the ads name, index, an empty string and amount 1; Init must
		// have stored the callback first.
		if (simMode && _callback.onVideoReward!=null){
			_callback.onVideoReward(_adsName,_index,string.Empty,1);
		}
		if (simMode){
			_isRewardedVideoReady=false;
		}
	}

	public virtual void DestroyRewardedVideo() {
		CibaDebug.Log("CibaAdsBase - DestroyRewardedVideo Call ");
	}

	public virtual bool IsRewardedVideoReady() {
		return _isRewardedVideoReady;
	}

	/// <summary>
	/// True only when a no-ads delegate is set and returns true; with no delegate, ads are always
	/// allowed.
	/// </summary>
	protected bool IsNoAds()
	{
		if (noAdsCheckCallback!=null)
		{
			if (noAdsCheckCallback())
			{
				return true;
			}
		}

		return false;
	}

}
