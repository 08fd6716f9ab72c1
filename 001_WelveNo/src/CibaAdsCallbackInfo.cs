/// <summary>
/// Bundles the callbacks a game supplies for ad events: load success and failure for interstitial,
/// banner and rewarded video, a rewarded play failure, a show and a click per ad type, and the
/// video reward.
/// </summary>
public class CibaAdsCallbackInfo {
	public AdsEvent_Loaded onInterstitialLoaded;
	public AdsEvent_Loaded onBannerLoaded;
	public AdsEvent_Loaded onRewardedVideoLoaded;
	
	public AdsEvent_LoadFail onInterstitialLoadFail;
	public AdsEvent_LoadFail onBannerLoadFail;
	public AdsEvent_LoadFail onRewardedVideoLoadFail;
	public AdsEvent_PlayFail onRewardedViedoPlayFail;
    
	
	public AdsEvent_Show onInterstitialShow;
	public AdsEvent_Show onBannerShow;
	public AdsEvent_Show onRewardedVideoShow;
	
	public AdsEvent_Click onInterstitialClick;
	public AdsEvent_Click onBannerClick;
	public AdsEvent_Click onRewardedViedoClick;
	
	public AdsEvent_VideoReward onVideoReward;
}
