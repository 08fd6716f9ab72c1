/*
 * Builds the channel's service objects from class names in a channel config, creating each type by
 * reflection through its parameterless constructor. A type that cannot be resolved, created or
 * cast is replaced by the matching base implementation, so callers get a usable object instead of
 * an exception. Ads and analytics failures are logged, while share and system utilities fall back
 * without logging. Ads and analytics give one object per configured name; IAP, share and system
 * utilities give a single object.
 */
using System;
using System.Collections.Generic;

public class CibaChlFactory 
{
	static public List<ICibaAds> CreateAdsList (CibaChlCfg cfg)
	{
		try{
			List<ICibaAds> list = new List<ICibaAds>();
			for (int i=0; i<cfg.adsClassNameList.Count; i++)
			{
				try{
					// Type.GetType returns null for an unknown name, which makes CreateInstance
					// throw; the catch then adds a CibaAdsBase, so each configured name still
					// keeps its own position in the list.
					list.Add ((ICibaAds)Activator.CreateInstance (Type.GetType(cfg.adsClassNameList[i])));
				}
				catch (Exception e){
					UnityEngine.Debug.LogError (e.Message);
					UnityEngine.Debug.LogError(cfg.adsClassNameList[i] + " not created");
					list.Add(new CibaAdsBase());
				}
			}
			return list;
		}
		catch (Exception e){
			UnityEngine.Debug.LogError (e.Message);
            List<ICibaAds> list = new List<ICibaAds>();
            for (int i = 0; i < cfg.adsClassNameList.Count; i++)
            {
                UnityEngine.Debug.LogError(cfg.adsClassNameList[i] + " not created");
                CibaAdsBase ad = new CibaAdsBase();
                list.Add(ad);
            }
            return list;
		}
	}
	
	static public List<ICibaAnalytics> CreateAnalysis(CibaChlCfg cfg)
	{
		try{
			List<ICibaAnalytics> list = new List<ICibaAnalytics>();
			for (int i=0; i<cfg.analyticsClassNameList.Count; i++){
				try{
					// Same per-name fallback as the ads list, substituting CibaAnalyticsBase.
					list.Add((ICibaAnalytics)Activator.CreateInstance (Type.GetType(cfg.analyticsClassNameList[i])));
				}
				catch (Exception e){
					UnityEngine.Debug.LogError (e.Message);
					UnityEngine.Debug.LogError (cfg.analyticsClassNameList[i]+" not created");
					list.Add(new CibaAnalyticsBase());
				}
			}
			return list;
		}
		catch (Exception e)
		{
			UnityEngine.Debug.LogError (e.Message);
			List<ICibaAnalytics> list = new List<ICibaAnalytics>();
			for (int i=0; i<cfg.analyticsClassNameList.Count; i++)
			{
				UnityEngine.Debug.LogError (cfg.analyticsClassNameList[i]+" not created");
				list.Add(new CibaAnalyticsBase());
			}
			return list;
		}
	}
	
	static public ICibaIAP CreateIAP (CibaChlCfg cfg)
	{
		try{
			return (ICibaIAP)Activator.CreateInstance (Type.GetType(cfg.iapClassName));
		}
		catch (Exception e)
		{
			UnityEngine.Debug.LogError (e.Message);
			
			return new CibaIAPBase();
		}
	}
	
	static public ICibaShare CreateShare(CibaChlCfg cfg)
	{
		try{
			return (ICibaShare)Activator.CreateInstance (Type.GetType(cfg.shareClassName));
		}
		catch (Exception)
		{
			return new CibaShareBase();
		}
	}

	static public ICibaSystemUtils CreateSystemUtils(CibaChlCfg cfg)
	{
		try{
			return (ICibaSystemUtils)Activator.CreateInstance(Type.GetType(cfg.systemUtilsClassName));
		}
		catch (Exception) {
			return new CibaSystemUtilsBase();
		}
	}
}
