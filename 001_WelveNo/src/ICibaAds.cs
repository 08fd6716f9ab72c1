/// <summary>
/// Ad provider contract. Interstitials, banners and rewarded videos each have prepare, show,
/// destroy and readiness calls, and banners add a hide call. A delegate returning bool can be
/// registered through SetAdsCheck.
/// </summary>
public delegate bool IsNoAdsDelegate();

public interface ICibaAds
{
    void Free();
    void Init(CibaChlCfg cfg, int index, CibaAdsCallbackInfo callback);
    void PrepareInterstitial();
    void ShowInterstitial();
    void DestroyInterstitial();
    bool IsInterstitialReady();

    void PrepareBanner();
    void ShowBanner();
    void HideBanner();
    void DestroyBanner();
    bool IsBannerlReady();

    void PrepareRewardedVideo();
    void ShowRewardedVideo();
    void DestroyRewardedVideo();
    bool IsRewardedVideoReady();

    void SetAdsCheck(IsNoAdsDelegate call);

    string GetAdsName();
}
