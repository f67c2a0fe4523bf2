/// <summary>
/// Drives one MoPub interstitial ad unit through the AdPlacement request and show cycle. InitData
/// stores the unit ID and subscribes to the static MoPubManager interstitial events, and OnDestroy
/// removes them again. Requests and shows go out through MoPubAndroid. Load and failure callbacks
/// for this unit become RequestAdWithResult, while a dismissal after a show counts as a completed
/// play and starts loading the next ad.
/// </summary>
public class AdMopubInterstitial : AdPlacement
{
    public AdMopubInterstitial()
    {

    }

    public override void InitData(string placementId)
    {
        base.InitData(placementId);
        type = AdsType.InterstitialAd;

        // MoPubManager events are static and carry the ad unit ID, so handlers that must ignore
        // other units compare it with placementId.
        MoPubManager.OnInterstitialLoadedEvent += OnInterstitialLoadedEvent;
        MoPubManager.OnInterstitialFailedEvent += OnInterstitialFailedEvent;
        MoPubManager.OnInterstitialShownEvent += OnInterstitialShownEvent;
        MoPubManager.OnInterstitialClickedEvent += OnInterstitialClickedEvent;
        MoPubManager.OnInterstitialDismissedEvent += OnInterstitialDismissedEvent;
        MoPubManager.OnInterstitialExpiredEvent += OnInterstitialExpiredEvent;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        MoPubManager.OnInterstitialLoadedEvent -= OnInterstitialLoadedEvent;
        MoPubManager.OnInterstitialFailedEvent -= OnInterstitialFailedEvent;
        MoPubManager.OnInterstitialShownEvent -= OnInterstitialShownEvent;
        MoPubManager.OnInterstitialClickedEvent -= OnInterstitialClickedEvent;
        MoPubManager.OnInterstitialDismissedEvent -= OnInterstitialDismissedEvent;
        MoPubManager.OnInterstitialExpiredEvent -= OnInterstitialExpiredEvent;
    }

    protected override void DoRequestVideoAd()
    {
        base.DoRequestVideoAd();
        MoPubAndroid.RequestInterstitialAd(placementId, string.Empty, string.Empty);
    }

    protected override bool DoShowVideoAd()
    {
        // Availability is not rechecked here, because ShowVideoAd only gets this far once
        // HasVideoAd is true; the base returning true marks the placement as showing.
        MoPubAndroid.ShowInterstitialAd(placementId);
        return base.DoShowVideoAd();
    }

    void OnInterstitialLoadedEvent(string adUnitId)
    {
        UnityEngine.Debug.Log("OnInterstitialLoadedEvent: " + adUnitId);
        if (placementId == adUnitId)
        {
            RequestAdWithResult(true);
        }
    }

    void OnInterstitialFailedEvent(string adUnitId, string errorCode)
    {
        UnityEngine.Debug.Log("OnInterstitialFailedEvent: " + adUnitId);
        if (placementId == adUnitId)
        {
            RequestAdWithResult(false);
        }
    }

    void OnInterstitialDismissedEvent(string adUnitId)
    {
        UnityEngine.Debug.Log("OnInterstitialDismissedEvent: " + adUnitId);
        // A dismissal is reported as a successful play, so the network's result callback receives
        // true; the unit ID is not checked here, only the showing state.
        if (playStatus == AdsPlayStatus.Show)
        {
            PlayAdWithResult(true);
        }
        //必须请求下一次广告
        ScheduleRequestVideoAd();
    }

    void OnInterstitialExpiredEvent(string adUnitId)
    {
        UnityEngine.Debug.Log("OnInterstitialExpiredEvent: " + adUnitId);
        // An expired ad can no longer be shown, so a new one is loaded.
        if (placementId == adUnitId)
        {
            // Init makes HasVideoAd false, so ShowVideoAd will not try to show the expired ad
            // while the new request runs.
            status = AdsStatus.Init;
            ScheduleRequestVideoAd();
        }
    }

    void OnInterstitialShownEvent(string adUnitId)
    {
        UnityEngine.Debug.Log("OnInterstitialShownEvent: " + adUnitId);
        GameSoundManager.playAds();
    }

    void OnInterstitialClickedEvent(string adUnitId)
    {
        UnityEngine.Debug.Log("OnInterstitialClickedEvent: " + adUnitId);
    }
}
