/*
 * Static hub holding one set of channel objects that CibaChlFactory builds from the shared cfg: a
 * list of ad networks, a list of analytics sinks, one IAP, one share and one system-utils object.
 * InitChlCfg must run first because every factory call and Init reads cfg. AnalyticsInit should
 * come before ads and purchases, since ad, purchase and level callbacks all go through
 * AnalyticsEvent, which walks _analyticsList. Ads are shown either by round-robin rotation or by
 * weighted choice, using per-network weights that AutoAdsInit fills and app config can overwrite.
 * The game's handlers sit in static fields that the lambdas read when they fire, so re-running an
 * Init swaps them, while FreeAll releases everything so the Init methods build fresh objects.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CibaAppTool
{
	public CibaAppTool()
	{
	}
	
	/// <summary>
	/// Ad networks in factory order. A network's position here is the index passed to its Init, the
	/// slot it uses in the weight arrays and the index reported in ad analytics events. Null until
	/// AutoAdsInit runs, and null again after FreeAll.
	/// </summary>
	static List<ICibaAds> _adsList;
	
	static AdsCallback_VideoReward _videoRewardCallback;
	static AdsCallback_LoadFail _interstitalLoadFail;
	static AdsCallback_LoadFail _bannerLoadFail;
	static AdsCallback_LoadFail _rewardedVideoLoadFail;
	
	/// <summary>
	/// PlayerPrefs key read by DefaultNoAdsCheck; it is public so the game can point it at another
	/// key.
	/// </summary>
	public static string defaultNoAdsPrefName="NoAds";
	
	
	
	static IAPResultDelegate _purchaseSucc;
	static IAPResultDelegate _purchaseFail;
	static IAPResultDelegate _consumeSucc;
	static IAPResultDelegate _consumeFail;
	
	static List<ICibaAnalytics> _analyticsList;
	
	static ICibaIAP iap;
	
	/// <summary>
	/// Per-network interstitial weights, kept parallel to _adsList. A weight of zero or below
	/// disables that network for interstitials, and in random mode the weight is also passed to the
	/// chooser. While null, every network counts as enabled with weight 1.
	/// </summary>
	static float[] adsInterstitialWeight;
	
	static float[] adsRewardedVideoWeight;
	
	/// <summary>
	/// True selects the weighted random pickers and false the round-robin ones. It is set only from
	/// app config and defaults to false.
	/// </summary>
	static bool adsWeightRandom;
	
	public static ICibaShare share;
	
	public static ICibaSystemUtils systemUtils;
	
	public static CibaChlCfg cfg;
	
	public static void InitChlCfg(){
		cfg=new CibaChlCfg();
		cfg.Init();
	}
	
	/// <summary>
	/// Reads comma-separated weight lists from app config and writes them by position into the
	/// weight arrays, so it must run after AutoAdsInit has sized them. For example, "2, 0, 1" with
	/// three networks gives weights 2, 0 and 1, which disables the second network. An entry that
	/// fails to parse or lies beyond the network count throws inside the try and is skipped,
	/// keeping that slot's old value.
	/// </summary>
	public static void AutoAdsApplyFromAppConfig(string paramNameInterstitialWeight="AdsInterstitialWeight",string paramNameRewardedVideoWeight="AdsRewardedVideoWeight",string paramNameWeightRandom="AdsWeightRandom"){
		string str;
		string[] arr;
		string sub;
		float v;
		str=cfg.GetAppConfig(paramNameInterstitialWeight,string.Empty);
		if(str!=string.Empty){
			arr=str.Split(',');
			for(int i=0;i<arr.Length;++i){
				sub=arr[i].Trim();
				try{
					v=float.Parse(sub,System.Globalization.CultureInfo.InvariantCulture);
					adsInterstitialWeight[i]=v;
				}catch(Exception){
				}
			}
		}
		
		
		str=cfg.GetAppConfig(paramNameRewardedVideoWeight,string.Empty);
		if(str!=string.Empty){
			arr=str.Split(',');
			for(int i=0;i<arr.Length;++i){
				sub=arr[i].Trim();
				try{
					v=float.Parse(sub,System.Globalization.CultureInfo.InvariantCulture);
					adsRewardedVideoWeight[i]=v;
				}catch(Exception){
				}
			}
		}
		
		
		adsWeightRandom=cfg.GetAppConfigBool(paramNameWeightRandom,false);
	}
	
	/// <summary>
	/// The handlers are stored on every call, but the networks are created and initialised only the
	/// first time, or again after FreeAll. Because the lambdas below read the static fields when
	/// they fire, a later call just swaps the game's handlers.
	/// </summary>
	public static void AutoAdsInit(AdsCallback_VideoReward videoRewardCallback=null,
							AdsCallback_LoadFail interstitalLoadFail=null,
							AdsCallback_LoadFail bannerLoadFail=null,
							AdsCallback_LoadFail rewardedVideoLoadFail=null){
		_interstitalLoadFail=interstitalLoadFail;
		_bannerLoadFail=bannerLoadFail;
		_rewardedVideoLoadFail=rewardedVideoLoadFail;
		_videoRewardCallback=videoRewardCallback;
		
		if(_adsList==null){
			CibaAdsCallbackInfo adsCallbackInfo=new CibaAdsCallbackInfo();
			adsCallbackInfo.onBannerClick=(string adsName,int index)=>{
				AnalyticsEvent(CibaAnalyticsServerInterface.Event_Ads_Banner_Click,index,adsName);
			};
			adsCallbackInfo.onBannerLoadFail=(string adsName,int index,string errorMsg)=>{
				AnalyticsEvent(CibaAnalyticsServerInterface.Event_Ads_Banner_LoadFail,index,adsName);
				if(_bannerLoadFail!=null){
					_bannerLoadFail (errorMsg);
				}
			};
			adsCallbackInfo.onBannerShow=(string adsName,int index)=>{
				AnalyticsEvent(CibaAnalyticsServerInterface.Event_Ads_Banner_Show,index,adsName);
			};
			adsCallbackInfo.onInterstitialClick=(string adsName,int index)=>{
				AnalyticsEvent(CibaAnalyticsServerInterface.Event_Ads_Interstitial_Click,index,adsName);
			};
			adsCallbackInfo.onInterstitialLoadFail=(string adsName,int index,string errorMsg)=>{
				AnalyticsEvent(CibaAnalyticsServerInterface.Event_Ads_Interstitial_LoadFail,index,adsName);
				if(_interstitalLoadFail!=null){
					_interstitalLoadFail (errorMsg);
				}
			};
			adsCallbackInfo.onInterstitialShow=(string adsName,int index)=>{
				AnalyticsEvent(CibaAnalyticsServerInterface.Event_Ads_Interstitial_Show,index,adsName);
			};
			adsCallbackInfo.onRewardedViedoClick=(string adsName,int index)=>{
				AnalyticsEvent(CibaAnalyticsServerInterface.Event_Ads_RewardedVideo_Click,index,adsName);
			};
			adsCallbackInfo.onRewardedVideoLoadFail=(string adsName,int index,string errorMsg)=>{
				AnalyticsEvent(CibaAnalyticsServerInterface.Event_Ads_RewardedVideo_LoadFail,index,adsName);
				if(_rewardedVideoLoadFail!=null){
					_rewardedVideoLoadFail (errorMsg);
				}
			};
			adsCallbackInfo.onRewardedVideoShow=(string adsName,int index)=>{
				AnalyticsEvent(CibaAnalyticsServerInterface.Event_Ads_RewardedVideo_Show,index,adsName);
			};
			// The game's reward handler runs before the reward is logged.
			adsCallbackInfo.onVideoReward=(string adsName,int index,string type,int amount)=>{
				
				if(_videoRewardCallback!=null){
					_videoRewardCallback (type,amount);
				}
				AnalyticsEvent(CibaAnalyticsServerInterface.Event_Ads_RewardedVideo_VideoReward,index,adsName);
			};
			adsCallbackInfo.onRewardedViedoPlayFail=(string adsName,int index,string errorMsg)=>{
				AnalyticsEvent(CibaAnalyticsServerInterface.Event_Ads_RewardedVideo_ShowFail,index,adsName);
			};
			
			_adsList=CibaChlFactory.CreateAdsList(cfg);
			// Weights are reset to 1 only when the list is built, so AutoAdsApplyFromAppConfig has
			// to be called after this to have any effect.
			adsInterstitialWeight=new float[_adsList.Count];
			adsRewardedVideoWeight=new float[_adsList.Count];
			for(int i=0;i<_adsList.Count;++i){
				adsInterstitialWeight[i]=adsRewardedVideoWeight[i]=1.0f;
			}
			// Each network receives its list index, which comes back as the index argument of the
			// callbacks above.
			for(int i=0;i<_adsList.Count;++i){
				_adsList[i].Init(cfg,i,adsCallbackInfo);
			}
		}
	}
	
	/// <summary>
	/// i must be a valid _adsList index; once the arrays exist, they have the same length as the
	/// list.
	/// </summary>
	private static bool _IsInterstitialEnable(int i){
		if(adsInterstitialWeight==null){
			return true;
		}
		return adsInterstitialWeight[i]>0;
	}
	private static bool _IsRewardedVideoEnable(int i){
		if(adsRewardedVideoWeight==null){
			return true;
		}
		return adsRewardedVideoWeight[i]>0;
	}
	
	private static float _GetInterstitialWeight(int i){
		if(adsInterstitialWeight==null){
			return 1.0f;
		}
		return adsInterstitialWeight[i];
	}
	private static float _GetRewardedVideoWeight(int i){
		if(adsRewardedVideoWeight==null){
			return 1.0f;
		}
		return adsRewardedVideoWeight[i];
	}
	
	/// <summary>
	/// Asks every enabled network to load an interstitial and skips the disabled ones.
	/// </summary>
	public static void AutoAdsPrepareInterstitial(){
		for(int i=0;i<_adsList.Count;++i){
			if(_IsInterstitialEnable(i)){
				_adsList[i].PrepareInterstitial();
			}
		}
	}
	public static void AutoAdsPrepareRewardedVideo(){
		for(int i=0;i<_adsList.Count;++i){
			if(_IsRewardedVideoEnable(i)){
				_adsList[i].PrepareRewardedVideo();
			}
		}
	}
	
	/// <summary>
	/// True as soon as any enabled network reports ready, which is the case in which the show
	/// methods take their ready branch.
	/// </summary>
	public static bool AutoAdsIsInterstitialReady(){
		for(int i=0;i<_adsList.Count;++i){
			if(_IsInterstitialEnable(i) && _adsList[i].IsInterstitialReady()){
				return true;
			}
		}
		return false;
	}
	public static bool AutoAdsIsRewardedViedoReady(){
		for(int i=0;i<_adsList.Count;++i){
			if(_IsRewardedVideoEnable(i) && _adsList[i].IsRewardedVideoReady()){
				return true;
			}
		}
		return false;
	}
	
	
	/// <summary>
	/// Logs a request event with value 0, then picks a network according to adsWeightRandom.
	/// _adsList must already exist.
	/// </summary>
	public static void AutoAdsShowInterstitial(){
		AnalyticsEvent(CibaAnalyticsServerInterface.Event_Ads_Interstitial_Request,0);
		if(adsWeightRandom){
			_AutoAdsShowInterstitial_WeightRandom();
		}else{
			_AutoAdsShowInterstitial_Loop();
		}
	}
	public static void AutoAdsShowVideo(){
		AnalyticsEvent(CibaAnalyticsServerInterface.Event_Ads_RewardedVideo_Request,0);
		if(adsWeightRandom){
			_AutoAdsShowVedio_WeightRandom();
		}else{
			_AutoAdsShowVideo_Loop();
		}
	}
	
	/// <summary>
	/// Index of the network that last showed an interstitial in round-robin mode. The starting
	/// value of -1 makes the first search begin at index 0, and the weighted random path never
	/// updates it.
	/// </summary>
	private static int __lastInterstitialShow=-1;
	
	/// <summary>
	/// Marks each network 1 (ready), 0 (enabled but not ready) or -1 (disabled) and builds one log
	/// line per network. With three networks, last shown 0 and flags [1,0,1], the search tries 1,
	/// then 2, and shows network 2. If nothing is ready but some network is enabled, the next
	/// enabled one is shown anyway; if all are disabled, nothing is shown and the state is only
	/// logged.
	/// </summary>
	private static void _AutoAdsShowInterstitial_Loop(){
		var retArr=new int[_adsList.Count];
		string retStr="";
		int readyCount=0;
		int disableCount=_adsList.Count;
		int disabledCount=0;
		for(int i=0;i<_adsList.Count;++i){
			if(_IsInterstitialEnable(i)){
				if(_adsList[i].IsInterstitialReady()){
					retArr[i]=1;
				}else{
					retArr[i]=0;
				}
			}else{
				retArr[i]=-1;
				disabledCount++;
			}
			if(retArr[i]==1){
				readyCount++;
			}
			retStr+=_adsList[i].GetAdsName()+"="+retArr[i]+"\n";
		}
		if(readyCount==0){
			if(disabledCount==disableCount){
				retStr+="All disable";
			}else{
				// n caps the scan, but this branch runs only when at least one network is enabled,
				// so the wrap-around search finds one within a single pass.
				int n=_adsList.Count+1; 
				int t= (__lastInterstitialShow+1)%_adsList.Count;
				while(retArr[t]<0){
					t = (t+1)%_adsList.Count;
					if(n<0){
						break;
					}
					n--;
				}
				// Showing is followed at once by a prepare call, so the chosen network is asked
				// for its next interstitial.
				_adsList[t].ShowInterstitial();
				_adsList[t].PrepareInterstitial();
				retStr+=_adsList[t].GetAdsName()+" Interstitial Show (L-anyway)";
				// Remembered so the next call starts searching after this network.
				__lastInterstitialShow=t;
			}
		}else{
			int n=_adsList.Count+1; 
			int t= (__lastInterstitialShow+1)%_adsList.Count;
			while(retArr[t]!=1){
				t = (t+1)%_adsList.Count;
				if(n<0){
					break;
				}
				n--;
			}
			_adsList[t].ShowInterstitial();
			_adsList[t].PrepareInterstitial();
			retStr+=_adsList[t].GetAdsName()+" Interstitial Show (L-Ready)";
			__lastInterstitialShow=t;
		}
		Debug.Log(retStr);
	}
	/// <summary>
	/// Builds two weight tables: weightEvent holds only the ready networks, and weightEventDisabled
	/// holds every enabled network, ready or not. The index returned by Get indexes _adsList
	/// directly. When nothing is ready, the second table is used to show an enabled network anyway.
	/// Disabled networks are in neither table, so when all are disabled nothing is shown.
	/// </summary>
	private static void _AutoAdsShowInterstitial_WeightRandom(){
		var retArr=new int[_adsList.Count];
		CibaWeightEvent<int> weightEvent=new CibaWeightEvent<int>();
		CibaWeightEvent<int> weightEventDisabled=new CibaWeightEvent<int>();
		string retStr="";
		int readyCount=0;
		int disableCount=_adsList.Count;
		int disabledCount=0;
		for(int i=0;i<_adsList.Count;++i){
			if(_IsInterstitialEnable(i)){
				if(_adsList[i].IsInterstitialReady()){
					retArr[i]=1;
					weightEvent.AddEvent(i,_GetInterstitialWeight(i));
				}else{
					retArr[i]=0;
				}
				weightEventDisabled.AddEvent(i,_GetInterstitialWeight(i));
			}else{
				retArr[i]=-1;
				disabledCount++;
			}
			if(retArr[i]==1){
				readyCount++;
			}
			retStr+=_adsList[i].GetAdsName()+"="+retArr[i]+","+_GetInterstitialWeight(i)+"\n";
		}
		if(readyCount==0){
			if(disabledCount==disableCount){
				retStr+="All disable";
			}else{
				int t= weightEventDisabled.Get();
				_adsList[t].ShowInterstitial();
				_adsList[t].PrepareInterstitial();
				retStr+=_adsList[t].GetAdsName()+" Interstitial Show (R-anyway)";
			}
		}else{
			int t=weightEvent.Get();
			_adsList[t].ShowInterstitial();
			_adsList[t].PrepareInterstitial();
			retStr+=_adsList[t].GetAdsName()+" Interstitial Show (R-Ready)";
		}
		Debug.Log(retStr);
	}
	
	
	/// <summary>
	/// Round-robin cursor for rewarded videos, kept apart from the interstitial cursor so the two
	/// rotations do not affect each other.
	/// </summary>
	private static int __lastVideoShow=-1;
	/// <summary>
	/// Same selection as the interstitial round-robin, but it uses rewarded-video readiness and
	/// weights and calls ShowRewardedVideo.
	/// </summary>
	private static void _AutoAdsShowVideo_Loop(){
		var retArr=new int[_adsList.Count];
		string retStr="";
		int readyCount=0;
		int disableCount=_adsList.Count;
		int disabledCount=0;
		for(int i=0;i<_adsList.Count;++i){
			if(_IsRewardedVideoEnable(i)){
				if(_adsList[i].IsRewardedVideoReady()){
					retArr[i]=1;
				}else{
					retArr[i]=0;
				}
			}else{
				retArr[i]=-1;
				disabledCount++;
			}
			if(retArr[i]==1){
				readyCount++;
			}
			retStr+=_adsList[i].GetAdsName()+"="+retArr[i]+"\n";
		}
		if(readyCount==0){
			if(disabledCount==disableCount){
				retStr+="All disable";
			}else{
				int n=_adsList.Count+1; 
				int t= (__lastVideoShow+1)%_adsList.Count;
				while(retArr[t]<0){
					t = (t+1)%_adsList.Count;
					if(n<0){
						break;
					}
					n--;
				}
				_adsList[t].ShowRewardedVideo();
				_adsList[t].PrepareRewardedVideo();
				retStr+=_adsList[t].GetAdsName()+" RewardedVideo Show (L-anyway)";
				__lastVideoShow=t;
			}
		}else{
			int n=_adsList.Count+1; 
			int t= (__lastVideoShow+1)%_adsList.Count;
			while(retArr[t]!=1){
				t = (t+1)%_adsList.Count;
				if(n<0){
					break;
				}
				n--;
			}
			_adsList[t].ShowRewardedVideo();
			_adsList[t].PrepareRewardedVideo();
			retStr+=_adsList[t].GetAdsName()+" RewardedVideo Show (L-Ready)";
			__lastVideoShow=t;
		}
		Debug.Log(retStr);
	}
	/// <summary>
	/// Weighted random counterpart for rewarded videos, mirroring the interstitial version with
	/// rewarded-video weights; it does not move __lastVideoShow.
	/// </summary>
	private static void _AutoAdsShowVedio_WeightRandom(){
		var retArr=new int[_adsList.Count];
		CibaWeightEvent<int> weightEvent=new CibaWeightEvent<int>();
		CibaWeightEvent<int> weightEventDisabled=new CibaWeightEvent<int>();
		string retStr="";
		int readyCount=0;
		int disableCount=_adsList.Count;
		int disabledCount=0;
		for(int i=0;i<_adsList.Count;++i){
			if(_IsRewardedVideoEnable(i)){
				if(_adsList[i].IsRewardedVideoReady()){
					retArr[i]=1;
					weightEvent.AddEvent(i,_GetRewardedVideoWeight(i));
				}else{
					retArr[i]=0;
				}
				weightEventDisabled.AddEvent(i,_GetRewardedVideoWeight(i));
			}else{
				retArr[i]=-1;
				disabledCount++;
			}
			if(retArr[i]==1){
				readyCount++;
			}
			retStr+=_adsList[i].GetAdsName()+"="+retArr[i]+","+_GetRewardedVideoWeight(i)+"\n";
		}
		if(readyCount==0){
			if(disabledCount==disableCount){
				retStr+="All disable";
			}else{
				int t= weightEventDisabled.Get();
				_adsList[t].ShowRewardedVideo();
				_adsList[t].PrepareRewardedVideo();
				retStr+=_adsList[t].GetAdsName()+" Show (R-anyway)";
			}
		}else{
			int t=weightEvent.Get();
			_adsList[t].ShowRewardedVideo();
			_adsList[t].PrepareRewardedVideo();
			retStr+=_adsList[t].GetAdsName()+" Show (R-Ready)";
		}
		Debug.Log(retStr);
	}
	
	/// <summary>
	/// Creates the sinks only once but calls Init on each of them on every call, passing its list
	/// index. It must run before any event is logged, because AnalyticsEvent walks _analyticsList
	/// directly.
	/// </summary>
	public static void AnalyticsInit(){
		if(_analyticsList==null){
			_analyticsList=CibaChlFactory.CreateAnalysis(cfg);
		}
		for(int i=0;i<_analyticsList.Count;++i){
			_analyticsList[i].Init(cfg,i);
		}
	}
	
	static void _AnalyticsEvent(CibaAnalyticsServerInterface interfaceType,int valueInt,string valueStr,float valueFloat,Dictionary<string,string> paramsDict){
		_analyticsList.ForEach((ICibaAnalytics a)=>{
			a.Event(interfaceType,valueInt,valueStr,valueFloat,paramsDict);
		});
	}
	
	/// <summary>
	/// Sends one event to every sink. Extra strings are read as key, value pairs, so
	/// ("userLevel","5") becomes a dictionary with userLevel mapped to 5, and a repeated key makes
	/// Dictionary.Add throw. A fresh dictionary is built on each call, and that same instance is
	/// handed to every sink.
	/// </summary>
	static void AnalyticsEvent(CibaAnalyticsServerInterface interfaceType,int valueInt,string valueStr="",float valueFloat=0,params string[] p){
		Dictionary<string,string> d=new Dictionary<string, string>();
		if(p.Length>=2){
			for(int i=0;i<p.Length;i+=2){
				d.Add(p[i],p[i+1]);
			}
		}
		_analyticsList.ForEach((ICibaAnalytics a)=>{
			a.Event(interfaceType,valueInt,valueStr,valueFloat,d);
		});
	}
	
	public static void AnalyticsLevelStart(string levelName,int levelId){
		AnalyticsEvent(CibaAnalyticsServerInterface.Event_LevelStart,levelId,levelName);
	}
	public static void AnalyticsLevelFinish(string levelName,int levelId){
		AnalyticsEvent(CibaAnalyticsServerInterface.Event_LevelFinish,levelId,levelName);
	}
	public static void AnalyticsLevelFinish(string levelName,int levelId,params string[] p){
		AnalyticsEvent(CibaAnalyticsServerInterface.Event_LevelFinish,levelId,levelName,0f,p);
	}
	public static void AnalyticsLevelFail(string levelName,int levelId){
		AnalyticsEvent(CibaAnalyticsServerInterface.Event_LevelFail,levelId,levelName);
	}
	public static void AnalyticsLevelFail(string levelName,int levelId,params string[] p){
		AnalyticsEvent(CibaAnalyticsServerInterface.Event_LevelFail,levelId,levelName,0f,p);
	}
	public static void AnalyticsUserInfo(int userLevel){
		// The event value is 0; the level is carried only as the userLevel parameter.
		AnalyticsEvent(CibaAnalyticsServerInterface.Statistic_UserInfo,0,string.Empty,0,"userLevel",userLevel.ToString());
	}
	public static void AnalyticsItemUse(string itemName,int count=1){
		AnalyticsEvent(CibaAnalyticsServerInterface.Event_Item_Use,count,itemName,0f);
	}
	
	[System.Obsolete("Use IAPInit instead")]
	public static void InitIAP(string[] items,string[] consumeItems,IAPResultDelegate onPurchaseSucc,IAPResultDelegate onPurchaseFail,IAPResultDelegate onConsumeSucc,IAPResultDelegate onConsumeFail){
		IAPInit(items,consumeItems,onPurchaseSucc,onPurchaseFail,onConsumeSucc,onConsumeFail);
	}
	
	/// <summary>
	/// The handlers are replaced on each call, while the IAP object is created only once. The
	/// lambdas call the game's handler first. For purchases only, they then log an event whose
	/// float value is the price from IAPGetPrice; consume results are not logged.
	/// </summary>
	public static void IAPInit(string[] items,string[] consumeItems,IAPResultDelegate onPurchaseSucc,IAPResultDelegate onPurchaseFail,IAPResultDelegate onConsumeSucc,IAPResultDelegate onConsumeFail){
		_purchaseSucc=onPurchaseSucc;
		_purchaseFail=onPurchaseFail;
		_consumeSucc=onConsumeSucc;
		_consumeFail=onConsumeFail;
		if(iap==null){
			iap=CibaChlFactory.CreateIAP(cfg);
		}
		var param=new CibaIAPInitParams();
		param.items=items;
		param.consumeItems=consumeItems;
		param.onPurchaseSucc=(id)=>{
			if(_purchaseSucc!=null){
				_purchaseSucc(id);
			}
			AnalyticsEvent(CibaAnalyticsServerInterface.Event_PurchaseSuccess,1,id,IAPGetPrice(id));
		};
		param.onPurchaseFail=(id)=>{
			if(_purchaseFail!=null){
				_purchaseFail(id);
			}
			AnalyticsEvent(CibaAnalyticsServerInterface.Event_PurchaseFail,1,id,IAPGetPrice(id));
		};
		param.onConsumeSucc=(id)=>{
			if(_consumeSucc!=null){
				_consumeSucc(id);
			}
		};
		param.onConsumeFail=(id)=>{
			if(_consumeFail!=null){
				_consumeFail(id);
			}
		};
		
		iap.Init(cfg,param);
	}
	
	/// <summary>
	/// The request event is logged after Purchase is called, with the price as its float value. iap
	/// must already exist, so IAPInit has to come first.
	/// </summary>
	public static void IAPPurchase(string id){
		iap.Purchase(id);
		AnalyticsEvent(CibaAnalyticsServerInterface.Event_PurchaseRequest,1,id,IAPGetPrice(id));
	}
	
	public static float IAPGetPrice(string id){
		return iap.GetPrice(id);
	}
	public static CibaIAPProductPrice IAPGetProductPrice(string id){
		return iap.GetProductPrice(id);
	}
	
	public static void IAPRestore(){
		iap.Restore();
	}
	
	/// <summary>
	/// The handlers go straight into the init params, so unlike the IAP and ad handlers they stay
	/// fixed until InitShare runs again.
	/// </summary>
	public static void InitShare(ShareResultDelegate onShareSucc,ShareResultDelegate onShareFail){
		var param=new CibaShareInitParams();
		param.onShareSucc=onShareSucc;
		param.onShareFail=onShareFail;
		if(share==null){
			share=CibaChlFactory.CreateShare(cfg);
		}
		share.Init(cfg,param);
	}
	
	public static void InitSystemUtils(){
		if(systemUtils==null){
			systemUtils=CibaChlFactory.CreateSystemUtils(cfg);
		}
		systemUtils.Init(cfg);
	}
	
	/// <summary>
	/// Frees each object and nulls its reference, so the matching Init creates a new one. The
	/// weight arrays, the round-robin cursors, the stored handlers and cfg are left in place;
	/// AutoAdsInit refills the weights when it rebuilds the ad list.
	/// </summary>
	public static void FreeAll(){
		if(_adsList!=null){
			_adsList.ForEach((ICibaAds ads)=>{
				ads.Free();
			});
			_adsList.Clear();
			_adsList=null;
		}
		if(iap!=null){
			iap.Free();
			iap=null;
		}
		if(_analyticsList!=null){
			_analyticsList.ForEach((ICibaAnalytics a)=>{
				a.Free();
			});
			_analyticsList.Clear();
			_analyticsList=null;
		}
		if(share!=null){
			share.Free();
			share=null;
		}
		if(systemUtils!=null){
			systemUtils.Free();
			systemUtils=null;
		}
	}
	
	public static void OpenAppRatePage(){
		// The URL comes from cfg, so InitChlCfg must have run; it is logged before being opened.
		string url=cfg.appUrl;
		Debug.Log(url);
		Application.OpenURL(url);
	}
	/// <summary>
	/// True only when the stored value is exactly 1; an unset key reads as 0.
	/// </summary>
	public static bool DefaultNoAdsCheck(){
		return PlayerPrefs.GetInt(CibaAppTool.defaultNoAdsPrefName,0)==1;
	}
	
	
	/// <summary>
	/// Dumps both weight arrays and the mode as text, for example "adsInterstitialWeight={ 1 1 }".
	/// It needs AutoAdsInit to have created the arrays.
	/// </summary>
	public static string AutoAdsConfigDebug(){
		string retStr="";
		
		retStr+="adsInterstitialWeight={ ";
		for(int i=0;i<adsInterstitialWeight.Length;++i){
			retStr+=adsInterstitialWeight[i].ToString()+" ";
		}
		retStr+="}\n";
		
		retStr+="adsRewardedVideoWeight={ ";
		for(int i=0;i<adsRewardedVideoWeight.Length;++i){
			retStr+=adsRewardedVideoWeight[i].ToString()+" ";
		}
		retStr+="}\n";
		
		retStr+="adsWeightRandom="+adsWeightRandom.ToString()+"\n";
		
		return retStr;
	}
}
