using UnityEngine;

public class AdMopub : AdNetwork
{
    protected bool _sdkInited = false;

    protected string _rewardedVideoUnitId;
    protected string _interstitialAdUnitId;

    public AdMopub()
    {
    }

    public override void OnDestroy()
    {
        MoPubManager.OnSdkInitializedEvent -= OnSdkInitializedEvent;

        base.OnDestroy();
    }

    public override void InitData()
    {
        base.InitData();
        #region 这边替换成你自己的广告ID
        string adUnitId = string.Empty;
        _rewardedVideoUnitId = string.Empty;
        _interstitialAdUnitId = string.Empty;
#if UNITY_ANDROID
        adUnitId = "YOUR_MOPUB_REWARDED_AD_UNIT_ID";
        _interstitialAdUnitId = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";
#else
        adUnitId = "YOUR_MOPUB_REWARDED_AD_UNIT_ID";
        _interstitialAdUnitId = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";
#endif

        _rewardedVideoUnitId = adUnitId;
        #endregion

        //interstitialAd Ads UnitID
        AdMopubInterstitial mopubInterstitial = new AdMopubInterstitial();
        mopubInterstitial.InitData(_interstitialAdUnitId);
        placements.Add(AdsType.InterstitialAd, mopubInterstitial);

        mopubInterstitial.requestAdResultEvent += OnRequestAdResult;
        mopubInterstitial.requestAdTimeoutEvent += OnRequestAdTimeout;
        mopubInterstitial.playAdResultEvent += OnPlayAdResult;


        //rewardVideo Ads UnitID
        AdMopubRewardVideo mopubRewardVideoAd = new AdMopubRewardVideo();
        mopubRewardVideoAd.InitData(_rewardedVideoUnitId);
        placements.Add(AdsType.RewardVideo, mopubRewardVideoAd);

        mopubRewardVideoAd.requestAdResultEvent += OnRequestAdResult;
        mopubRewardVideoAd.requestAdTimeoutEvent += OnRequestAdTimeout;
        mopubRewardVideoAd.playAdResultEvent += OnPlayAdResult;

        //Mopub
        MoPubManager.OnSdkInitializedEvent += OnSdkInitializedEvent;

        MoPubBase.LogLevel logLevel = MoPubBase.LogLevel.MPLogLevelNone;
        if (CommonConfig.IsDev())
        {
            logLevel = MoPubBase.LogLevel.MPLogLevelDebug;
        }
        MoPubAndroid.EnableLocationSupport(false);
        MoPubAndroid.InitializeSdk(new MoPubBase.SdkConfiguration
        {
            AdUnitId = adUnitId,
            LogLevel = logLevel,
            MediatedNetworks = new MoPubBase.MediatedNetwork[]
            {
                new MoPubBase.SupportedNetwork.AppLovin(),
                new MoPubBase.SupportedNetwork.Facebook(),
                new MoPubBase.SupportedNetwork.Unity(),
                new MoPubBase.SupportedNetwork.AdMob(),
                new MoPubBase.SupportedNetwork.Vungle(),
            }
        });

        MoPubAndroid.LoadRewardedVideoPluginsForAdUnits(new string[] { _rewardedVideoUnitId });
    }

    void OnSdkInitializedEvent(string adUnitId)
    {
        Debug.Log("OnSdkInitializedEvent: " + adUnitId);
        _sdkInited = true;
        ScheduleRequestVideoAd();
    }

    public override void ScheduleRequestVideoAd()
    {
        if (!_sdkInited)
            return;
        base.ScheduleRequestVideoAd();
    }
}
