/*
 * Wraps the Google Mobile Ads plugin behind the CibaAdsBase interface for one network entry in
 * the game's configuration. Init copies the app id and ad unit ids from the config entry at the
 * given index and initializes the SDK once. After that, each Prepare call loads an ad, Show
 * displays it, and Destroy releases it. Plugin events come back through the Handle methods. These
 * set the ready flags and forward load failures, displays and rewards to the callback object,
 * together with the network name and index. Show calls display nothing while the ad object is
 * still null, so Prepare has to run first.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

	public class AdsGoogleMobileAds : CibaAdsBase
	{
		
		/// <summary>
		/// Null until PrepareBanner runs, and set back to null by DestroyBanner.
		/// </summary>
		private BannerView bannerView;
		private InterstitialAd interstitial;
		/// <summary>
		/// Holds the plugin's shared RewardBasedVideoAd.Instance, not a per-call object.
		/// </summary>
		private RewardBasedVideoAd rewardBasedVideo;
		
		string appId;
		/// <summary>
		/// Makes Init read the ids and call MobileAds.Initialize only on its first call. Later
		/// calls only replace the callback and index.
		/// </summary>
		private bool init = false;
		
		/// <summary>
		/// Default ad unit ids. Each one is replaced in Init only when the config entry has the
		/// matching key.
		/// </summary>
		string interstitialAdsId  = "YOUR_AD_UNIT_ID";
		string bannerAdsId = "YOUR_AD_UNIT_ID";
		string videoAdsId = "YOUR_AD_UNIT_ID";


		public AdsGoogleMobileAds()
		{
		}
		
		
		public override void Init(CibaChlCfg cfg, int index,CibaAdsCallbackInfo callback)
		{
			_callback = callback;
			_index = index;
			if (!init)
			{
				_adsName = "AdMob";
				// A missing key keeps the current value, so appId stays null when the entry has no
				// appId.
				if (cfg.adsParamsList[index].ContainsKey("appId"))
				{
					appId = cfg.adsParamsList[index]["appId"];
				}
				if (cfg.adsParamsList[index].ContainsKey("interstitialAdsId"))
				{
					interstitialAdsId = cfg.adsParamsList[index]["interstitialAdsId"];
				}
				if (cfg.adsParamsList[index].ContainsKey("bannerAdsId"))
				{
					bannerAdsId = cfg.adsParamsList[index]["bannerAdsId"];
				}
				if (cfg.adsParamsList[index].ContainsKey("videoAdsId"))
				{
					videoAdsId = cfg.adsParamsList[index]["videoAdsId"];
				}
				
				init = true;
				
				MobileAds.Initialize(appId);
				Debug.Log("AdsGoogleMobileAds - Initialize called :\nappId=" + appId + "\n");
			}
		}	
		#region Interstitial ads
			
		/// <summary>
		/// Always builds and loads a new interstitial. Any existing one is destroyed before the
		/// field is overwritten.
		/// </summary>
		public override void PrepareInterstitial()
		{
			if (IsNoAds()) return;

			if (interstitial == null)
			{
				RequestInterstitial();
			}
			else
			{
				interstitial.Destroy();
				RequestInterstitial();
			}
			
				Debug.Log("AdsGoogleMobileAds - PrepareInterstitial Called: id = " + interstitialAdsId);
		}
		public override void ShowInterstitial()
		{
			if (IsNoAds()) return;
			if (interstitial == null) return;
			Debug.Log("AdsGoogleMobileAds - ShowInterstitial Call with IsLoad()=" + interstitial.IsLoaded() + " and _isInterstitialReady=" + _isInterstitialReady);
			
			// Show is called even when IsLoaded() is false. The log line above records both
			// states.
			interstitial.Show();
			// Cleared after Show. IsInterstitialReady ignores this flag and asks the plugin
			// instead.
			_isInterstitialReady = false;
		}
		
		public override void DestroyInterstitial()
		{
			if (IsNoAds()) return;
			
			if (interstitial != null) interstitial.Destroy();
			interstitial = null;
				Debug.Log("AdsGoogleMobileAds - DestroyInterstitialAds OK");
			
		}
		
		/// <summary>
		/// Reports the plugin's own load state rather than the _isInterstitialReady flag that
		/// HandleInterstitialLoaded sets.
		/// </summary>
		public override bool IsInterstitialReady()
		{
			if (interstitial == null) return false;

			return interstitial.IsLoaded();
		}
		
		/// <summary>
		/// Each new InterstitialAd gets its own handlers, then starts loading asynchronously.
		/// Readiness is only known later, through HandleInterstitialLoaded.
		/// </summary>
		private void RequestInterstitial()
		{
			// Create an interstitial.
            interstitial = new InterstitialAd(interstitialAdsId);
			
			// Register for ad events.
			interstitial.OnAdLoaded += HandleInterstitialLoaded;
			interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
            interstitial.OnAdOpening += HandleInterstitialOpened;

			// Load an interstitial ad.
			interstitial.LoadAd(CreateAdRequest());
		}
		#endregion
		#region Banner ad
		
		
		public override void PrepareBanner()
		{
			if (IsNoAds()) return;
			if (bannerView == null)
			{
				RequestBanner();
			}
			else
			{
				bannerView.Destroy();
				RequestBanner();
			}
			// RequestBanner has just assigned bannerView, so it is never null here. The new banner
			// stays hidden until ShowBanner.
			bannerView.Hide();
				Debug.Log("AdsGoogleMobileAds - PrepareBanner OK");
		}
		
		public override void ShowBanner()
		{
			if (IsNoAds()) return;

			if (bannerView != null) bannerView.Show();
			// Cleared even when bannerView is null, so IsBannerlReady stays false until the next
			// HandleBannerLoaded.
			_isBannerlReady = false;
			
				Debug.Log("AdsGoogleMobileAds - ShowBanner OK");
		}
		
		public override void HideBanner()
		{
			if (IsNoAds()) return;

			if (bannerView != null) bannerView.Hide();
			
				Debug.Log("AdsGoogleMobileAds - HideBanner OK");
		}
		
		public override void DestroyBanner()
		{
			if (IsNoAds()) return;
			
			if (bannerView != null) bannerView.Destroy();
			bannerView = null;
				Debug.Log("AdsGoogleMobileAds - DestroyBanner OK");
			
		}
		
		/// <summary>
		/// Unlike the other two formats, this returns the flag rather than asking the plugin.
		/// </summary>
		public override bool IsBannerlReady()
		{
			return _isBannerlReady;
		}
		
		private void RequestBanner()
		{
            // Create a smart banner at the bottom of the screen.
            bannerView = new BannerView(bannerAdsId, AdSize.SmartBanner, AdPosition.Bottom);

            // Register for ad events.
            bannerView.OnAdLoaded += HandleBannerLoaded;
            bannerView.OnAdFailedToLoad += HandleBannerFailedToLoad;
			
			// Load a banner ad.
			bannerView.LoadAd(CreateAdRequest());
		}
		#endregion
		#region RewardedVideo
		
		/// <summary>
		/// Unlike the other Prepare methods, this skips the IsNoAds() check and keeps the same
		/// singleton. It subscribes the handlers (the first time), then requests a load with videoAdsId.
		/// </summary>
		public override void PrepareRewardedVideo()
		{
			// The singleton keeps the handlers subscribed earlier: only load again.
			if (rewardBasedVideo != null) { RequestRewardBasedVideo(); return; }
            // Get singleton reward based video ad reference.
            rewardBasedVideo = RewardBasedVideoAd.Instance;
			
			// Called when an ad request has successfully loaded.
            rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
			// Called when an ad request failed to load.
            rewardBasedVideo.OnAdFailedToLoad -= HandleVideoFailedToLoad;
            rewardBasedVideo.OnAdFailedToLoad += HandleVideoFailedToLoad;
			// Called when an ad is shown.
            rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened;
            rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
			// Called when the ad starts to play.
            rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
            rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
			// Called when the user should be rewarded for watching a video.
            rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
			// Called when the ad is closed.
            rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
			Debug.Log("AdsGoogleMobileAds - PrepareRewardedVideo: " + videoAdsId);
		
			RequestRewardBasedVideo();

		}
		
		public override void ShowRewardedVideo()
		{
			if (IsNoAds()) return;
			
            if (rewardBasedVideo != null)
            {
			Debug.Log("AdsGoogleMobileAds - ShowRewardedVideo Call with IsLoad()=" + rewardBasedVideo.IsLoaded() + " and _isRewardedVideoReady=" + _isRewardedVideoReady);
                rewardBasedVideo.Show();
				// Cleared after Show. IsRewardedVideoReady uses IsLoaded() instead of this flag.
				_isRewardedVideoReady = false;
            }
		}
		
		/// <summary>
		/// Only drops the reference; no Destroy is called. IsRewardedVideoReady then returns false
		/// and ShowRewardedVideo does nothing until PrepareRewardedVideo runs again.
		/// </summary>
		public override void DestroyRewardedVideo()
		{
            rewardBasedVideo = null;
			Debug.Log("AdsGoogleMobileAds - DestroyRewardedVideo OK");
			
		}
		
		public override bool IsRewardedVideoReady()
		{

            if (rewardBasedVideo == null) return false;
            return rewardBasedVideo.IsLoaded();
		}
		
        private void RequestRewardBasedVideo()
        {
            // The ad unit id goes with each load, because the singleton is not created with an id.
            rewardBasedVideo.LoadAd(CreateAdRequest(), videoAdsId);
        }
		#endregion
		// Returns an ad request without custom ad targeting.
        private AdRequest CreateAdRequest()
        {
            return new AdRequest.Builder().Build();
        }
		#region InterstitialAds Callback

		void HandleInterstitialLoaded(object sender, EventArgs args)
		{
			Debug.Log("AdsGoogleMobileAds - HandleInterstitialLoaded ");
			_isInterstitialReady = true;
		}
		void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
		{
			Debug.Log("AdsGoogleMobileAds - HandleInterstitialFailedToLoad : " + args.Message);
		
			// Forwarded only when both the callback object and its delegate are set. The call
			// passes the network name, index and plugin message.
			if (_callback != null && _callback.onInterstitialLoadFail != null) _callback.onInterstitialLoadFail(_adsName, _index, args.Message);
		}
		#endregion
		#region BannerView callback handlers

		// The ad request was successful.

		void HandleBannerLoaded(object sender, EventArgs args)
		{
			Debug.Log("AdsGoogleMobileAds - HandleBannerLoaded ");
            // A successful banner load is reported through onBannerShow. The ready flag is set
            // after the game is notified.
            if (_callback.onBannerShow != null) _callback.onBannerShow(_adsName, _index);
            _isBannerlReady = true;
		}
		
		void HandleBannerFailedToLoad(object sender, AdFailedToLoadEventArgs args)
		{
			Debug.Log("AdsGoogleMobileAds - HandleBannerFailedToLoad : " + args.Message);
		
		
			if (_callback != null && _callback.onBannerLoadFail != null) _callback.onBannerLoadFail(_adsName, _index, args.Message);
		}
		#endregion
		#region Video callback handlers

		void HandleVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
		{
			Debug.Log("AdsGoogleMobileAds - HandleVideoFailedToLoad : " + args.Message);
		
			if (_callback != null && _callback.onRewardedVideoLoadFail != null) _callback.onRewardedVideoLoadFail(_adsName, _index, args.Message);
		}
		void HandleRewardBasedVideoRewarded(object sender, Reward args)
		{
			Debug.Log("AdsGoogleMobileAds - HandleRewardBasedVideoRewarded");
            string type = args.Type;
            // The cast truncates any fraction, so an amount of 2.9 arrives as 2.
            int amount = (int)args.Amount;
			if (_callback != null && _callback.onVideoReward != null)
				_callback.onVideoReward(_adsName, _index,type,amount);
		}
		#endregion
		#region InterstitialAd callback handlers

		public void HandleInterstitialOpened(object sender, EventArgs args)
		{
			Debug.Log("AdsGoogleMobileAds - HandleInterstitialOpened ");

		
            // The game hears that an interstitial was shown only here, when the ad opens.
            if (_callback.onInterstitialShow != null) _callback.onInterstitialShow(_adsName, _index);
		}
		#endregion
		#region RewardBasedVideo callback handlers

		void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
		{
			Debug.Log("AdsGoogleMobileAds - HandleRewardBasedVideoLoaded ");
			_isRewardedVideoReady = true;
		}
	
		void HandleRewardBasedVideoOpened(object sender, EventArgs args)
		{
			Debug.Log("AdsGoogleMobileAds - HandleRewardBasedVideoOpened ");
		
			if (_callback != null && _callback.onRewardedVideoShow != null) _callback.onRewardedVideoShow(_adsName, _index);
		}
	
		/// <summary>
		/// Subscribed in PrepareRewardedVideo but takes no action. The same holds for the closed
		/// handler below.
		/// </summary>
		void HandleRewardBasedVideoStarted(object sender, EventArgs args)
		{
		}
	
		void HandleRewardBasedVideoClosed(object sender, EventArgs args)
		{
		}
		#endregion
    }
